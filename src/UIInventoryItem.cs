/*
 * Drag handling for one inventory widget. While dragged, it follows the pointer at the grab offset
 * with a half-transparent icon. On release it snaps to the nearest grid cell and checks that
 * target against the player inventory.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class UIInventoryItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
    private RectTransform _rectTransform;
    public RectTransform rectTransform => _rectTransform ? _rectTransform : _rectTransform = GetComponent<RectTransform>();
    public Image icon;
    public Item item;
    Vector2 offset;
    Vector2Int prevPos;
    public void OnBeginDrag(PointerEventData eventData)
    {
        icon.color = new Color(1,1,1,0.5f);
        prevPos = item.shape.position;
        // Keeps the grab point under the pointer instead of jumping the widget's pivot to it.
        offset = transform.position - Input.mousePosition;
    }
    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position + offset;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        icon.color = Color.white;
        Vector2 cellSize = UIInventory.instance.inventoryContainer.rect.size / PlayerInventory.size;
        // Rounds to the nearest cell with rows counted downward: anchored (120,-60) at cell 50
        // gives (2,1).
        var newPos = new Vector2Int(
            Mathf.RoundToInt(rectTransform.anchoredPosition.x / cellSize.x),
            -Mathf.RoundToInt(rectTransform.anchoredPosition.y / cellSize.y)
        );
        // Dropping the item even partly outside the grid throws it out in front of the camera, and
        // its widget leaves the window's list and is destroyed.
        if (Player.instance.inventory.IsOutsideBounds(new RectInt(newPos, item.shape.size))) { // Nice try
            Player.instance.inventory.DropItem(item, Player.instance.camera.transform.TransformPoint(Vector3.forward), Player.instance.camera.transform.forward * 2);
            UIInventory.instance.itemTemplate.items.Remove(this);
            Destroy(gameObject);
        } else if (Player.instance.inventory.IsSpaceOccupied(new RectInt(newPos, item.shape.size), item)) {
            // A blocked target returns the widget to the cell saved when the drag began; the
            // item's position is unchanged.
            rectTransform.anchoredPosition = prevPos*new Vector2Int(1,-1) * cellSize;
        } else { // Let ourselves
            item.shape.position = newPos;
            rectTransform.anchoredPosition = newPos*new Vector2Int(1,-1) * cellSize;
        }
    }
}
