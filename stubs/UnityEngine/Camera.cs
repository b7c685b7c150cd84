// Stand-in for the Unity engine: a camera that projects like a pinhole onto the fixed screen.
using System;

namespace UnityEngine;

public class Camera : Behaviour {
    public float fieldOfView = 60;

    public Vector3 WorldToScreenPoint(Vector3 position) {
        Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
        float focal = Screen.height / 2f / MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        return new Vector3(Screen.width / 2f + local.x / local.z * focal, Screen.height / 2f + local.y / local.z * focal, local.z);
    }
}
