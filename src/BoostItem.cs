/*
 * Shows one boost shop entry. Awake takes the id from the object's name, and OnEnable loads that
 * item's data and fills the sprite, name, effect and price. RenderButton then greys the button,
 * hides the gold icon and replaces the price text with "UNAVAILABLE".
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostItem : MonoBehaviour {

    public Image itemSprite;
    public Text itemName;
    public Text itemEffect;
    public Text itemPrice;
    public Image goldObject;
    public Button buyButton;

    public int price;
    private int myId;
    public ItemsModel.ItemsModelClass itemData;

    void Awake()
    {
        // A name such as "Item7" gives id 7; any other text left after removing "Item" makes
        // int.Parse throw.
        myId = int.Parse(name.Replace("Item", string.Empty));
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

    public void RenderChanges()
    {
        RenderButton();
    }

    private void RenderButton()
    {
        goldObject.gameObject.SetActive(false);

        buyButton.GetComponent<Image>().color = Color.gray;
        itemPrice.text = "UNAVAILABLE";
    }
}
