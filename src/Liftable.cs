using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Liftable : Interactable {
    public static Liftable carriedPickup;
    public float throwForce = 10;

    /// <summary>
    /// PlayerInteract holds the carried pickup in front of the player until it is thrown.
    /// </summary>
    public override void Interact(bool state) {
        carriedPickup = this;
    }

    public void Throw() {
        carriedPickup = null;
        GetComponent<Rigidbody>().velocity = transform.forward * throwForce;
    }
}
