// Stand-in for the Unity engine: a capsule that moves without walls. After a move it casts down from
// its center; a hit within half its height puts its bottom on the hit and grounds it.
namespace UnityEngine;

public class CharacterController : Collider {
    public float height = 2;
    public float radius = 0.5f;
    public Vector3 center;
    public bool isGrounded { get; private set; }

    public override Bounds bounds => new Bounds(transform.TransformPoint(center), new Vector3(radius * 2, height, radius * 2));

    public void Move(Vector3 motion) {
        transform.position += motion;
        Vector3 origin = transform.TransformPoint(center);
        isGrounded = Physics.Raycast(origin, Vector3.down, out var hit, height / 2);
        if (isGrounded)
            transform.position += Vector3.up * (hit.point.y - (origin.y - height / 2));
    }
}
