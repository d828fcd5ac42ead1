/*
 * Displays full details for one inventory rod in a pop-up. SetRodData stores the inventory entry,
 * and activating the object runs OnEnable. That renders the rod's name, sprite, class badge and
 * requirements, then its level stats and up to three ability descriptions.
 */
using UnityEngine;
using UnityEngine.UI;

public class RodInventoryPopUp : MonoBehaviour {
    public Text rodName;
    public Image rodSprite;
    public Image rodClass;
    public Text rodDamage;
    public Text rodHealth;
    public Text rodPower;
    public Text locReq;
    public Text siteReq;
    public Text[] abilities;

    InventoryRodData.InventoryRod item;

    void OnEnable() {
        Render();
    }

    void Render() {
        RenderRodDetails();
        RenderLevelDetails();
    }

    void RenderRodDetails() {
        RodModel.RodStructure rod = RodModel.Instance.GetRodData(item.rodId);
        rodName.text = rod.rodName;
        rodSprite.sprite = Resources.Load<Sprite>("Assets/Textures/Rods/Rod" + rod.rodId.Replace("I", string.Empty));
        // The badge sprite name is "rank_gacha_" followed by the rodClass character.
        rodClass.sprite = Resources.Load<Sprite>("Assets/Textures/Rods/rank_gacha_" + rod.rodClass);
        locReq.text = RodModel.Instance.GetRodData(rod.rodId).locReq.ToString();
        siteReq.text = RodModel.Instance.GetRodData(rod.rodId).siteReq.ToString();
    }

    void RenderLevelDetails() {
        RodModel.RodLevel rodLevel = RodModel.Instance.GetRodLevelData(item.rodId, item.level);
        rodDamage.text = rodLevel.damage.ToString();
        rodHealth.text = rodLevel.lineStrength.ToString();
        rodPower.text = rodLevel.rodPower.ToString();

        RenderAbilities(rodLevel);
    }

    void RenderAbilities(RodModel.RodLevel level) {
        // All three slots are emptied before filling, so a level with fewer abilities leaves the
        // rest blank.
        for (int i = 0; i < 3; i++)
            abilities[i].text = string.Empty;

        for (int i = 0; i < level.ability.Count; i++) {
            RodAbilityModel.RodAbility rodAbility = RodAbilityModel.Instance.GetRodAbilityData(level.ability[i]);
            abilities[i].text = rodAbility.effectDesc;
        }
    }

    /// <summary>
    /// Must be called before the pop-up is activated, since drawing happens only in OnEnable.
    /// </summary>
    public void SetRodData(int id) {
        item = InventoryRodData.Instance.GetInventoryRod(id);
    }
}
