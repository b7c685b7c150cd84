/*
 * Runs after Update each frame. While a Liftable is carried, it holds it half a unit up and one
 * unit ahead, matching rotation, and throws it on E or left click. Otherwise a 3-unit camera ray
 * publishes the hit collider and its parent Interactable in static fields for the highlight UI.
 */
using UnityEngine;

public class PlayerInteract : MonoBehaviour {
    public static Collider highlight;
    public static Interactable currentInteractable;
    private Material tempMat;
    public static Camera cam;
    // Start is called before the first frame update
    void Start() {
        cam = GetComponentInChildren<Camera>();
    }

    void LateUpdate() {
        if (Liftable.carriedPickup != null) {
            Liftable.carriedPickup.transform.position = transform.position + transform.forward + Vector3.up * 0.5f;
            Liftable.carriedPickup.transform.rotation = transform.rotation;
            if (Input.GetKeyDown(KeyCode.E) || Input.GetMouseButtonDown(0))
                Liftable.carriedPickup.Throw();
        } else {
            // Reset every frame, so it stays null unless this frame's ray hit an interactable.
            highlight = null;
            if (Physics.Raycast(cam.transform.position, cam.transform.forward, out var hit, 3)) {
                currentInteractable = hit.collider.GetComponentInParent<Interactable>();

                if (currentInteractable != null) {
                    highlight = hit.collider;
                    if (Input.GetKeyDown(KeyCode.E))
                        currentInteractable.Interact(true);
                }
            }
        }
    }
}
