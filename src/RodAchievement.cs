/*
 * Singleton popup that shows a rod won as an achievement. ShowRodAchievement opens the window,
 * renames the rod image to carry the rod id and plays the success animation. ShowIdleAnimation
 * returns the animation to idle and hides both the image and the window again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RodAchievement : MonoBehaviour {

	public GameObject window;
	public RodItem rodImage;

	Animator animate;

	private static RodAchievement _instance;
	
	
	public static RodAchievement Instance
	{
		get { return _instance; }
	}
	
	public void Awake()
	{
		_instance = this;
		animate = GetComponentInChildren<Animator>(true);
	}
	
	void OnEnable () {
    }
	
	public void ShowRodAchievement(string rodId)
	{
        window.SetActive(true);
        
        // The rod id is passed on only through the object's name.
        rodImage.gameObject.name = "Rod" + rodId;
        rodImage.gameObject.SetActive(true);
		// animate is looked up on this object or its children in Awake.
		animate.Play ("QuestSucces");
	}

	public void ShowIdleAnimation(){
		animate.Play("QuestRewardIdle");
        rodImage.gameObject.SetActive(false);
        window.SetActive(false);
    }

	public void CheckIfAchievementIsReached(){
		//cek in main quest

		List<int> quest = MainQuestModel.Instance.getEventProgressionQuestIds (PlayerProgressionData.Instance.EventProgressionState);

		for (int i = 0; i < quest.Count; i++) {
			Debug.Log("OPEN QUEST : " + quest[i]);
			
		}

	}
}
