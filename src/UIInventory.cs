/*
 * Inventory window: opening creates one pooled widget per player inventory item, placed and sized
 * on a grid; closing returns them all to the pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInventory : UIWindow
{
    public static UIInventory instance;
    public RectTransform inventoryContainer;
    public UIInventoryItemTemplate itemTemplate;

    void Awake() {
        instance = this;
        itemTemplate.Initialize();
    }

    protected override void OnOpen()
    {
        // Cell size is container size over grid size: 400x300 over (8,6) gives 50x50, so an item
        // at (2,1) sits at (100,-50), with y negated because rows go down.
        Vector2 cellSize = inventoryContainer.rect.size / PlayerInventory.size;

        foreach (Item item in Player.instance.inventory.items)
        {
            var ui = itemTemplate.InstantiateTemplate();
            ui.rectTransform.anchoredPosition = cellSize * item.shape.position * new Vector2(1,-1);
            ui.rectTransform.sizeDelta = cellSize * item.shape.size;

            ui.icon.sprite = item.icon;

            ui.item = item;
        }
    }

    protected override void OnClose()
    {
        itemTemplate.Clear();
    }

    [System.Serializable]
    public class UIInventoryItemTemplate : Template<UIInventoryItem> { }
}
