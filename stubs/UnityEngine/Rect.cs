// Stand-in for the Unity engine.
namespace UnityEngine;

public struct Rect {
    public Vector2 size;
}
