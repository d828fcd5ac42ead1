/*
 * Handles clicks on session boosters by toggling each item's equipped state. An item with no stock
 * is paid for in gold when it is equipped and refunded when it is unequipped, and only ids up to 4
 * can be bought. An item in stock toggles for free. After each change every item is redrawn so
 * labels and button colors stay in step.
 */
using UnityEngine;
using System.Collections.Generic;

public class SessionBoosterController : MonoBehaviour
{
    private List<SessionBoosterItem> items;
    private SessionBoosterItem item;

    void Start()
    {
        items = new List<SessionBoosterItem>(GetComponentsInChildren<SessionBoosterItem>());
        for (int i = 0; i < items.Count; i++)
        {
            items[i].OnClick = HandleItemOnClick;
            items[i].SetColor(i);
        }
    }

    private void HandleItemOnClick(SessionBoosterItem clickItem)
    {
        if (clickItem.quantity <= 0)
        {
            Debug.Log("Click when quantity is 0");
            // With price 50 and gold 30, or with id 5, this returns with no change; in both
            // branches the inventory's equipped list and the item's flag are updated together.
            if (PlayerProgressionData.Instance.PlayerGold < clickItem.price || clickItem.MyId > 4) return;
            if (!clickItem.equipped)
            {                
                InventoryItemsData.Instance.AddEquippedItem(clickItem.MyId);
                clickItem.equipped = true;
                AddGold(-1 * clickItem.price);
            } else
            {               
                InventoryItemsData.Instance.RemoveEquippedItem(clickItem.MyId);
                clickItem.equipped = false;
                AddGold(clickItem.price);
            }
            
        } else
        {
            // Stocked items cost nothing to equip, so no gold moves in this branch.
            if (!clickItem.equipped)
            {                
                InventoryItemsData.Instance.AddEquippedItem(clickItem.MyId);
                clickItem.equipped = true;
            }
            else
            {                
                InventoryItemsData.Instance.RemoveEquippedItem(clickItem.MyId);
                clickItem.equipped = false;
            }
        }       
        Debug.Log("This item equipped = " + clickItem.equipped);
        RenderItems();
    }

    private void AddGold(int price)
    {        
        PlayerProgressionData.Instance.AddPlayerGold(price, "Boost Item");
    }

    void RenderItems()
    {        
        for (int i = 0; i < items.Count; i++)
        {            
            items[i].RenderChanges();
        }
    }
}
