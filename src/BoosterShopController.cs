/*
 * Sells fishing aid items: on enable it subscribes to each item's click, hides the ad popup and
 * draws quantities. A click either charges gold and adds one item to the inventory, or switches to
 * the town shop if gold is short.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoosterShopController : MonoBehaviour
{
	public List<FishingAidItem> items;
	public GameObject popUpAdsConfirm;
	
    private void OnEnable()
    {
        for (int i = 0; i < items.Count; i++)
            items[i].OnClick += HandleItemOnClick;
			// This runs once after the loop, not once per item.
			popUpAdsConfirm.SetActive(false);

        RenderItems();
    }

    private void OnDisable()
    {
        for (int i = 0; i < items.Count; i++)
            items[i].OnClick -= HandleItemOnClick;
    }

    public void HandleItemOnClick(FishingAidItem clickItem)
    {
		if (PlayerProgressionData.Instance.PlayerGold < clickItem.price){
            Debug.Log("<Color = yellow > Shop Menu </color>");
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_Shop);
		} else {
			AudioManager.PlaySound ("sfxPurchase");
			InventoryItemsData.Instance.AddItem (clickItem.MyId, 1);
			// The price is negated, so 30 becomes -30.
			AddGold (-1 * clickItem.price, clickItem.itemName.text);
			RenderItems ();
		}
    }


    /* Add's Gold after you buy an item */
    private void AddGold(int price, string item)
    {
        PlayerProgressionData.Instance.AddPlayerGold(price, item);
    }


    private void RenderItems()
    {
        for (int i = 0; i < items.Count; i++)
            items[i].RenderQuantity();
    }

}
