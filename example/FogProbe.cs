using UnityEngine;

/// <summary>
/// The host's renderer, as far as the example needs one: notes the fog that the camera it sits on
/// renders with, once the camera's other scripts have set it.
/// </summary>
public class FogProbe : MonoBehaviour {
    public float fogStart, fogEnd, fogDensity;

    void OnPreRender() {
        fogStart = RenderSettings.fogStartDistance;
        fogEnd = RenderSettings.fogEndDistance;
        fogDensity = RenderSettings.fogDensity;
    }
}
