using UnityEngine;

/// <summary>
/// The item's object in the world. It is inactive while the item is in the inventory.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class Item : MonoBehaviour {
    public Sprite icon;
    [Tooltip("Cells taken in the inventory grid, y growing downward")]
    public RectInt shape;
}
