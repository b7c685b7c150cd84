// Stand-in for the Unity engine: position, rotation and hierarchy. localScale is stored, not applied.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component {
    internal List<Transform> children = new List<Transform>();
    public Transform parent { get; internal set; }
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public Vector3 position {
        get => parent == null ? localPosition : parent.TransformPoint(localPosition);
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;

    public Vector3 TransformPoint(Vector3 position) => this.position + rotation * position;

    public void SetParent(Transform parent) {
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        this.parent?.children.Remove(this);
        this.parent = parent;
        parent?.children.Add(this);
        position = worldPosition;
        rotation = worldRotation;
    }

    /// <summary>
    /// On a transform with no parent this throws NullReferenceException, unlike Unity, which moves
    /// a root object to the end of the scene's root order.
    /// </summary>
    public void SetAsLastSibling() {
        parent.children.Remove(this);
        parent.children.Add(this);
    }
}
