/*
 * Shows a quest reward in one of two panels, gold only or pearls with gold. Each show grants the
 * amounts through PlayerProgressionData and asks the UI to refresh the matching counters.
 * ShowIdleAnimation closes the panels and lets CommonEventManager move on to the next reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRewards : MonoBehaviour 
{
	public GameObject doubleReward;
	public GameObject singleReward;
	
	public Text goldAmount;
	public Text pGoldAmount;
	public Text pPearlAmount;
	
	

	private Animator animate;

	static UIRewards _instance;
	
	public static UIRewards Instance{
		
		get{
			return _instance;
		}
	}
	
	
	public void Awake()
	{
		_instance = this;
		
	}
	
	public void OnEnable()
	{
		UnactivateAll();
		
	}
	
	public void ShowRewardGold(int amount)
	{
		Debug.Log("Showing reward wiht only gold");
		
		// Hiding both panels first ensures only the chosen one is visible.
		UnactivateAll();
		singleReward.SetActive(true);
		goldAmount.text = amount.ToString();
		animate = singleReward.GetComponent<Animator>();
		animate.Play("QuestSucces");
		
		// The gold is granted when the panel is shown, not when it is dismissed, so each call
		// grants again.
		PlayerProgressionData.Instance.AddPlayerGold(amount, "Quest Reward");
		EventManager.UpdateUIMethod(UIManager.UIType.GOLD);
	}
	
	public void ShowRewardPearl(int pAmt, int gAmt)
	{
		Debug.Log("Showing Reward with pearl");
		
		UnactivateAll();
		doubleReward.SetActive(true);
		pPearlAmount.text = pAmt.ToString();
		pGoldAmount.text = gAmt.ToString();
		animate = doubleReward.GetComponent<Animator>();
		animate.Play("QuestSucces");
		
		PlayerProgressionData.Instance.AddPlayerPearl(pAmt, "Quest Reward");
		PlayerProgressionData.Instance.AddPlayerGold(gAmt, "Quest Reward");
		EventManager.UpdateUIMethod(UIManager.UIType.GOLD);
		EventManager.UpdateUIMethod(UIManager.UIType.PEARL);
	}
	
	private void UnactivateAll()
	{
		doubleReward.SetActive(false);
		singleReward.SetActive(false);
	}
	
	public void ShowIdleAnimation()
	{
		// animate is only assigned in ShowRewardGold or ShowRewardPearl, so one of them must run
		// before this.
		animate.Play("QuestRewardIdle");
		UnactivateAll();
        CommonEventManager.Instance.CheckNextReward();
	}
}
