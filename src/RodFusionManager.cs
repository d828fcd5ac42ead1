/*
 * Runs the rod fusion screen. Clicks on inventory rods arrive through AddItem, which fills the
 * base slot first and then the sacrifice slot, and the fuse button turns the two rods into one new
 * rod. Other scripts reach the single instance through the static Instance set in Awake:
 * RodsInventoryShow routes clicks here and re-marks the base rod after each list rebuild. Slots
 * hold inventory indexes, not rod ids, so each lookup goes through InventoryRodData. After a
 * fusion the new id is added, both consumed entries are removed, ids are renumbered, and the list
 * and the result popup are refreshed.
 */
using UnityEngine;
using System.Collections.Generic;

public class RodFusionManager : MonoBehaviour
{
    public FuseSlot BaseRod;
    public FuseSlot SacrificeSlot;
    public RodFusionBase rodFusionBase;
    public RodsInventoryShow rodInventShow;
    public RodFusionPopUp fusionPopUp;

    public FuseRodTutorial fuseTutorial;

    public PopUpWorkshop popUp;

    /// <summary>
    /// Assigned in Awake with no check, so the last instance to wake replaces any earlier one, and
    /// the value is null until some Awake has run.
    /// </summary>
    private static RodFusionManager _instance;
    public static RodFusionManager Instance { get { return _instance; } }

    private Animator animator;

    void Awake()
    {
        _instance = this;
        animator = GetComponent<Animator>();
    }

    void OnEnable()
    {
        // Both popups start hidden each time the screen opens.
        fusionPopUp.gameObject.SetActive(false);
        popUp.gameObject.SetActive(false);
        
        List<InventoryRodData.InventoryRod> inventRod = InventoryRodData.Instance.GetFusableRod();
        // The base index is passed so the rebuilt list can find the chosen base rod and mark it as
        // taken.
        rodInventShow.RefreshList(inventRod, BaseRod.currentItemIndex);
    }

    public void TurnOffTutorial()
    {
    }

    void OnDisable()
    {
        
    }

    public void AddItem(RodWorkshopItem rodInterface)
    {
        Debug.Log("This is Add item from fusion manager");
        // A click works as a toggle. For example, with base index 3, clicking 3 again empties both
        // slots. Clicking 5 fills the sacrifice slot, and clicking 5 a second time empties it
        // again.
        if (BaseRod.isHaveItem && BaseRod.currentItemIndex == rodInterface.currentItemIndex)
        {
            ReleaseBaseRod();
        }
        else
        {
            if (!BaseRod.isHaveItem)
            {
                AddBaseRod(rodInterface);
            }
            else
            {
                if (rodInterface.currentItemIndex != BaseRod.currentItemIndex)
                {
                    AddItemToSacrifice(rodInterface);
                }
            }
        }
    }

    private void AddBaseRod(RodWorkshopItem rodInterface)
    {
        BaseRod.SetItem(rodInterface);
        // RefreshStats is given this index before GetRodClass is read below, so the class used for
        // filtering comes from the new base.
        rodFusionBase.RefreshStats(rodInterface.currentItemIndex);
        Debug.Log("Add to base rod index " + rodInterface.currentItemIndex);

        List<InventoryRodData.InventoryRod> inventoryData = InventoryRodData.Instance.GetFusableRod();
        char baseRodClass = rodFusionBase.GetRodClass();
            Debug.Log("THIS ROD CLASS IS " + baseRodClass);
        List<InventoryRodData.InventoryRod> inventRod = new List<InventoryRodData.InventoryRod>();

        // Only rods whose class character equals the base's are kept. With a base of class 'B'
        // only 'B' rods remain, and the base itself stays listed because its class matches.
        for (int i = 0; i < inventoryData.Count; i++)
        {
            if (RodModel.Instance.GetRodData(inventoryData[i].rodId).rodClass == baseRodClass)
            {
                inventRod.Add(inventoryData[i]);
            }
        }

        rodInventShow.RefreshList(inventRod, BaseRod.currentItemIndex);
    }

    /// <summary>
    /// Unlike AddBaseRod, this neither refreshes stats nor filters or rebuilds the list. That is
    /// why the re-marking done inside a rebuild cannot start another rebuild.
    /// </summary>
    public void SetBaseRod(RodWorkshopItem rodInterface)
    {
        BaseRod.SetItem(rodInterface);
    }

    private void AddItemToSacrifice(RodWorkshopItem rodInterface)
    {
        Debug.Log("this item index is " + rodInterface.currentItemIndex);
        Debug.Log("Base index is " + BaseRod.currentItemIndex);
        // A rod already used as the base is never accepted as the sacrifice.
        if (rodInterface.currentItemIndex == BaseRod.currentItemIndex)
        {
            Debug.Log("Same with base");
        }
        else
        {
            if (rodInterface.currentItemIndex == SacrificeSlot.currentItemIndex)
            {
                SacrificeSlot.ReleaseItem();
                Debug.Log("Same with sacrifice");
            }
            else
            {
                // When the sacrifice slot is full, a different rod is ignored; the slot must be
                // cleared first.
                if (!SacrificeSlot.isHaveItem)
                {
                    Debug.Log("Add item to slot");
                    SacrificeSlot.SetItem(rodInterface);
                }
            }
        }
    }

    public void ReleaseBaseRod()
    {
        Debug.Log("Release Base Rod");
        BaseRod.ReleaseItem();
        ReleaseSacrifice();
        RefreshItemInventory();
    }

    public void ReleaseSacrifice()
    {
        SacrificeSlot.ReleaseItem();
    }

    private void CleanAfter()
    {
        // Both indexes are read before the slots are released, because the removals below still
        // need them afterwards.
        int baseIndex = BaseRod.currentItemIndex;
        int scaIndex = SacrificeSlot.currentItemIndex;

        ReleaseBaseRod();
        ReleaseSacrifice();

        // Entries are removed by inventory index, the base first and then the sacrifice.
        InventoryRodData.Instance.RemoveData(baseIndex);
        InventoryRodData.Instance.RemoveData(scaIndex);
        // The removals leave gaps in the ids; they are reset, as a new rod takes the count as its id.
        InventoryRodData.Instance.ResetInventId();

        // The list is refreshed after renumbering so its items carry the new ids.
        RefreshItemInventory();
    }

    public void OnButtonFusePressed()
    {
        // Fusion needs both slots filled; otherwise the alert popup is shown instead.
        if (BaseRod.isHaveItem && SacrificeSlot.isHaveItem)
        {
            AudioManager.PlaySound("sfxPurchase");
            CreateFusionItem();
            AudioManager.PlaySound("sfxConfirmation");
            AudioManager.PlaySound("sfxEnhanceFuse");
        }
        else
        {
            //Give alert message
            popUp.SetText("One or both of the slot is empty");
            popUp.gameObject.SetActive(true);
            Debug.Log("One of the slot is empty");
        }
    }

    public void RefreshItemInventory()
    {
        Debug.Log("REFRESH ITEM INVENTORY IN FUSION");
        List<InventoryRodData.InventoryRod> inventRod = InventoryRodData.Instance.GetFusableRod();
        rodInventShow.RefreshList(inventRod, BaseRod.currentItemIndex);
    }

    public void CreateFusionItem()
    {
        Debug.Log("Creating fusion item");
        // FusionProgress runs before FusionId is read, so the id comes from the fusion just made.
        rodFusionBase.FusionProgress();
        string id = rodFusionBase.FusionId();
        // The new rod is added before CleanAfter runs, so it is already in the inventory when the
        // list is refreshed.
        InventoryRodData.Instance.AddData(id);

        // Both rod ids are read before CleanAfter removes these entries, since afterwards the
        // indexes no longer point at these rods.
        string baseName = InventoryRodData.Instance.GetInventoryRod(BaseRod.currentItemIndex).rodId;
        string secondName = InventoryRodData.Instance.GetInventoryRod(SacrificeSlot.currentItemIndex).rodId;

        CleanAfter();

        fusionPopUp.ShowRodItem(id);
        animator.Play("UI_Fuse_Animation");

        // The analytics event records both consumed rod ids and the id of the result.
        AnalyticsEventManager.Instance.SendAnalytics("Fuse_Rod",
            new Dictionary<string, object>(){
                {"Base Rod", baseName},
                {"2nd Rod", secondName},
                {"Result Rod", id}
            });
    }

    public void FinishAnimation()
    {
        // The fuse tutorial is advanced only when its component is active and enabled.
        if (fuseTutorial.isActiveAndEnabled)
            fuseTutorial.OnClick();
    }
}
