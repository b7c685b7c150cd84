/*
 * On each press of the key, flips the light on or off and plays the matching sound.
 */
using UnityEngine;

public class PlayerFlashlight : MonoBehaviour {
    public Light light;
    public bool on { get; private set; }
    public KeyCode key;

    public AudioSource source;
    public AudioClip onSound;
    public AudioClip offSound;

    void Update() {
        if (Input.GetKeyDown(key)) {
            on = !on;
            light.enabled = on;
            source.PlayOneShot(on ? onSound : offSound);
        }
    }
}
