// Stand-in for the Unity engine.
namespace UnityEngine;

public struct Bounds {
    Vector3 center, extents;

    public Bounds(Vector3 center, Vector3 size) {
        this.center = center;
        extents = size / 2;
    }

    public Vector3 min => center - extents;
    public Vector3 max => center + extents;
}
