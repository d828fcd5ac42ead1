/*
 * Town menu controller. Start shows the current achievement's progress as text and a fill bar. It
 * also fails any quest still in progress and sends a tutorial-completion analytics event when the
 * progression state is 3. The click handlers play a sound and change the game scene or load a
 * level. Most of them act only while the current scene is Menu_FishingSite. The achievement button
 * pays a reward when the cached achievement is complete, then randomizes a new goal and resets
 * both counters.
 */
using UnityEngine;
using UnityEngine.UI;

public class TownControlUI : MonoBehaviour
{
	/// <summary>
	/// Goal and amount are kept as floats so the ratio at the fill bar is fractional, not
	/// integer-divided.
	/// </summary>
	float _achiementGoal;
	float _achiementAmount;

	/// <summary>
	/// Cached index of the current achievement. AchievementButtonClick relies on the value set by
	/// the last UpdateAchievementProgress call.
	/// </summary>
	int _curAchievement;
	public Image _achievementProgressBar;
	public Text _tAchievementProgress;


	public void OnEnable ()
	{

	}

	public void UpdateAchievementProgress()
	{
		_curAchievement = AchievementManager.Instance._curAchievement;
		_achiementGoal = AchievementManager.Instance.GetAchievementGoal(_curAchievement);
		_achiementAmount = AchievementManager.Instance.GetAchievementAmount(_curAchievement);
		_tAchievementProgress.text = _achiementAmount + "/" + _achiementGoal;
		// For example, amount 3 with goal 10 shows "3/10" and a fill of 0.3.
		float achievementProgress = _achiementAmount / _achiementGoal;
		_achievementProgressBar.fillAmount = achievementProgress;
	}

	public void Start ()
	{
		UpdateAchievementProgress();


		// A nonzero CurrentQuest on entering town is treated as a failed quest.
		if (QuestGenerator.Instance.CurrentQuest != 0)
		{
			QuestGenerator.Instance.OnFailedQuest();
		}
		Debug.Log("Quest is automatically failed");

		// Send analytics start and end tutorial
		if(PlayerProgressionData.Instance.EventProgressionState == 3)
		{
			Debug.Log("Send analytics finish fishing with dad");
			AnalyticsEventManager.Instance.SendAnalytics("Complete_tutorial", 
			 new System.Collections.Generic.Dictionary<string, object>{
				{"Tutorial_Step", "Finish fishing with dad (2nd run)"}
				});
		}
	}

	public void AquariumOnClick ()
	{
		// Every navigation handler from here down to FishingSiteOnClick ignores clicks unless the
		// scene is Menu_FishingSite. PlayOnClick, EventOnClick and FishclopediaOnClick have no
		// such guard.
		if (GameController._currentGameScene != GameController.GameScene.Menu_FishingSite)
			return;

		AudioManager.PlaySound("sfxOpenMenu");
		EventManager.StartLoadLevelMethod("Aquarium");
	}

	public void ShopOnClick ()
	{
		if (GameController._currentGameScene != GameController.GameScene.Menu_FishingSite)
			return;

		AudioManager.PlaySound("sfxOpenMenu");

		EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_Shop);
	}

	public void GachaOnClick ()
	{
		if (GameController._currentGameScene != GameController.GameScene.Menu_FishingSite)
			return;

		AudioManager.PlaySound("sfxOpenMenu");

		EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Gacha);
	}

	public void WorkshopOnClick ()
	{
		if (GameController._currentGameScene != GameController.GameScene.Menu_FishingSite)
			return;

		AudioManager.PlaySound("sfxOpenMenu");

		EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_WorkShop);
	}

	public void TownHallOnClick ()
	{
		if (GameController._currentGameScene != GameController.GameScene.Menu_FishingSite)
			return;

		AudioManager.PlaySound("sfxOpenMenu");
		EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_Hall);
	}

	public void FishingSiteOnClick ()
	{
		if (GameController._currentGameScene != GameController.GameScene.Menu_FishingSite)
			return;

		AudioManager.PlaySound("sfxOpenMenu");
		EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_FishingSite);
	}

	public void PlayOnClick()
	{
		EventManager.StartLoadLevelMethod("Ocean");
	}

	public void EventOnClick()
	{
		EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_LiveOps);
	}

	public void FishclopediaOnClick()
	{
		// The flag is true only for the duration of the ChangeGameSceneMethod call, so anything
		// reading it during that call sees true. It is false again right after.
		PlayerStatusData.Instance.toEncyclo = true;
		EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Equipment);
		PlayerStatusData.Instance.toEncyclo = false;
	}

	public void AchievementButtonClick()
	{
		// Achievement 0 grants a golden gacha and any other index grants 1000 gold. After either
		// reward a new goal is drawn, achievements 0 and 1 are both reset, and the display is
		// refreshed.
		if (AchievementManager.Instance.CheckAchievement(_curAchievement))
		{
			AchievementDialog.Instance.ShowDialogFish(true);
			Debug.Log("Achiement Finished");
			if (_curAchievement == 0)
			{
				UiGetRod.Instance.AddGoldenGacha();
			}
			else
			{
				UiGetRod.Instance.AddGoldReward(1000);
			}
			AchievementManager.Instance.RandomizeAchievementGoal();
			AchievementManager.Instance.ResetAchivement(0);
			AchievementManager.Instance.ResetAchivement(1);
			
			UpdateAchievementProgress();
		}
		else
		{
			AchievementDialog.Instance.ShowDialogFish(false);
		}
	}

	void Update()
	{
		// No key handling while input is disabled.
		if (!GameController._isInputEnable)
			return;

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("Pressed back button from town menu scene " + GameController._currentGameScene);
			// Escape opens the exit-game popup only from Menu_FishingSite.
			if (GameController._currentGameScene != GameController.GameScene.Menu_FishingSite)
				return;
			EventManager.PopUpEventActionMethod(EventManager.EVENT_POPUP.EXIT_GAME);
		}
		if (Input.GetKeyDown(KeyCode.X))
		{
			// The X key adds 10 to both the NormalCoin and SpecialCoin achievements.
			AchievementManager.Instance.UpdateAchievement(AchievementManager.AchievementType.NormalCoin, 10);
			AchievementManager.Instance.UpdateAchievement(AchievementManager.AchievementType.SpecialCoin, 10);
		}
	}
}
