/*
 * Shows a single-item reward popup for a rod, a golden chest, gold or pearls. Each Add method
 * grants the item to the matching inventory or player data as the popup opens, and
 * ShowIdleAnimation hides it 2 s later. The animator is fetched in OnEnable, which also sets it to
 * idle and hides the window, so an Add call relies on OnEnable having run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiGetRod : MonoBehaviour 
{
	public Image sprite;
	public Text itemName;
	
	public GameObject window;
	
	private Animator animate;
	
	private static UiGetRod _instance;
	
	public static UiGetRod Instance{
		
		get{
			return _instance;
		}
	}
	
	public void Awake()
	{
		_instance = this;	
	}
	
	void OnEnable()
	{
		animate = window.GetComponent<Animator>();
		animate.Play("QuestRewardIdle");
		
		window.SetActive(false);
	}
	
	public void AddTutorialRod(string id)
	{
		window.SetActive(true);
		
		// The rod is granted before its name is looked up, and its icon is "Rod" followed by the
		// id.
		InventoryRodData.Instance.AddData(id);
		sprite.sprite = Resources.Load <Sprite>("Assets/Textures/Rods/Rod" + id);
		itemName.text = RodModel.Instance.GetRodData(id).rodName;
		animate.Play("QuestRewards");
		
		// The popup closes itself 2 s later on scaled time and restores the idle animation at that
		// point.
		Invoke("ShowIdleAnimation", 2f);
	}
	
	public void AddFuseRod(string id)
	{
		window.SetActive(true);
		
		// Same steps as AddTutorialRod.
		InventoryRodData.Instance.AddData(id);
		sprite.sprite = Resources.Load <Sprite>("Assets/Textures/Rods/Rod" + id);
		itemName.text = RodModel.Instance.GetRodData(id).rodName;
		animate.Play("QuestRewards");
		Invoke("ShowIdleAnimation", 2f);
		
	}
	
	public void ShowIdleAnimation()
	{
		
		animate.Play("QuestRewardIdle");
		
		window.SetActive(false);
	}
	
	public void AddGoldenGacha()
	{
		window.SetActive(true);
		// Grants one chest through GachaInventory.AddCommonGacha with a fixed label and icon,
		// while the other rewards take their label from data or from the amount.
		GachaInventory.Instance.AddCommonGacha(1);
		sprite.sprite = Resources.Load <Sprite>("Assets/Textures/Items/tresure_gold");
		itemName.text = "Golden Chest";
		animate.Play("QuestRewards");
		
		Invoke("ShowIdleAnimation", 2f);
		
	}

    public void AddGoldReward(int amount)
    {
        window.SetActive(true);
        PlayerProgressionData.Instance.AddPlayerGold(amount,"Gold Reward");
        sprite.sprite = Resources.Load<Sprite>("Assets/Textures/IAP/IAP22");
        // The label is the amount followed by the unit, so 500 shows "500 GOLD".
        itemName.text = amount + " GOLD";
        animate.Play("QuestRewards");

        Invoke("ShowIdleAnimation", 2f);

    }

    public void AddPearlReward(int amount)
    {
        window.SetActive(true);
        PlayerProgressionData.Instance.AddPlayerPearl(amount, "Pearl Reward");
        sprite.sprite = Resources.Load<Sprite>("Assets/Textures/IAP/IAP11");
        itemName.text = amount + " PEARL";
        animate.Play("QuestRewards");

        Invoke("ShowIdleAnimation", 2f);

    }
}
