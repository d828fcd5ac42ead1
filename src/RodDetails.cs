/*
 * Shows a side-by-side comparison between the currently equipped rod and an inventory rod chosen
 * by id. Render fetches the equipped entry and fills the "before" labels from its level data. It
 * then fills the "after" labels for the chosen rod and colours each after-value and its arrow by
 * comparing the two. The comparisons parse the numbers back out of the Text labels, so the before
 * side must be written first.
 */
using UnityEngine;
using UnityEngine.UI;

public class RodDetails : MonoBehaviour {
    public Text dmgBefore;
    public Text dmgAfter;

    public Text hpBefore;
    public Text hpAfter;

    public Text rpBefore;
    public Text rpAfter;

    public Image arrowDmg;
    public Image arrowHp;
    public Image arrowRp;

    public Image rodspriteBefore;
    public Text rodnameBefore;

    public Image rodspriteAfter;
    public Text rodnameAfter;

    public Text minLoc;
    public Text minSite;

    public Text[] abilites;

    private RodModel.RodStructure item;
    private InventoryRodData.InventoryRod equippedRod;

    /// <summary>
    /// Order matters: ChangeAfter reads the dmgBefore, hpBefore and rpBefore text that ChangeBefore
    /// writes, and ChangeBefore needs equippedRod from UpdateBeforeRod.
    /// </summary>
    public void Render(int currendId)
    {
        UpdateBeforeRod();
        ChangeBefore();
        ChangeAfter(currendId);
    }

    void UpdateBeforeRod()
    {
        equippedRod = InventoryRodData.Instance.GetEquippedData();
    }

    void ChangeBefore()
    {
        RodModel.RodStructure defaultRod = RodModel.Instance.GetRodData(equippedRod.rodId);
        RodModel.RodLevel defaultLevel = RodModel.Instance.GetRodLevelData(defaultRod.rodId, equippedRod.level);

        dmgBefore.text = defaultLevel.damage.ToString();
        hpBefore.text = defaultLevel.lineStrength.ToString();
        rpBefore.text = defaultLevel.rodPower.ToString();

        rodnameBefore.text = defaultRod.rodName;
        // For an id such as "I12" the path becomes "Assets/Textures/Rods/Rod12"; every "I" in the
        // id is dropped, not only a leading one.
        rodspriteBefore.sprite = Resources.Load<Sprite>("Assets/Textures/Rods/Rod" + defaultRod.rodId.Replace("I", string.Empty));
    }

    void ShowAbilities(RodModel.RodLevel rod)
    {
        // All three slots are cleared first so abilities from a previously shown rod do not
        // linger; the second loop fills slot i with ability i, so abilites needs at least as many
        // entries as the level has abilities.
        for (int i = 0; i < 3; i++)
            abilites[i].text = string.Empty;

        for (int i = 0; i < rod.ability.Count; i++)
        {
            RodAbilityModel.RodAbility a = RodAbilityModel.Instance.GetRodAbilityData(rod.ability[i]);
            abilites[i].text = a.effectDesc;
        }
    }

    void ChangeAfter(int id)
    {
        InventoryRodData.InventoryRod invRod = InventoryRodData.Instance.GetInventoryRod(id);
        RodModel.RodStructure rod = RodModel.Instance.GetRodData(invRod.rodId);
        RodModel.RodLevel rodLevel = RodModel.Instance.GetRodLevelData(rod.rodId, invRod.level);

        dmgAfter.text = rodLevel.damage.ToString();
        hpAfter.text = rodLevel.lineStrength.ToString();
        rpAfter.text = rodLevel.rodPower.ToString();

        rodspriteAfter.sprite = Resources.Load<Sprite>("Assets/Textures/Rods/Rod" + rod.rodId.Replace("I", string.Empty));

        // Example: before damage 10 and after 12 gives the raise colour with a white arrow; after
        // 8 turns both text and arrow red; after 10 gives the equal colour with a white arrow. The
        // same three-way rule repeats for line strength and rod power.
        if (int.Parse(dmgAfter.text) > int.Parse(dmgBefore.text))
        {
            dmgAfter.color = new Color(0.07f, 0.71f, 0f);
            arrowDmg.color = Color.white;
        }
        else if (int.Parse(dmgAfter.text) < int.Parse(dmgBefore.text))
        {
            dmgAfter.color = Color.red;
            arrowDmg.color = Color.red;
        }
        else
        {
            dmgAfter.color = new Color(0.71f, 0.45f, 0.18f);
            arrowDmg.color = Color.white;
        }

		//hp
        if (int.Parse(hpAfter.text) > int.Parse(hpBefore.text))
        {
            hpAfter.color = new Color(0.07f, 0.71f, 0f);
            arrowHp.color = Color.white;
        }
        else if (int.Parse(hpAfter.text) < int.Parse(hpBefore.text))
        {
            hpAfter.color = Color.red;
            arrowHp.color = Color.red;
        }
        else
        {
            hpAfter.color = new Color(0.71f, 0.45f, 0.18f);
            arrowHp.color = Color.white;
        }

		//rp
        if (int.Parse(rpAfter.text) > int.Parse(rpBefore.text))
        {
            rpAfter.color = new Color(0.07f, 0.71f, 0f);
            arrowRp.color = Color.white;
        }
        else if (int.Parse(rpAfter.text) < int.Parse(rpBefore.text))
        {
            rpAfter.color = Color.red;
            arrowRp.color = Color.red;
        }
        else
        {
            rpAfter.color = new Color(0.71f, 0.45f, 0.18f);
            arrowRp.color = Color.white;
        }

        rodnameAfter.text = rod.rodName;
        ShowAbilities(rodLevel);
        minLoc.text = rod.locReq.ToString();
        minSite.text = rod.siteReq.ToString();
    }
}
