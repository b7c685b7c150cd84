/*
 * A component whose LateUpdate runs after every Update each frame.
 */
using UnityEngine;

public class PlayerWeaponHolder : MonoBehaviour {
    Quaternion lastRotation;

    void LateUpdate() {
    }
}
