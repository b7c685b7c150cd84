// Stand-in for the Unity engine: a box collider, whose bounds enclose the rotated box.
using System;

namespace UnityEngine;

public class BoxCollider : Collider {
    public Vector3 center;
    public Vector3 size = Vector3.one;

    public override Bounds bounds {
        get {
            Quaternion rotation = transform.rotation;
            Vector3 enclosing = Abs(rotation * new Vector3(size.x, 0, 0)) + Abs(rotation * new Vector3(0, size.y, 0)) + Abs(rotation * new Vector3(0, 0, size.z));
            return new Bounds(transform.TransformPoint(center), enclosing);
        }
    }

    static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
}
