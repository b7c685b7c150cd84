// Stand-in for the Unity engine.
using System;

namespace UnityEngine;

public static class Mathf {
    public const float Deg2Rad = MathF.PI / 180;

    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float Clamp01(float value) => Clamp(value, 0, 1);
    public static int RoundToInt(float f) => (int)Math.Round(f);
    public static float Sin(float f) => MathF.Sin(f);
}
