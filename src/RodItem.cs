/*
 * Inventory slot for one rod: ShowItemData takes the number from the GameObject name, looks up the
 * owned rod, its model data and level data, and fills the frame, icon, name, level text and
 * experience bar. Render then refreshes equipped state from that record and shows the highlight,
 * equipped mark, rank stars and max sign. Clicks on the Unity button are passed to the OnClick
 * delegate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RodItem : MonoBehaviour
{
    public GameObject highlight;
    public GameObject equipped;

    public Image frame;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public Image levelGauge;
    public Button button;
    public GameObject maxSign;

    public Text level;
    public Text rodName;

    public Image sprite;

    private int rank;

    public bool isSelected;
    public bool isEquipped;

    private InventoryRodData.InventoryRod item;
    private RodModel.RodStructure rod;
    private RodModel.RodLevel rodLevel;

    private int myId;

    public System.Action<RodItem> OnClick;

    private void Awake()
    {
        // Both markers stay hidden until Render sets them.
        highlight.SetActive(false);
        equipped.SetActive(false);
    }

    private void Start()
    {
        ShowItemData();
        // OnClick is called without a null check, so a handler must be assigned before the button
        // is pressed.
        button.onClick.AddListener(delegate() { OnClick(this); });
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void UpdateStatusBasedOnData()
    {
        // With no inventory record the rod counts as not equipped.
        if (item != null)
        {
            isEquipped = item.isEquipped;
        }
        else
        {
            isEquipped = false;
        }
    }


    public void ShowItemData()
    {
        // Names are expected as "Rod" plus digits, e.g. "Rod4" gives 4; the inventory must hold a
        // record for that id because its fields are read directly.
        myId = int.Parse(name.Replace("Rod", string.Empty));
        item = InventoryRodData.Instance.GetInventoryRod(myId);
        rod = RodModel.Instance.GetRodData(item.rodId);
        rodLevel = RodModel.Instance.GetRodLevelData(rod.rodId, item.level);

        frame.sprite = Resources.Load<Sprite>("Assets/Textures/Rods/Rod_" + rod.rodClass);

        level.text = "Lv." + item.level;

        // Every "I" in rodId is removed to build the icon path.
        sprite.sprite = Resources.Load<Sprite>("Assets/Textures/Rods/Rod"+rod.rodId.Replace("I",string.Empty));

        rank = rod.stars;
        rodName.text = rod.shortName;

        // Equals percentExp minus 1, scaled to a bar 127 wide and 11 high; e.g. percentExp 1.5
        // gives a width of 63.5.
        float temp = (item.percentExp * 100  - 100)/ 100;

        levelGauge.rectTransform.sizeDelta = new Vector2(temp * 127, 11);

        isEquipped = item.isEquipped;
        Render();
    }

    private void OnButtonPressed(tk2dUIItem item)
    {
        AudioManager.PlaySound("sfxPick");

        EventManager.ClickRodItemMethod(this);
    }

    public void Render()
    {
        // isEquipped is refreshed from the record first so the equipped mark matches the data;
        // isSelected is set from outside.
        UpdateStatusBasedOnData();
        RenderHighlight();
        RenderEquipped();
        ShowRankStars(rank);
        RenderMaxSign();
    }

    private void RenderEquipped()
    {
        if (isEquipped)
        {
            equipped.SetActive(true);
        }
        else
        {
            equipped.SetActive(false);
        }
    }

    private void RenderHighlight()
    {
        if (isSelected)
        {
            highlight.SetActive(true);
        }
        else
        {
            highlight.SetActive(false);
        }
    }

    private void ShowRankStars(int rank)
    {

        // All stars are cleared first; ranks 1–3 light that many, and any other rank shows none.
        star1.SetActive(false);
        star2.SetActive(false);
        star3.SetActive(false);

        switch (rank)
        {
            case 1:
                star1.SetActive(true);
                break;
            case 2:
                star1.SetActive(true);
                star2.SetActive(true);
                break;
            case 3:
                star1.SetActive(true);
                star2.SetActive(true);
                star3.SetActive(true);
                break;
        }
    }

    private void RenderMaxSign()
    {
        // The max sign is optional on a slot.
        if (maxSign == null) return; 

        if (InventoryRodData.Instance.IsMax(myId))
        {
            maxSign.SetActive(true);
        }
        else
        {
            maxSign.SetActive(false);
        }
    }

    public int MyId
    {
        get
        {
            return myId;
        }
    }

    public InventoryRodData.InventoryRod MyRod
    {
        get
        {
            return item; 
        }
    }
}
