// Stand-in for the Unity engine: frame time, fixed at 1/60 s a frame.
namespace UnityEngine;

public static class Time {
    public static float deltaTime => 1f / 60;
    public static float time { get; internal set; }
}
