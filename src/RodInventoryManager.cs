/*
 * Builds the rod inventory grid, tracks which rod is selected, and equips it when the player's
 * progress allows. Enabling hides the pop-up, rebuilds pooled RodItem views from InventoryRodData,
 * selects the first one and refreshes the equip button. Clicking an unselected item selects it and
 * renders the comparison in RodDetails. Clicking the already selected item opens RodInventoryPopUp
 * for it. Equipping clears every entry's equipped flag, marks the selected one, saves the
 * inventory and raises the equipment events.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RodInventoryManager : MonoBehaviour {
    public List<RodItem> rodItems;

    public RodItem rodItem;
    public Transform itemParent;
    RodDetails details;

    public Image btnEquip;
    public Text equipText;

    public GameObject popUp;

    InventoryRodData.InventoryRod selectedRod;

    void Awake() {
        rodItems = new List<RodItem>();
        details = GetComponent<RodDetails>();
    }

    void OnEnable() {
        ShowPopUp(false);
        rodItem.CreatePool();
        ShowItems();
        ResetView();
        Render();
    }

    void OnDisable() {
    }

    /// <summary>
    /// isSelected acts as a two-step toggle: the first click selects, and a second click on the
    /// same item opens the details pop-up.
    /// </summary>
    public void HandleonClickRodItemEvent(RodItem rodItem) {
        Debug.Log("Rod inventory manager clicked");
        if (!rodItem.isSelected) {
            UnhighlightAllItems();
            selectedRod = rodItem.MyRod;
            rodItem.isSelected = true;
            details.Render(rodItem.MyId);
            Render();
            AudioManager.PlaySound("sfxSelectionOk");
        }
        else {
            // SetRodData must run before ShowPopUp(true), because the pop-up renders from that
            // data in its OnEnable.
            popUp.GetComponent<RodInventoryPopUp>().SetRodData(rodItem.MyId);
            ShowPopUp(true);

            AudioManager.PlaySound("sfxDialogTransition");
        }
    }

    public void OnButtonEquipPressed() {
        char rodClass = RodModel.Instance.GetRodData(selectedRod.rodId).rodClass;
        int locReq = RodModel.Instance.GetRodData(selectedRod.rodId).locReq;
        int siteReq = RodModel.Instance.GetRodData(selectedRod.rodId).siteReq;
        int lastLoc = PlayerProgressionData.Instance.LastLoc;
        int lastSite = PlayerProgressionData.Instance.LastSite;

        Debug.Log("=====================================================================================");

        // Example with LastLoc 2 and LastSite 3: a rod needing location 1 can be equipped,
        // location 2 site 3 can, location 2 site 4 cannot, and location 3 cannot.
        // RenderEquipButton applies the same rule to show EQUIP or LOCKED.
        if (locReq < lastLoc) {
            Debug.Log("can equip");
        }
        else if (locReq == lastLoc) {
            if (siteReq <= lastSite) {
                Debug.Log("can equip");
            }
            else {
                Debug.Log("can't equip");
                return;
            }
        }
        else {
            Debug.Log("can't equip");
            return;
        }

        // Clearing every entry before setting the selected one leaves a single rod equipped.
        UnequippedAllItems();
        EquipItem();
        AudioManager.PlaySound("sfxEquip");
        EventManager.ChangeRodEquipmentMethod();
        Render();
    }

    void UnequippedAllItems() {
        foreach (InventoryRodData.InventoryRod rod in InventoryRodData.Instance.items) {
            rod.isEquipped = false;
        }
    }

    void EquipItem() {
        Debug.Log("Rod equipped is change");
        selectedRod.isEquipped = true;
        // Re-renders the comparison after the flag change so the before side is read again.
        details.Render(selectedRod.inventId);

        Debug.Log("SAVE INVENTORY ROD AFTER EQUIPPING A ROD");
        InventoryRodData.Instance.SaveData();
        EventManager.UpdateRodEquipedMethod();
    }

    public void ShowItems() {
        ClearItems();
        rodItems = new List<RodItem>();
        List<InventoryRodData.InventoryRod> items = InventoryRodData.Instance.items;

        for (int i = 0; i < items.Count; i++) {
            // One pooled view is spawned per inventory entry in the order of
            // InventoryRodData.Instance.items, so sorting that list changes the grid order.
            rodItems.Add(rodItem.Spawn(new Vector3(0, 0, 0)));
            rodItems[i].name = "Rod" + items[i].inventId;
            rodItems[i].ShowItemData();
            rodItems[i].transform.SetParent(itemParent);
            rodItems[i].transform.localScale = new Vector3(1, 1, 1);
            // Scale and local z are reset after reparenting so each view sits flat in the
            // container wherever it was spawned.
            rodItems[i].transform.localPosition = new Vector3(rodItems[i].transform.localPosition.x, rodItems[i].transform.localPosition.y, 0);
            rodItems[i].OnClick = HandleonClickRodItemEvent;
        }

        int h = 0;
        // Container height grows by 90 per item plus a margin, using integer division: 4 items
        // give 360 + 20 = 380, and 5 items give 450 + 200 = 650.
        if (rodItems.Count % 2 == 0) {
            h = ((items.Count * 180) / 2) + 20;
        }
        else {
            h = ((items.Count * 180) / 2) + 200;
        }

        itemParent.GetComponent<RectTransform>().sizeDelta = new Vector2(330, h);
        RenderRenewId();

        Debug.Log("This is from rod inventory manager, number of rod available is " + rodItems.Count);
        // Clearing the flag forces the click handler into its select branch rather than opening
        // the pop-up. This line expects at least one inventory rod.
        rodItems[0].isSelected = false;
        HandleonClickRodItemEvent(rodItems[0]);
    }

    void ResetView() {
        UnhighlightAllItems();
        if (rodItems.Count > 0) {
            EventManager.ClickRodItemMethod(rodItems[0]);
        }
    }

    void ClearItems() {
        if (rodItems.Count > 0) {
            for (int i = 0; i < rodItems.Count; i++) {
                rodItems[i].Recycle();
            }
        }
    }

    void RenderRenewId() {
        for(int i=0; i<rodItems.Count; i++) {
            rodItems[i].ShowItemData();
        }
    }

    public void Render() {
        for (int i = 0; i < rodItems.Count; i++) {
            rodItems[i].Render();
        }
        RenderEquipButton();
    }

    void RenderEquipButton() {
        char rodClass = RodModel.Instance.GetRodData(selectedRod.rodId).rodClass;
        int locReq = RodModel.Instance.GetRodData(selectedRod.rodId).locReq;
        int siteReq = RodModel.Instance.GetRodData(selectedRod.rodId).siteReq;
        Debug.Log("Last loc " + PlayerProgressionData.Instance.LastLoc + ", last site " + PlayerProgressionData.Instance.LastSite);
        Debug.Log("Last loc " + PlayerProgressionData.Instance.LastLoc + " vs " + locReq);
        Debug.Log("Last site " + PlayerProgressionData.Instance.LastSite + " vx " + siteReq);

        if (locReq < PlayerProgressionData.Instance.LastLoc) {
            UnlockedButton();
        }
        else if (locReq == PlayerProgressionData.Instance.LastLoc) {
            if (siteReq <= PlayerProgressionData.Instance.LastSite) {
                UnlockedButton();
            }
            else {
                LockedButton();
            }
        }
        else {
            LockedButton();
        }
    }

    void UnlockedButton() {
        btnEquip.color = Color.white;
        equipText.text = "EQUIP";
        equipText.fontSize = 59;
    }

    void LockedButton() {
        btnEquip.color = Color.gray;
        equipText.text = "LOCKED";
        equipText.fontSize = 59;
    }

    void ShowPopUp(bool isShow) {
        popUp.SetActive(isShow);
    }

    void UnhighlightAllItems() {
        for (int i = 0; i < rodItems.Count; i++) {
            rodItems[i].isSelected = false;
        }
    }
}
