using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerInventory
{
    public static Vector2Int size = new Vector2Int(8, 5);
    public List<Item> items = new List<Item>();

    public bool IsOutsideBounds(RectInt rect) {
        return rect.xMin < 0 || rect.yMin < 0 || rect.xMax > size.x || rect.yMax > size.y;
    }

    /// <summary>
    /// True when the rect overlaps any item but the one given, so an item never collides with itself.
    /// </summary>
    public bool IsSpaceOccupied(RectInt rect, Item ignore) {
        foreach (Item item in items) {
            if (item != ignore && item.shape.Overlaps(rect))
                return true;
        }
        return false;
    }

    public void DropItem(Item item, Vector3 position, Vector3 velocity) {
        items.Remove(item);
        item.transform.position = position;
        item.gameObject.SetActive(true);
        item.GetComponent<Rigidbody>().velocity = velocity;
    }
}
