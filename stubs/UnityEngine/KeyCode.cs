// Stand-in for the Unity engine.
namespace UnityEngine;

public enum KeyCode {
    None, Tab, Escape, Space, A, D, E, F, S, V, W, LeftShift, LeftControl, Mouse0
}
