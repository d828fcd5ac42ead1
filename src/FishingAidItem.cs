/*
 * One fishing aid shop entry. Awake takes its id from the object's name and forwards button clicks
 * to OnClick. OnEnable loads the item data and fills the sprite and texts, then draws the
 * inventory quantity and a button that is gray when the player's gold is below the price.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FishingAidItem : MonoBehaviour
{
    public Image itemSprite;
    public Text itemName;
    public Text itemEffect;
    public Text itemPrice;
    public Text itemQuantity;
    public Button buyButton;

    private Image frame;

    public int price;
    private int myId;
    public System.Action<FishingAidItem> OnClick;

    private ItemsModel.ItemsModelClass itemData;

    void Awake()
    {
        // A name such as "Item3" gives id 3; int.Parse throws if any other text remains.
        myId = int.Parse(name.Replace("Item", string.Empty));

        frame = GetComponent<Image>();

        // The lambda reads OnClick when the click happens, so the controller can assign it in its
        // Start, after this Awake.
        buyButton.onClick.AddListener(() =>
        {
            OnClick(this);
        });
    }

    void OnEnable()
    {
        itemData = ItemsModel.Instance.GetItemsData(myId);

        Render();
    }

    private void Render()
    {
        itemSprite.sprite = Resources.Load<Sprite>("Assets/Textures/Items/Item" + myId);

        itemName.text = itemData._sname;
        itemEffect.text = itemData._effect;
        price = itemData._price;
        itemPrice.text = price.ToString();

        RenderChanges();
    }

    /// <summary>
    /// The controller calls this again after a purchase, because both the quantity and
    /// affordability change.
    /// </summary>
    public void RenderChanges()
    {
        RenderQuantity();
        RenderButton();
    }

    public void SetColor(int index)
    {
        if (index % 2 != 0)
        {
            frame.color = new Color(0.88f, 0.8f, 0.53f);
        } else
        {
            frame.color = new Color(0.99f, 0.95f, 0.76f);
        }
    }

    public void RenderQuantity()
    {
        // Reads the count from the inventory store each time instead of caching it.
        itemQuantity.text = InventoryItemsData.Instance.GetInventoryItem(myId).qty.ToString();
    }

    private void RenderButton()
    {
        if (PlayerProgressionData.Instance.PlayerGold < itemData._price)
        {
            buyButton.GetComponent<Image>().color = Color.gray;
        }
        else
        {
            buyButton.GetComponent<Image>().color = Color.white;
        }
    }

    public int MyId
    {
        get
        {
            return myId;
        }
    }
}
