/*
 * Shows the rod produced by a fusion. ShowRodItem looks the rod up by id, activates the popup, and
 * fills in the name, the class badge, the picture and the stats. The stats are those of the
 * class's minimum level, and up to three ability descriptions go into fixed text slots. CloseThis
 * puts the animator back to idle before hiding.
 */
using UnityEngine;
using UnityEngine.UI;

public class RodFusionPopUp : MonoBehaviour
{
    public Text rodName;
    public Image rodClass;
    public Image rodSprite;
    public Text rodDamage;
    public Text rodHealth;
    public Text rodPower;
    public Text lvlReq;

    public Text[] rodAbilites;

    public RodModel.RodStructure rod;

    public Animator animator;

    public void ShowRodItem(string id)
    {
        rod = RodModel.Instance.GetRodData(id);
        gameObject.SetActive(true);
        RenderName();
        RenderClass();
        RenderSprite();
        RenderClassData();
    }

    public void CloseThis()
    {
        animator.Play("UI_Fuse_Animation_Idle");
        Debug.Log("Closing rod show");
        gameObject.SetActive(false);
    }

    private void RenderName()
    {
        rodName.text = rod.rodName;
    }

    private void RenderClass()
    {
        // The path ends in the class character, so class 'A' loads rank_gacha_A. If nothing exists
        // at that path, Resources.Load returns null and the image is left with no sprite.
        rodClass.sprite = Resources.Load<Sprite>("Assets/Textures/Rods/rank_gacha_" + rod.rodClass);
    }

    private void RenderSprite()
    {
        // Every "I" is removed from the id before the path is built; for example, id "I12" gives
        // "Rod12".
        rodSprite.sprite = Resources.Load<Sprite>("Assets/Textures/Rods/Rod" + rod.rodId.Replace("I", string.Empty));
    }

    private void RenderClassData()
    {
        // The level requirement and the stats both come from the class data, using its minLevel
        // rather than any inventory level.
        RodModel.RodClass classData = RodModel.Instance.GetRodClassData(rod.rodClass);
        lvlReq.text = classData.minReq.ToString();
        RenderLevelData(classData.minLevel);
    }

    private void RenderLevelData(int level)
    {
        RodModel.RodLevel levelData = RodModel.Instance.GetRodLevelData(rod.rodId, level);
        rodDamage.text = levelData.damage.ToString();
        rodHealth.text = levelData.lineStrength.ToString();
        rodPower.text = levelData.rodPower.ToString();
        RenderAbilities(levelData);
    }

    private void RenderAbilities(RodModel.RodLevel data)
    {
        // All three slots are cleared first so that a rod with fewer abilities leaves no old text
        // behind. This needs at least three entries in rodAbilites, and the ability count must not
        // exceed its length.
        for (int i = 0; i < 3; i++)
        {
            rodAbilites[i].text = string.Empty;
        }

        for (int i = 0; i < data.ability.Count; i++)
        {
            RodAbilityModel.RodAbility level = RodAbilityModel.Instance.GetRodAbilityData(data.ability[i]);
            rodAbilites[i].text = level.effectDesc;
        }
    }
}
