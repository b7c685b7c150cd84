// Stand-in for the Unity engine: input, fed by the host through its settable static state.
using System.Collections.Generic;

namespace UnityEngine;

public static class Input {
    public static HashSet<KeyCode> held = new HashSet<KeyCode>();
    public static Dictionary<string, float> axes = new Dictionary<string, float>();
    public static Vector3 mousePosition;
    internal static HashSet<KeyCode> previous = new HashSet<KeyCode>();

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
    public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    /// <summary>
    /// GetAxis is not smoothed here, so it always equals GetAxisRaw. Unity smooths key-driven axes
    /// in GetAxis.
    /// </summary>
    public static float GetAxisRaw(string axisName) => GetAxis(axisName);
}
