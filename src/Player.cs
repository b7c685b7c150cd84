/*
 * Keeps the latest awoken Player in a static field and, in each frame where the inventory key goes
 * down, asks UIInventory.instance to toggle its window.
 */
using UnityEngine;

public class Player : MonoBehaviour {
    public static Player instance;
    public Camera camera;
    public PlayerInventory inventory = new PlayerInventory();
    [Tooltip("Press to toggle the inventory window")]
    public KeyCode inventoryKey = KeyCode.Tab;

    void Awake() {
        instance = this;
    }

    void Update() {
        if (Input.GetKeyDown(inventoryKey))
            UIInventory.instance.Toggle();
    }
}
