/*
 * Holds an aquarium booster entry's UI references and state (quantity, equipped flag, click
 * callback and item data); none of these is set or read inside this class.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AquariumBoosterItem : MonoBehaviour
{

    public Image itemSprite;
    public Text itemName;
    public Text itemEffect;
    public Text itemPrice;
    public Text itemQuantity;
    public Button buyButton;

    private Image frame;

    private int myId;
    public int quantity;
    public bool equipped;
    public Action<AquariumBoosterItem> OnClick;

    public ItemsModel.ItemsModelClass itemData;

    void Awake()
    {
    }
}
