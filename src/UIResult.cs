/*
 * Runs the end-of-session result screen. The final-result event greys out the buttons, zeroes the
 * counters, resolves the quest outcome and applies its rewards. It then builds one pooled row per
 * caught fish, plus a row for quest bonus experience. CShowFishResult reveals the rows in
 * half-second steps while CAddToTotalGold counts gold, weight and experience upward in parallel.
 * When the count ends, CAddToTotalGold pays out, saves, clears the caught-fish data and re-enables
 * the play and back buttons. Play reloads the ocean after a one-second delay, and back loads the
 * town.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIResult : MonoBehaviour
{
	private GameObject _container;
	private GameObject _fishResultItemsContainer;
	/// <summary>
	/// Rows built by ShowFishCollected: fish in list order, then the optional bonus row. Both
	/// coroutines read this array.
	/// </summary>
	private FishResultItem[] _FishResultItemArray;
	private List<PlayerFish> _playerFish;
	/// <summary>
	/// Set by CShowFishResult while the middle rows appear. Update scrolls the row container up
	/// while this is true.
	/// </summary>
	private bool _scrollUp;
	private FishResultItem _fishResultItemPrefab;
	private FishResultBonusItem _fishResultBonusItemPrefab;
	public tk2dTextMesh _textTotalRank;
	public tk2dTextMesh _textTotalWeight;
	public tk2dTextMesh _textTotalGold;
	public tk2dTextMesh _textTotalExp;
	public tk2dSlicedSprite _experienceBar;
	public GameObject _shiningStar;
	public GameObject _noFishCaught;
	public Button _backToTownButton;
	public BoxCollider _playAgainCollider;
	public tk2dTextMesh _textLevel;
	public tk2dTextMesh _textExpReq;
	public Transform _experienceGauge;
	private int _totalGold;
	private float _totalWeight;
	private float _curExp;
	private float _baseExp;
	private float _reqExp;
	private float _totalExp;
	/// <summary>
	/// Collects the quest bonus in SetResult and each fish's experience in ShowFishCollected.
	/// SetTotalExp overwrites it during the count-up.
	/// </summary>
	private float _totalExpGain;
	private int _rankAvg;
	private int _questGold;
	/// <summary>
	/// Set from the quest's reward only in the success branch. When above zero, it adds an extra
	/// bonus row to the list.
	/// </summary>
	private int _bonusExp;
	private bool _questSuccess;
	/// <summary>
	/// Holds the resolved code from SetResult: 0 for free mode, 1 for quest success, 2 for quest
	/// failure.
	/// </summary>
	public int _resultState;
	public Animator _resultAnim;
	public tk2dSlicedSprite _playButton;
	public tk2dSprite _playButtonText;
	public tk2dSprite _playButtonSprite;
	
	void Awake()
	{
		_container = transform.Find("Camera").gameObject;
		_fishResultItemsContainer = transform.Find("Camera/Anchor (UpperCenter)/Frame/FrameFish/FishResultItemsContainer").gameObject;
		// Both row prefabs are loaded and pooled once here, so ShowFishCollected can Spawn rows.
		// The container stays hidden until a final-result event arrives.
		_fishResultItemPrefab = Resources.Load<GameObject>("Assets/Prefabs/UIResult/FishResultPrefab").GetComponent<FishResultItem>();
		_fishResultBonusItemPrefab = Resources.Load<GameObject>("Assets/Prefabs/UIResult/FishResultBonusPrefab").GetComponent<FishResultBonusItem>();
		_fishResultItemPrefab.CreatePool();
		_fishResultBonusItemPrefab.CreatePool();
		_container.SetActive(false);
	}
	
	void OnEnable()
	{
		_noFishCaught.SetActive(false);
		// Handlers are added here and removed in OnDisable, so the screen reacts to these events
		// only while enabled.
		EventManager.onShowFinalFishingResultEvent += HandleonShowFinalFishingResultEvent;
		EventManager.onShowFinalFishingResultDetailEvent += HandleonShowFinalFishingResultDetailEvent;
	}
	
	void OnDisable()
	{
		EventManager.onShowFinalFishingResultEvent -= HandleonShowFinalFishingResultEvent;
		EventManager.onShowFinalFishingResultDetailEvent -= HandleonShowFinalFishingResultDetailEvent;
	}
	
	void HandleonShowFinalFishingResultEvent(int result)
	{
		// The screen is reset and shown first. SetResult then applies rewards and starts the row
		// display.
		SetUiResultScreen();
		SetResult(result);
	}
	
	void SetUiResultScreen()
	{
		GameController.SetGameScene = GameController.GameScene.OceanResult;
		EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.FINAL_RESULT_SCREEN_APPEAR);
		_container.SetActive(true);
		_backToTownButton.interactable = false;
		_playAgainCollider.enabled = false;
		// The play controls and experience bar are dimmed to half brightness. Together with the
		// disabled button and collider above, this stays until CAddToTotalGold turns the play
		// controls white again.
		_playButton.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		_playButtonText.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		_playButtonSprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		_experienceBar.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		_textTotalRank.GetComponent<Renderer>().enabled = false;
		_totalGold = 0;
		_textTotalRank.text = "0";
		_textTotalWeight.text = "0";
		_textTotalGold.text = "0";
		_textTotalExp.text = "0";
		// Commit applies each text change to its tk2d mesh.
		_textTotalRank.Commit();
		_textTotalWeight.Commit();
		_textTotalGold.Commit();
		_textTotalExp.Commit();
	}
	
	void SetResult(int result)
	{
		// With no active quest (CurrentQuest 0 or less), the code is forced to 0, free mode. With
		// a quest, an incoming 0 becomes 2, the failed state. For example, quest 4 with result 0
		// takes the failure branch, and quest 0 with result 1 takes free mode.
		if (QuestGenerator.Instance.CurrentQuest <= 0)
		{
			result = 0;
		}
		else if (result == 0)
		{
			result = 2;
		}
		_resultState = result;
		// A code other than 0, 1 or 2 matches no case, but the fish rows are still shown
		// afterwards.
		switch (result)
		{
		case 0:
			AudioManager.PlaySound("sfxFishCatch");
			_resultAnim.Play("UI_RESULT_SUCCESS_FREE_MODE");
			break;
		case 1:
			AudioManager.PlaySound("sfxFishCatch");
			AudioManager.PlayMusic("msxFinalResult");
			_resultAnim.Play("UI_RESULT_SUCCESS");
			_questSuccess = true;
			_bonusExp = 0;
			// Experience restarts here so the quest bonus is counted first. ShowFishCollected then
			// adds each fish's experience on top.
			_totalExpGain = 0f;
			if (QuestGenerator.Instance.CurrentQuest > 0)
			{
				MainQuestModel.MainQuestClass quest = MainQuestModel.Instance.GetQuest(QuestGenerator.Instance.CurrentQuest);
				_bonusExp = quest._rewardExp;
				_totalExpGain += _bonusExp;
				// Quest gold is zero, so the gold counted later comes only from fish prices.
				_questGold = 0;
				PlayerProgressionData.Instance.AddPlayerPearl(quest._rewardPearl, "Finish session");
				EventManager.UpdateUIMethod(UIManager.UIType.PEARL);
				PlayerProgressionData.Instance.UpdateLocation(quest._fishLocation);
				PlayerProgressionData.Instance.UpdateSite(quest._fishingSIte);
				PlayerProgressionData.Instance.AddNpcUnlocked(quest._avatarId);
				if (quest._questId == 15)
				{
					PlayerProgressionData.Instance.RemoveNpcUnlocked(7);
				}
				// SetQuestSuccess takes the same number as the result state: 1 here, 2 in the
				// failure branch.
				PlayerProgressionData.Instance.SetQuestSuccess(1);
				AnalyticsEventManager.Instance.SendAnalytics("Finish_quest", new Dictionary<string, object>
				{
					{ "Quest name", QuestGenerator.Instance.CurrentQuest.ToString() },
					{ "Quest success", true }
				});
			}
			QuestGenerator.Instance.UpdateQuestCompleteList();
			break;
		case 2:
			AudioManager.PlayMusic("msxResultScreenFailure");
			_resultAnim.Play("UI_RESULT_FAILED");
			_questSuccess = false;
			PlayerProgressionData.Instance.SetQuestSuccess(2);
			// The current quest is also passed to SetCurrentQuestComplete when the quest fails.
			PlayerProgressionData.Instance.SetCurrentQuestComplete(QuestGenerator.Instance.CurrentQuest);
			AnalyticsEventManager.Instance.SendAnalytics("Finish_quest", new Dictionary<string, object>
			{
				{ "Quest name", QuestGenerator.Instance.CurrentQuest.ToString() },
				{ "Quest success", false }
			});
			break;
		}
		ShowFishCollected();
	}
	
	void HandleonShowFinalFishingResultDetailEvent()
	{
		ShowFishCollected();
	}
	
	void ShowFishCollected()
	{
		// Returns the container to its start position, undoing any upward scroll from Update,
		// before rows spawn relative to it.
		_fishResultItemsContainer.transform.localPosition = new Vector3(0f, 3f, -0.1f);
		_playerFish = PlayerStatusData.Instance._playerFish;
		int num = 0;
		if (_bonusExp > 0)
		{
			num++;
		}
		// One slot per fish, plus one when there is bonus experience. For example, 3 fish with a
		// bonus of 50 give 4 slots, with the bonus at index 3.
		_FishResultItemArray = new FishResultItem[_playerFish.Count + num];
		if (_playerFish.Count <= 0)
		{
			_noFishCaught.SetActive(true);
		}
		int i;
		for (i = 0; i < _playerFish.Count; i++)
		{
			int fishId = _playerFish[i].fishId;
			int fishSubId = _playerFish[i].fishSubId;
			// Each row spawns one world unit below the one before, starting at the container's
			// position.
			FishResultItem fishResultItem = _fishResultItemPrefab.Spawn(new Vector3(_fishResultItemsContainer.transform.position.x, _fishResultItemsContainer.transform.position.y - i, -21f));
			string fishName = _playerFish[i].fishName;
			float fishWeight = _playerFish[i].fishWeight;
			int fishRank = _playerFish[i].fishRank;
			int curPrice = Mathf.RoundToInt(_playerFish[i].fishGold);
			int curExpGain = Mathf.RoundToInt(_playerFish[i].fishExp);
			_totalExpGain += _playerFish[i].fishExp;
			// The last argument alternates per row: true on even indexes, false on odd ones.
			if (i % 2 == 0)
			{
				fishResultItem.SetParameter(fishId, fishSubId, fishName, fishWeight, fishRank, curPrice, curExpGain, true);
			}
			else
			{
				fishResultItem.SetParameter(fishId, fishSubId, fishName, fishWeight, fishRank, curPrice, curExpGain, false);
			}
			// Rows start inactive and are parented to the container, so they move with its scroll.
			// CShowFishResult activates them one at a time.
			fishResultItem.gameObject.SetActive(false);
			fishResultItem.transform.parent = _fishResultItemsContainer.transform;
			Vector3 localPosition = fishResultItem.transform.localPosition;
			localPosition.z = -1f;
			fishResultItem.transform.localPosition = localPosition;
			_FishResultItemArray[i] = fishResultItem;
		}
		if (_bonusExp > 0)
		{
			// After the loop, i equals the fish count. The bonus row therefore sits just below the
			// last fish row and fills the final slot.
			FishResultBonusItem fishResultBonusItem = _fishResultBonusItemPrefab.Spawn(new Vector3(_fishResultItemsContainer.transform.position.x, _fishResultItemsContainer.transform.position.y - i, -21f));
			fishResultBonusItem.SetParameterItem(_bonusExp);
			fishResultBonusItem.gameObject.SetActive(false);
			fishResultBonusItem.transform.parent = _fishResultItemsContainer.transform;
			Vector3 localPosition2 = fishResultBonusItem.transform.localPosition;
			localPosition2.z = -1f;
			fishResultBonusItem.transform.localPosition = localPosition2;
			_FishResultItemArray[i] = fishResultBonusItem;
		}
		StartCoroutine(CShowFishResult());
	}
	
	private void DestroyFishResultItems()
	{
		if (_FishResultItemArray.Length > 0)
		{
			FishResultItem[] fishResultItemArray = _FishResultItemArray;
			foreach (FishResultItem fishResultItem in fishResultItemArray)
			{
				Destroy(fishResultItem.gameObject);
			}
		}
	}
	
	IEnumerator CShowFishResult()
	{
		yield return new WaitForSeconds(0.5f);
		int fishCount = _FishResultItemArray.GetLength(0);
		int fishCaught = PlayerStatusData.Instance._playerFish.Count;
		// Started before the reveal loop, so the totals count up while rows appear.
		StartCoroutine(CAddToTotalGold(fishCount));
		int i = 0;
		while (i < fishCount)
		{
			int fprice = _FishResultItemArray[i]._price;
			// Scrolling runs only while rows 3 through fishCount-2 appear. For example, 6 rows
			// turn it on at i = 3 and 4 and off at 5. With 4 or fewer rows it never starts.
			if (i > 2 && i < fishCount - 1)
			{
				_scrollUp = true;
			}
			else
			{
				_scrollUp = false;
			}
			AudioManager.PlaySound("sfxFishItem");
			_FishResultItemArray[i].gameObject.SetActive(true);
			_FishResultItemArray[i].ShowFishResultItem();
			yield return new WaitForSeconds(0.5f);
			i++;
		}
		int totalRodExp = 0;
		// Adds up the experience of every rod in the usage list for the run analytics.
		List<RodUsageManager.RodUsage> rodsUsed = RodUsageManager.Instance._rodItems;
		for (int j = 0; j < rodsUsed.Count; j++)
		{
			totalRodExp += rodsUsed[j]._expGain;
		}
		AnalyticsEventManager.Instance.SendAnalytics("Finish_run", new Dictionary<string, object>
		{
			{ "Level run ", PlayerProgressionData.Instance._currentSite.ToString() },
			{ "Fish lost ", PlayerStatusData.Instance.FishLost },
			{ "Fish caught ", fishCaught },
			{ "Quest success ", _questSuccess },
			{ "Bait remaining ", InGame_UI.Instance._bait },
			{ "Gold gained ", _totalGold },
			{ "Exp rod gained ", totalRodExp },
			{
				"Burning spear used ",
				PlayerStatusData.Instance.BurningSpear - InventoryItemsData.Instance.GetInventoryItem(1).qty
			},
			{
				"Gloves used ",
				PlayerStatusData.Instance.Gloves - InventoryItemsData.Instance.GetInventoryItem(2).qty
			}
		});
	}
	
	IEnumerator CAddToTotalGold(int fishCount)
	{
		float count5 = 0f;
		float expGold = 0f;
		float expWeight = 0f;
		float expExp = 0f;
		int goldGained = 0;
		float weighGained = 0f;
		int rankGained = 0;
		// Captured before the count-up, because SetTotalExp overwrites _totalExpGain on each step.
		float expGained = _totalExpGain;
		
		for (int i = 0; i < fishCount; i++)
		{
			// The sums cover every slot, including the bonus row.
			goldGained += _FishResultItemArray[i]._price;
			weighGained += _FishResultItemArray[i]._weight;
			rankGained += _FishResultItemArray[i]._rank;
		}
		goldGained += _questGold;
		if (rankGained > 0)
		{
			// Integer division: ranks 3, 4 and 4 sum to 11, which averages to 3 over 3 rows.
			rankGained = Mathf.RoundToInt(rankGained / fishCount);
		}
		
		while (expGold < goldGained)
		{
			// count5 grows by deltaTime / (fishCount × 0.5), so the counters reach their totals
			// after about half a second per row. For example, 4 rows take about 2 seconds. With
			// zero gold the loop is skipped.
			count5 += 1f / ((float)fishCount * 0.5f) * Time.deltaTime;
			expGold = Mathf.Lerp(0f, goldGained, count5);
			expWeight = Mathf.Lerp(0f, weighGained, count5);
			expExp = Mathf.Lerp(0f, expGained, count5);
			AudioManager.PlaySound("sfxGoldCling");
			SetTotalGold(expGold);
			SetTotalWeight(expWeight);
			SetTotalExp(expExp);
			yield return new WaitForSeconds(0.01f);
		}
		
		// Sets the exact totals. When gold was zero and the loop never ran, this pass alone shows
		// weight and experience.
		expGold = Mathf.Lerp(0f, goldGained, 1f);
		expWeight = Mathf.Lerp(0f, weighGained, 1f);
		expExp = Mathf.Lerp(0f, expGained, 1f);
		SetTotalGold(expGold);
		SetTotalWeight(expWeight);
		SetTotalExp(expExp);
		yield return new WaitForSeconds(0.01f);
		
		count5 = 0f;
		Vector3 orighScale = (_textTotalGold.transform.localScale = new Vector3(1f, 1f, 1f));
		Vector3 targetScale = new Vector3(3f, 3f, 1f);
		Vector3 bounceScale = new Vector3(1.5f, 1.5f, 1f);
		// Pays out _totalGold, the rounded value last shown by SetTotalGold.
		PlayerProgressionData.Instance.AddPlayerGold(_totalGold, "Fishing Reward");
		yield return new WaitForSeconds(0.01f);
		count5 = 0f;
		if (_totalGold > 10)
		{
			AudioManager.PlaySound("sfxTotalGold");
		}
		PlayerProgressionData.Instance.SaveData();
		_scrollUp = false;
		// Fish data is cleared only after the totals and the save. ShowFishCollected reads this
		// list, and CShowFishResult counts it for Finish_run before it is cleared.
		PlayerStatusData.Instance.ResetPlayerFishData();
		yield return new WaitForSeconds(0.01f);
		
		// The play and back controls become usable only after the payout, the save and the
		// fish-data reset.
		EventManager.ShowRodLevelUpResultMethod();
		_backToTownButton.interactable = true;
		_playAgainCollider.enabled = true;
		_playButton.color = new Color(1f, 1f, 1f, 1f);
		_playButtonText.color = new Color(1f, 1f, 1f, 1f);
		_playButtonSprite.color = new Color(1f, 1f, 1f, 1f);
	}
	
	string GetRank(int rank)
	{
		// Maps rank 0 to 5 onto the letters E through S. Any other value gives E.
		string result = "E";
		switch (rank)
		{
		case 0:
			result = "E";
			break;
		case 1:
			result = "D";
			break;
		case 2:
			result = "C";
			break;
		case 3:
			result = "B";
			break;
		case 4:
			result = "A";
			break;
		case 5:
			result = "S";
			break;
		}
		return result;
	}
	
	void SetTotalGold(float gold)
	{
		_totalGold = Mathf.RoundToInt(gold);
		_textTotalGold.text = string.Empty + _totalGold;
		_textTotalGold.Commit();
	}
	
	void SetTotalWeight(float weight)
	{
		// Rounds up to one decimal. For example, 2.31 becomes 24 tenths and shows as 2.4.
		_totalWeight = Mathf.CeilToInt(weight * 10f) / 10f;
		_textTotalWeight.text = string.Empty + _totalWeight;
		_textTotalWeight.Commit();
	}
	
	void SetTotalExp(float exp)
	{
		// Rounds to the nearest tenth. For example, 3.14 shows as 3.1.
		_totalExpGain = Mathf.RoundToInt(exp * 10f) / 10f;
		_textTotalExp.text = string.Empty + _totalExpGain;
		_textTotalExp.Commit();
	}
	
	void AddToTotalGold(int ngold)
	{
		// Adds to the running gold instead of replacing it the way SetTotalGold does.
		_totalGold += ngold;
		_textTotalGold.text = string.Empty + _totalGold;
		_textTotalGold.Commit();
	}
	
	void ClickPlayButtonx()
	{
		// Loads the ocean at once, without the quest updates and fuel cost that PerformPlay
		// applies.
		AudioManager.PlaySound("sfxConfirm");
		GC.Collect();
		GameController.SetGameScene = GameController.GameScene.OceanInGame;
		EventManager.StartLoadLevelMethod("Ocean");
	}
	
	public void ClickPlayButton()
	{
		// Disabling the collider first blocks repeated presses during the one-second wait.
		_playAgainCollider.enabled = false;
		GC.Collect();
		AudioManager.PlaySound("sfxPlay");
		StartCoroutine(PerformPlay());
	}
	
	IEnumerator PerformPlay()
	{
		yield return new WaitForSeconds(1f);
		// After the delay, this reports one play to both quest types, takes one fuel and then
		// loads the ocean.
		QuestEventManager.UpdateQuestMethods(QuestEventManager.QuestType.Type3, 1);
		QuestEventManager.UpdateQuestMethods(QuestEventManager.QuestType.Type4, 1);
		PlayerProgressionData.Instance.SubstractFuel(1);
		GameController.SetGameScene = GameController.GameScene.OceanInGame;
		EventManager.StartLoadLevelMethod("Ocean");
	}
	
	public void ClickBackButton()
	{
		// The button is made non-interactive at once, so further clicks are ignored while Town
		// loads.
		_backToTownButton.interactable = false;
		AudioManager.PlaySound("sfxConfirm");
		GC.Collect();
		EventManager.StartLoadLevelMethod("Town");
	}
	
	void Update()
	{
		if (_scrollUp)
		{
			// Moves the row container up one world unit per second while _scrollUp is set.
			_fishResultItemsContainer.transform.position += Vector3.up * Time.deltaTime;
		}
	}
	
	void SubmitLeaderboardScore(int score)
	{
	}
}
