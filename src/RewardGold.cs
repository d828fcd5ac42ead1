/*
 * Plays the idle reward animation on the attached Animator each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardGold : MonoBehaviour {

	public Image sprite;
	public Text itemName;
	public Text itemAmount;
	
	Animator animate;

	void OnEnable () {
		animate = GetComponent<Animator>();
		animate.Play("QuestRewardIdle");

	}
	
	public void ShowGoldReward(int amount)
	{
	}


	
	
}
