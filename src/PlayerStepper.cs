/*
 * Plays footsteps from walked distance: while grounded it adds up distance moved and plays a step
 * whenever the total reaches stepDist, plus one on landing.
 */
using UnityEngine;

public class PlayerStepper : MonoBehaviour {
    public CharacterController characterController;
    public AudioSource source;
    public float stepDist;
    public AudioClip[] defaultStep;
    public AudioClip[] grassStep;
    private float curDist;
    private Vector3 lastPos;
    bool inAir;

    void Update() {
        if (characterController.isGrounded) {
            // Landing plays a step at once.
            if (inAir) {
                Step();
                inAir = false;
            }
            // Distance is only added while grounded. lastPos follows the player in the air, so a
            // landing does not add the jump distance.
            curDist += Vector3.Distance(lastPos, transform.position);
            lastPos = transform.position;
            if (curDist >= stepDist)
                Step();
        } else {
            inAir = true;
            lastPos = transform.position;
        }
    }

    void Step() {
        if (Physics.Raycast(transform.position, Vector3.down, out var hit)) {
            // The ground's physic material name starting with Grass picks grass clips; curDist
            // resets even when the ray hits nothing.
            if (hit.collider.material.name.StartsWith("Grass")) {
                source.PlayOneShot(grassStep[Random.Range(0, grassStep.Length)]);
            } else {
                source.PlayOneShot(defaultStep[Random.Range(0, defaultStep.Length)]);
            }
        }

        curDist = 0;
    }
}
