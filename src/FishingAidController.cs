/*
 * Runs the fishing aid shop. At Start it collects the child items, wires their clicks to one
 * handler and stripes their frames. A click buys one unit if the player has enough gold, deducts
 * the price and redraws every item, so quantities and button colors match the new balance.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishingAidController : MonoBehaviour
{
    public List<FishingAidItem> items;
    private FishingAidItem item;

    void Start ()
    {
        // Only children active at Start are found, and their order here decides the stripe colors.
        items = new List<FishingAidItem>(GetComponentsInChildren<FishingAidItem>());
        for (int i = 0; i < items.Count; i ++)
        {
            items[i].OnClick = HandleItemOnClick;
            items[i].SetColor(i);
        }
    }

    public void HandleItemOnClick(FishingAidItem clickItem)
    {
        Debug.Log ("You click an item " + clickItem.MyId + " with price " + clickItem.price);
        // With gold 40 and price 50 the click does nothing; gold equal to the price is enough.
        if (PlayerProgressionData.Instance.PlayerGold < clickItem.price) return;

        AudioManager.PlaySound("sfxPurchase");
        InventoryItemsData.Instance.AddItem (clickItem.MyId, 1);

        AddGold (-1 * clickItem.price, clickItem.itemName.text);
        
        RenderItems ();
    }

    private void AddGold(int price, string item)
    {        
        PlayerProgressionData.Instance.AddPlayerGold(price, item);
        Debug.Log("ADD GOLD FROM ITEM " + item);
    }

    void RenderItems()
    {
        for (int i = 0; i < items.Count; i++)
        {            
            items[i].RenderChanges();
        }
    }
}
