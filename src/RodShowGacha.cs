/*
 * Displays a newly drawn rod. SetRod fills the name, sprites, stats at the class's minimum level,
 * abilities and requirements; PlayAnimation starts the reveal. OnClickExit returns to the
 * dashboard and continues the gold chest tutorial if it is running. thisCanvas is cached in Awake,
 * so PlayAnimation needs the object to have been active at least once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RodShowGacha : MonoBehaviour
{
    public Text rodName;
    public Image rodSprite;
    public Image rodClass;
    public Text rodDamage;
    public Text rodHealth;
    public Text rodPower;
	public Text locReq;
	public Text siteReq;
    public Text[] rodAbilites;
	public Animator animate;
    private RectTransform thisCanvas;

    public GoldGachaTutorial tutorial;

    void Awake ()
    {
        thisCanvas = GetComponent<RectTransform>();
    }

    public void SetRod(RodModel.RodStructure rod)
    {
        rodName.text = rod.rodName;
        // Every "I" is removed from the id to form the sprite name, so ids that differ only by
        // that letter share one image.
        rodSprite.sprite = Resources.Load<Sprite>("Assets/Textures/Rods/Rod" + rod.rodId.Replace("I", string.Empty));
        rodClass.sprite = Resources.Load<Sprite>("Assets/Textures/Rods/rank_gacha_" + rod.rodClass);

        int minLevel = RodModel.Instance.GetRodClassData(rod.rodClass).minLevel;
        RodModel.RodLevel levelNow = RodModel.Instance.GetRodLevelData(rod.rodId, minLevel);

        rodDamage.text = levelNow.damage.ToString();
        rodHealth.text = levelNow.lineStrength.ToString();
        rodPower.text = levelNow.rodPower.ToString();
        RenderAbilities(levelNow);
		locReq.text = RodModel.Instance.GetRodData(rod.rodId).locReq.ToString();
		siteReq.text = RodModel.Instance.GetRodData(rod.rodId).siteReq.ToString();
    }

    private void RenderAbilities(RodModel.RodLevel curlevel)
    {
        for (int i = 0; i < 3; i++)
        {
            rodAbilites[i].text = string.Empty;
        }

        for (int i = 0; i < curlevel.ability.Count; i++)
        {
            RodAbilityModel.RodAbility getData = RodAbilityModel.Instance.GetRodAbilityData(curlevel.ability[i]);

            rodAbilites[i].text = getData.effectDesc;
        }
    }

	public void OnClickExit()
	{
        Debug.Log("ON CLICK EXIT FROM ROD SHOW GACHA, SHOULD SHOWN TUTORIAL");
        EventManager.ShowDashBoardUIMethod();
		this.gameObject.SetActive (false);
        if (tutorial._inTutorial)
        {
            tutorial.OnClick();
        }

        // The flag is cleared whether or not the tutorial step ran.
        tutorial._inTutorial = false;
	}

    public void PlayAnimation()
    {
        Debug.Log("PLAY ANIMATION FROM CANVAS ROD");
        // The scale is set to 0.75 just before the Rod_Show clip starts.
        thisCanvas.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        animate.Play("Rod_Show");
        
    }

    void PlayThis()
    {
        animate.Play("Rod_Show");
    }
}
