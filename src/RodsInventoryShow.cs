/*
 * Builds the workshop's horizontal rod list from pooled RodItem objects and forwards clicks to the
 * enhance or fuse manager, depending on workshopController's state. Each RefreshList recycles the
 * old items and spawns one item per entry. CheckSelectable then finds the entry whose index
 * matches the base, marks it off, and re-registers it as the base with the manager for the current
 * state. The one-argument form lists the whole inventory; the other lists only the entries it is
 * given.
 */
using UnityEngine;
using System.Collections.Generic;

public class RodsInventoryShow : MonoBehaviour
{

    public RodItem rodItem;
    public Transform itemsParent;

    public List<RodWorkshopItem> childList;
    public List<RodItem> rodItems;

    private Vector3 initPos;

    void Awake()
    {
        rodItems = new List<RodItem>();
    }

    void OnEnable()
    {
        // -1 leaves every item unmarked, as long as no inventory index is -1.
        RefreshList(-1);
    }

    void OnDisable()
    {
        
    }

    void Start()
    {
        // Prepares the pool that Spawn and Recycle draw from.
        rodItem.CreatePool();
    }

    public void RefreshList(int index)
    {
        List<InventoryRodData.InventoryRod> inventRods = InventoryRodData.Instance.items;
        ShowItems(inventRods);
        CheckSelectable(index);
    }

    public void RefreshList(List<InventoryRodData.InventoryRod> items, int index)
    {
        ShowItems(items);
        CheckSelectable(index);
    }

    void CheckSelectable(int index)
    {
        for (int i = 0; i < childList.Count; i++)
        {
            // Only the first item with a matching index is marked and registered.
            if (childList[i].currentItemIndex == index)
            {
                childList[i].SetIndicatorOff();

                if(workshopController.Instance._currentState == workshopController.WorkshopState.Enhance)
                    RodEnhanceManager.Instance.SetBaseRod(childList[i]);

                if (workshopController.Instance._currentState == workshopController.WorkshopState.Fuse)
                    RodFusionManager.Instance.SetBaseRod(childList[i]);

                return;
            }
        }
    }

    void ShowItems(List<InventoryRodData.InventoryRod> rods)
    {
        // The scroll position is put back to initPos before rebuilding so a new list starts at its
        // first item.
        itemsParent.transform.localPosition = new Vector3(initPos.x, initPos.y, initPos.z);
        ClearItems();

        childList = new List<RodWorkshopItem>();
        rodItems = new List<RodItem>();


        for (int i = 0; i < rods.Count; i++)
        {
            rodItems.Add(rodItem.Spawn(new Vector3(0f, 0f, 0f)));
            rodItems[i].name = "Rod" + rods[i].inventId;
            rodItems[i].transform.SetParent(itemsParent);
            rodItems[i].ShowItemData();

            childList.Add(rodItems[i].GetComponent<RodWorkshopItem>());
            childList[i].InitView(rods[i].inventId);
            // The handler is assigned with =, replacing any handler left on a reused pooled item.
            rodItems[i].OnClick = HandleonClickRodItemEvent;

            // SetParent above keeps the world transform by default, so the local scale is put back
            // to 1.
            childList[i].transform.localScale = new Vector3(1f, 1f, 1f);
        }

        // Each item takes 130 units, plus 12 in total; five items give a parent 662 wide and 150
        // high.
        int width = (childList.Count * 130) + 12;
        itemsParent.GetComponent<RectTransform>().sizeDelta = new Vector2((float) width, 150f);
    }

    void ClearItems()
    {
        // childList and rodItems are rebuilt together, so a non-empty childList means there are
        // spawned items to return to the pool.
        if (childList.Count > 0)
        {
            for (int i = 0; i < rodItems.Count; i++)
            {
                rodItems[i].Recycle();
            }
        }
    }

    public void HandleonClickRodItemEvent(RodItem rodItem)
    {
        Debug.Log("This rod is click in " + workshopController.Instance._currentState);

        //Check current state
        //if current state is enhance
        if (workshopController.Instance._currentState == workshopController.WorkshopState.Enhance)
        {
            AudioManager.PlaySound("sfxPick");
            RodEnhanceManager.Instance.AddItem(rodItem.GetComponent<RodWorkshopItem>());
        }
        else
        {
            if (workshopController.Instance._currentState == workshopController.WorkshopState.Fuse)
            {
                if (rodItem.isEquipped)
                {
                    AudioManager.PlaySound("sfxCancel");
                    Debug.Log("Clicked equipped rod");
                    ShowPopUp();
                }
                else
                {
                    AudioManager.PlaySound("sfxPick");
                    RodFusionManager.Instance.AddItem(rodItem.GetComponent<RodWorkshopItem>());
                }
            }
        }
    }

    public void ShowPopUp()
    {

    }
}
