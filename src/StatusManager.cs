/*
 * Fills the status panel with the player level, the encyclopedia completion percentage, and the
 * equipped rod's item view and ability texts. Enabling calls RefreshData, which reads the equipped
 * inventory entry and its level data and then calls Render. RefreshStats runs that and then calls
 * Render once more.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusManager : MonoBehaviour {
    public Text textLevel;
    public Text encyPercent;
    public Text[] rodAbilities;

    public RodItem equippedRod;
    public RodModel.RodLevel rod;

    public Image levelBar;

    public InventoryRodData.InventoryRod equipped;

    void OnEnable() {
        RefreshData();
    }

    public void RefreshStats() {
        RefreshData();
        Render();
    }

    void RefreshData() {
        int playerLevel = PlayerProgressionData.Instance.PlayerLevel;
        textLevel.text = "LEVEL " + playerLevel.ToString();

        equipped = InventoryRodData.Instance.GetEquippedData();
        rod = RodModel.Instance.GetRodLevelData(equipped.rodId, equipped.level);

        equippedRod.name = "Rod" + equipped.inventId;
        // Gives the status item a click handler that does nothing with the clicked rod.
        equippedRod.OnClick += delegate (RodItem at_rod) { DoingNothing(at_rod); };

        Debug.Log("Equiped Rod = " + equipped.inventId);

        Render();
    }

    void Render() {
        // Example: 12 recorded fishes out of 48 gives 25, shown as "25%"; the int cast truncates,
        // so 33.9 shows as "33%".
        float percentEncy = ((float)EncyclopediaSave.Instance.fishes.Count / (float)FishModel.Instance._fishSubItemList.Count) * 100;
        Debug.Log("Percent ency = " + EncyclopediaSave.Instance.fishes.Count + "/" + FishModel.Instance._fishSubItemList.Count + " = " + percentEncy);
        encyPercent.text = ((int)percentEncy).ToString() + "%";
        equippedRod.ShowItemData();
        RenderAbilities();
    }

    void RenderAbilities() {
        // Slots are cleared first so a rod with fewer abilities leaves the rest empty.
        for (int i = 0; i < 3; i++)
            rodAbilities[i].text = string.Empty;

        for (int i = 0; i < rod.ability.Count; i++) {
            RodAbilityModel.RodAbility rodAbility = RodAbilityModel.Instance.GetRodAbilityData(rod.ability[i]);
            rodAbilities[i].text = rodAbility.effectDesc;
        }
    }

    public void OnEncyclopediaPressed() {
        AudioManager.PlaySound("sfxConfirm");
        EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Encyclopedia);
    }

    void DoingNothing(RodItem rod) {

    }
}
