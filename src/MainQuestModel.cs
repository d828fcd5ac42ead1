/*
 * Loads the main quest table from a JSON text asset in Awake and answers queries over it through a
 * static Instance. Quests are grouped by an event progression id: one query lists every quest in a
 * group, another lists those whose ids are absent from the completed list held by
 * QuestGenerator.Instance. GetQuest returns a zeroed record when the id is unknown.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class MainQuestModel : MonoBehaviour {
	/// <summary>
	/// One row of the quest table, copied by value; string fields such as the reward items and fish
	/// lists keep their raw text from the asset.
	/// </summary>
	public struct MainQuestClass{
		public int _questId;
		public int _chapter;
		public int _questState;
		public int _eventProgressionId;
		public int _avatarId;
		public int _fishLocation;
		public int _fishingSIte;
		public string _desc;
		public string _story;
		public int _fishAmount;
		public int _questType;
		public int _fishingMode;
		public int _fishId;
		public int _fishSubId;
		public int _rewardGold;
		public int _rewardExp;
		public int _rewardPearl;
		public string _RewardItems;
		public int _baitCount;
		public int _timeDuration;
		public string _devNotes;
		public string _fishList;
		public string _fishRatio;
		public string _fishLevel;
		public string _questRequirement;
		public string _questRequirementAchievedDialog;

		public MainQuestClass (int id)
		{
			this._questId = id;
			this._chapter = 0;
			this._questState = 0;
			this._eventProgressionId = 0;
			this._avatarId = 0;
			this._fishLocation = 0;
			this._fishingSIte = 0;
			this._desc = string.Empty;
			this._story = string.Empty;
			this._fishAmount = 0;
			this._questType = 0;
			this._fishingMode = 0;
			this._fishId = 0;
			this._fishSubId = 0;
			this._rewardGold = 0;
			this._rewardExp = 0;
			this._rewardPearl = 0;
			this._RewardItems = string.Empty;
			this._baitCount = 0;
			this._timeDuration = 0;
			this._devNotes = string.Empty;
			this._fishList = string.Empty;
			this._fishRatio = string.Empty;
			this._fishLevel = string.Empty;
			this._questRequirement = string.Empty;
			this._questRequirementAchievedDialog = string.Empty;
		}
	}
	private static MainQuestModel _instance;
	public List<MainQuestClass> quests;

	public static MainQuestModel Instance
	{
		get{ return _instance; }
	}

	void Awake()
	{
		_instance = this;
		InitItemData ();
	}

	void  InitItemData()
	{
		// quests is replaced by the loader's list right after, so this empty list remains only if
		// loading throws.
		quests = new List<MainQuestClass>();
		TextAsset userinfo = (TextAsset)Resources.Load("Assets/Database/MainQuestData", typeof(TextAsset));

		quests = LoadQuestsData(userinfo.text);
		Debug.Log("Total quests is loaded "+quests.Count
		          + " QUEST|QUEST|QUEST|QUEST|QUEST|QUEST|QUEST|QUEST|QUEST|QUEST|"
		          );


	}

	/// <summary>
	/// Returns every quest id in the given progression group in table order, whether or not it is
	/// completed; an empty list means no quest carries that id.
	/// </summary>
	public List<int> getEventProgressionQuestIds( int id ){
		List<int> qIds = new List<int>();
		for( int i = 0 ; i < quests.Count ; ++i ){
			if( quests[i]._eventProgressionId == id ){
				qIds.Add( quests[i]._questId );
			}
		}
		return qIds;
	}

	List<MainQuestClass> LoadQuestsData(string json)
	{
		JsonData jsonData = JsonMapper.ToObject(json);
		List<MainQuestModel.MainQuestClass> data = new List<MainQuestClass>();

		for(int i = 0; i < jsonData.Count ; ++i)
		{
			// A missing key or a value that is not a JSON integer for an int column makes the cast
			// throw, and loading stops at that row.
			MainQuestClass created = new MainQuestClass ((int)jsonData [i]["Id"]);
			created._chapter = (int)jsonData[i]["Chapter"];
			created._questState = (int)jsonData[i]["QuestState"];
			created._eventProgressionId = (int)jsonData[i]["EventProgression"];
			created._avatarId = (int)jsonData[i] ["NPC Id"];
			created._fishLocation = (int)jsonData[i]["Location"];
			created._fishingSIte = (int)jsonData[i]["Sites"];
			created._desc =  (string)jsonData[i]["Description"];
			created._fishAmount = (int)jsonData[i]["Amount"];
			created._story = (string)jsonData[i]["Story"];
			created._questType = (int)jsonData[i]["Quest Type"];
			created._fishingMode = (int)jsonData [i]["Fishing Mode"];
			created._fishId = (int)jsonData [i]["Fish Id"];
			created._fishSubId = (int)jsonData  [i]["FishSubId"];
			created._rewardGold = (int)jsonData  [i]["Reward Gold"];
			created._rewardExp = (int)jsonData [i]["Reward EXP"];
			created._rewardPearl = (int)jsonData [i]["Reward Pearl"];
			created._RewardItems = (string)jsonData [i]["Reward Items"];
			created._baitCount = (int)jsonData  [i]["Bait"];
			created._timeDuration = (int)jsonData [i]["Time"];
			created._devNotes = (string)jsonData[i]["Notes"];
			created._fishList = (string)jsonData[i]["FishList"];
			created._fishRatio = (string)jsonData [i]["FishRatio"];
			created._fishLevel = (string)jsonData[i]["FishLevel"];
			created._questRequirement = (string)jsonData[i]["QuestRequirement"];
			created._questRequirementAchievedDialog = (string)jsonData[i]["RequirementAchievedDialog"];

			data.Add(created);
		}

		return data;
	}

	/// <summary>
	/// Returns the first quest with a matching id; an unknown id gives a record whose id and
	/// numbers are 0 and strings empty.
	/// </summary>
	public MainQuestClass GetQuest(int id)
	{
		for (int i = 0; i < quests.Count; i++) {
			if (quests[i]._questId == id) {
				return quests[i];
			}
		}
		return new MainQuestClass(0);
	}

	/// <summary>
	/// Requires QuestGenerator.Instance to be set before the call. Each quest in the group is
	/// checked against the whole completed list, so with group quests 4, 7, 9 and completed [7] the
	/// result is [4, 9].
	/// </summary>
	public List<int> GetAvailableQuest(int eventProgressionId){
		List<int> completedQuests = QuestGenerator.Instance._completeQuestList;
		List<int> returnedQuest = new List<int>();

		for (int j = 0; j < quests.Count; j++) {
			if( quests[j]._eventProgressionId == eventProgressionId ){

				bool isCompleted = false;

				for( int i = 0; i < completedQuests.Count ; i++){
					if( completedQuests[i] == quests[j]._questId ){
						isCompleted = true;
						break;
					}
				}

				if( !isCompleted ){
					returnedQuest.Add( quests[j]._questId );
				}
			}
		}

		return returnedQuest;
	}
}
