/*
 * Shows the stamina potion count, item id 1, and on use spends one through AddItem and starts a
 * cooldown; uses are refused while the cooldown flag is set.
 */
using UnityEngine;

public class ItemStaminaPotion : MonoBehaviour {

    public CoolDownClass _coolDownObj;
	public tk2dTextMesh _textItem;


    protected void OnEnable()
    {
        UpdateItem();
        _coolDownObj.gameObject.SetActive(false);
        _coolDownObj._isCoolingDown = false;
        // Set to 5 seconds on each enable.
        _coolDownObj.CoolDownTime = 5f;

        EventManager.onUpdateEnterBattleModeEvent += HandleonUpdateEnterBattleModeEvent;
    }

    protected void OnDisable()
    {
        EventManager.onUpdateEnterBattleModeEvent -= HandleonUpdateEnterBattleModeEvent;
    }

    void HandleonUpdateEnterBattleModeEvent()
    {
    }
    void UpdateItem()
    {
        // Skipped when the inventory singleton has not been created yet.
        if (InventoryItemsData.Instance != null)
        {
            _textItem.text = string.Empty + InventoryItemsData.Instance.GetStaminaPotion().ToString();
            _textItem.Commit();

        }
    }
    void UseStaminaPotion()
    {
        if (_coolDownObj._isCoolingDown)
        {
            return;
        }

        if (InventoryItemsData.Instance.GetStaminaPotion() > 0)
        {
			AudioManager.PlaySound ("sfxConfirm");
            _coolDownObj.gameObject.SetActive(true);
            // AddItem with -1 clamps the quantity at zero and saves the inventory.
            InventoryItemsData.Instance.AddItem(1, -1);
            UpdateItem();
            _coolDownObj.StartCoolingDown();
        }
    }
	void Start () {

	}
}
