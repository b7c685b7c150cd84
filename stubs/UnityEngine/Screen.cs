// Stand-in for the Unity engine.
namespace UnityEngine;

public static class Screen {
    public static int width => 1280;
    public static int height => 720;
}
