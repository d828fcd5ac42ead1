/*
 * Fills an item detail panel from a numeric item id. Ids 1 to 5 each set a fixed name, sprite and
 * description, and the amount label is shown only for ids 4 and 5, the two currencies. Any other
 * id matches no case and leaves the panel as it was. OnClickExit hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemShowGacha : MonoBehaviour
{
    public Text itemName;
    public Text itemAmount;
    public Image imageSprite;
    public Text itemDesc;
	

    public void SetItem (int id, int amount)
    {
        // Each case loads its sprite with Resources.Load, which returns null when nothing is found
        // at the path, leaving the image without a sprite.
        switch (id)
        {
            case 1:
                itemName.text = "Golden Gacha";
                imageSprite.sprite = Resources.Load<Sprite>("Assets/Textures/Items/tresure_gold");
                // The amount text is written for every id but stays hidden for ids 1 to 3.
                itemAmount.text = amount.ToString();
                itemAmount.gameObject.SetActive(false);
                itemDesc.text = "Box contain new rod that you can obtain by opening it";
                break;
            case 2:
                itemName.text = "Burning Spear";
                imageSprite.sprite = Resources.Load<Sprite>("Assets/Textures/Items/Item1");
                itemAmount.text = amount.ToString();
                itemAmount.gameObject.SetActive(false);
                itemDesc.text = "Item that could increase +20% DMG for 7 seconds";
                break;
            case 3:
                itemName.text = "Gloves";
                imageSprite.sprite = Resources.Load<Sprite>("Assets/Textures/Items/Item2");
                itemAmount.text = amount.ToString();
                itemAmount.gameObject.SetActive(false);
                itemDesc.text = "Item that could increase +15% Tension for 15 seconds";
                break;
            case 4:
                itemName.text = "Gold";
                imageSprite.sprite = Resources.Load<Sprite>("Assets/Textures/IAP/IAP21");
                itemAmount.text = amount.ToString();
                itemAmount.gameObject.SetActive(true);
                itemDesc.text = "Money you can use to buy certain items";
                break;
            case 5:
                itemName.text = "Pearl";
                imageSprite.sprite = Resources.Load<Sprite>("Assets/Textures/IAP/IAP11");
                itemAmount.text = amount.ToString();
                itemAmount.gameObject.SetActive(true);
                itemDesc.text = "Premium money you can use to buy more useful items (or to cheat)";
                break;
        }
    }

    public void OnClickExit()
    {
        this.gameObject.SetActive(false);
    }
}
