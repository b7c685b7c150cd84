/*
 * Places this object at one hundredth of the player camera's world position with the same
 * rotation. During its own render it scales fog distances down and density up by 100, restoring
 * the values saved in Awake afterwards.
 */
using UnityEngine;

public class Skycam : MonoBehaviour {
    float fogStart;
    float fogEnd;
    float fogDensity;

    void LateUpdate() {
        transform.localPosition = Player.instance.camera.transform.position * 0.01f;
        transform.localRotation = Player.instance.camera.transform.rotation;
    }

    private void Awake() {
        fogStart = RenderSettings.fogStartDistance;
        fogEnd = RenderSettings.fogEndDistance;
        fogDensity = RenderSettings.fogDensity;
    }

    private void OnPreRender() {
        RenderSettings.fogStartDistance = fogStart * 0.01f;
        RenderSettings.fogEndDistance = fogEnd * 0.01f;
        RenderSettings.fogDensity = fogDensity / 0.01f;
    }

    private void OnPostRender() {
        RenderSettings.fogStartDistance = fogStart;
        RenderSettings.fogEndDistance = fogEnd;
        RenderSettings.fogDensity = fogDensity;
    }
}
