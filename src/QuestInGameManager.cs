using UnityEngine;

/// <summary>
/// Counts the catches of the current quest's target during one run in the Ocean, so that
/// GameController.CheckGameResult can end a quest run as complete.
/// </summary>
public class QuestInGameManager : MonoBehaviour {

	static QuestInGameManager _instance;
	public static QuestInGameManager Instance {
		get { return _instance; }
	}

	int _currentAmount;
	bool _getFish;

	/// <summary>
	/// Catches of the quest's target in this run.
	/// </summary>
	public int CurrentAmount {
		get { return _currentAmount; }
	}

	/// <summary>
	/// Set by a catch that counted for the quest, until FinishGetFish.
	/// </summary>
	public bool GetFish {
		get { return _getFish; }
	}

	/// <summary>
	/// True when a quest is running and its amount of target fish has been caught.
	/// </summary>
	public bool IsCompleted {
		get {
			int questId = QuestGenerator.Instance.CurrentQuest;
			if (questId <= 0) {
				return false;
			}
			return _currentAmount >= MainQuestModel.Instance.GetQuest(questId)._fishAmount;
		}
	}

	void Awake () {
		_instance = this;
	}

	public void FinishGetFish () {
		_getFish = false;
	}

	/// <summary>
	/// Counts a caught fish when it is the quest's target: any fish, the species, the species and
	/// sub-species, or an aquarium fish, by the quest type.
	/// </summary>
	public void UpdateQuestFish (int id, int subId) {
		int questId = QuestGenerator.Instance.CurrentQuest;
		if (questId <= 0) {
			return;
		}
		MainQuestModel.MainQuestClass qs = MainQuestModel.Instance.GetQuest(questId);
		bool isTarget = false;
		switch ((GameController.QUEST_TYPE)qs._questType) {
		case GameController.QUEST_TYPE.FREE_FISING:
			isTarget = true;
			break;
		case GameController.QUEST_TYPE.FISHING_SPECIFIC_SPECIES:
			isTarget = id == qs._fishId;
			break;
		case GameController.QUEST_TYPE.FISHING_SPECIFIC_SUB_SPECIES:
			isTarget = id == qs._fishId && subId == qs._fishSubId;
			break;
		case GameController.QUEST_TYPE.FISHING_AQUARIUM_FISH:
			isTarget = FishModel.Instance.GetFishData(id).fishType == 3;
			break;
		}
		if (!isTarget) {
			return;
		}
		_currentAmount++;
		_getFish = true;
		if (InGame_UI.Instance != null) {
			InGame_UI.Instance.UpdateQuestFishAmount(qs._fishAmount - _currentAmount);
		}
	}
}
