// Stand-in for the Unity engine.
namespace UnityEngine;

public static class Cursor {
    public static bool visible = true;
    public static CursorLockMode lockState;
}
