// Stand-in for the Unity engine: a body that only holds its velocity; there is no simulation.
namespace UnityEngine;

public class Rigidbody : Component {
    public Vector3 velocity;
}
