/*
 * Swings yaw around the starting rotation by up to angle degrees either way, with period 2π/speed
 * seconds.
 */
using UnityEngine;

public class SecurityCamera : MonoBehaviour {
    public float angle;
    public float speed;

    Vector3 startrot;
    void Start() {
        startrot = transform.rotation.eulerAngles;
    }

    void Update() {
        transform.rotation = Quaternion.Euler(startrot.x, startrot.y + Mathf.Sin(Time.time * speed) * angle, startrot.z);
    }
}
