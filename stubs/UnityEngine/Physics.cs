// Stand-in for the Unity engine: raycasts against the axis-aligned bounds of active colliders. A
// collider that the ray starts inside is skipped. There is no simulation.
using System;

namespace UnityEngine;

public static class Physics {
    public static Vector3 gravity = new Vector3(0, -9.81f, 0);

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
        hitInfo = default;
        direction.Normalize();
        foreach (var collider in Engine.Live<Collider>()) {
            if (!collider.enabled || !collider.gameObject.activeInHierarchy)
                continue;
            Bounds bounds = collider.bounds;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++) {
                float toMin = (bounds.min[axis] - origin[axis]) / direction[axis];
                float toMax = (bounds.max[axis] - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(toMin, toMax));
                far = Math.Min(far, Math.Max(toMin, toMax));
            }
            if (near > 0 && near <= far && near <= maxDistance && (hitInfo.collider == null || near < hitInfo.distance))
                hitInfo = new RaycastHit { collider = collider, point = origin + direction * near, distance = near };
        }
        return hitInfo.collider != null;
    }
}
