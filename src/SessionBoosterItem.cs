/*
 * One session booster entry. Awake parses the id from the object's name and forwards button clicks
 * to OnClick, and OnEnable loads the item data and fills the sprite, name and effect.
 * RenderChanges reads the stock count into quantity, then picks the button's label, gold icon and
 * color from quantity, equipped state, player gold and id. The controller reads quantity and
 * equipped to decide what a click does.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SessionBoosterItem : MonoBehaviour
{

    public Image itemSprite;
    public Text itemName;
    public Text itemEffect;
    public Text itemPrice;
    public Text itemQuantity;
    public GameObject goldObject;
    public Button buyButton;

    private Image frame;

    public int price;
    private int myId;
    public int quantity;
    public bool equipped;
    public System.Action<SessionBoosterItem> OnClick;
    public ItemsModel.ItemsModelClass itemData;

    void Awake()
    {
        frame = GetComponent<Image>();

        myId = int.Parse(name.Replace("Item", string.Empty));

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
        // The price text is not set here; RenderButton decides whether to show the price or a
        // label.
        price = itemData._price;

        RenderChanges();
    }

    public void SetColor(int index)
    {
        if (index % 2 != 0)
        {
            frame.color = new Color(0.88f, 0.8f, 0.53f);
        }
        else
        {
            frame.color = new Color(0.99f, 0.95f, 0.76f);
        }
    }

    public void RenderChanges()
    {
        // RenderQuantity must run first, because RenderButton reads the quantity it stores.
        RenderQuantity();
        RenderButton();
    }

    private void RenderButton()
    {        
        if (quantity <= 0)
        {
            if (!equipped)
            {
                // Grey when the player can't afford it or the id is 5 or more; with gold 100,
                // price 80 and id 2, the button is white and shows "80" beside the gold icon.
                if (PlayerProgressionData.Instance.PlayerGold < price || myId > 4)
                {
                    buyButton.GetComponent<Image>().color = Color.grey;
                }
                else
                {
                    buyButton.GetComponent<Image>().color = Color.white;
                }

                goldObject.SetActive(true);
                // Ids 5 and up show "EQUIP" with no gold icon instead of a price.
                if(myId < 5)
                {
                    itemPrice.text = price.ToString();
                } else
                {
                    goldObject.SetActive(false);
                    itemPrice.text = "EQUIP";
                }
            } else
            {
                goldObject.SetActive(false);
                itemPrice.text = "UNEQUIP";
            }
        } else
        {            
            // With stock, no gold is shown and the label is "UNEQUIP" when equipped, otherwise
            // "FREE"; the button color keeps whatever was last set.
            goldObject.SetActive(false);
            if (equipped)
            {
                itemPrice.text = "UNEQUIP";
            } else
            {
                itemPrice.text = "FREE";
            }            
        }
    }

    private void RenderQuantity()
    {
        quantity = InventoryItemsData.Instance.GetInventoryItem(myId).qty;
        itemQuantity.text = quantity.ToString();
    }

    public int MyId
    {
        get
        {
            return myId;
        }
    }
}
