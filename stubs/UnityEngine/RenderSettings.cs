// Stand-in for the Unity engine.
namespace UnityEngine;

public static class RenderSettings {
    public static float fogStartDistance;
    public static float fogEndDistance;
    public static float fogDensity;
}
