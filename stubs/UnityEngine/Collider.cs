// Stand-in for the Unity engine: a shape that rays hit by its axis-aligned bounds.
namespace UnityEngine;

public abstract class Collider : Component {
    public bool enabled = true;
    public PhysicMaterial material = new PhysicMaterial();

    public abstract Bounds bounds { get; }
}
