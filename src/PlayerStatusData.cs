/*
 * Keeps the player's list of caught fish as a scene singleton and stores it through ES2 as eight
 * parallel arrays, one per PlayerFish field. Awake sets the instance and loads the saved list,
 * then replaces it with an empty list and saves that, so each run starts with no stored catches.
 * AddPlayerFish records a catch and passes it on to the aquarium, encyclopedia, quests,
 * achievements and analytics before saving. Saving also happens on EventManager's save event and
 * when the component is disabled; loading happens on the load event.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStatusData : MonoBehaviour {

	
	/// <summary>
	/// Changed only by AddFishLost. It is not written by SaveData, so it resets with each new
	/// instance.
	/// </summary>
	private int fishLost;

	/// <summary>
	/// Set from outside through SetBurningSpear and SetGloves. Like fishLost, neither value is
	/// saved.
	/// </summary>
	private int burningSpear;
	private int gloves;

	public int FishLost{
		get{ return fishLost; }
	}

	public int BurningSpear{
		get{ return burningSpear; }
	}

	public int Gloves{
		get{ return gloves; }
	}
	
	
	public List<PlayerFish> _playerFish;
	public bool toEncyclo;
	
	/// <summary>
	/// Assigned in Awake, so it is null before any Awake runs, and the most recent instance to wake
	/// replaces any earlier one.
	/// </summary>
	private static PlayerStatusData _instance;
	public static PlayerStatusData Instance
	{
		get
		{
			return _instance;
		}
	}
	
	// Use this for initialization
	void Awake () {
		_instance = this;
		LoadData();
		ResetPlayerFishData();
	}
	
	/// <summary>
	/// The subscriptions here are paired with the removals in OnDisable, which first saves the
	/// list.
	/// </summary>
	void OnEnable()
	{
		EventManager.onDataSaveDataE += OnDataSaveData;
		EventManager.onDataLoadDataE += OnDataLoadData;
	}
	void OnDisable()
	{
		SaveData();
		EventManager.onDataSaveDataE -= OnDataSaveData;
		EventManager.onDataLoadDataE -= OnDataLoadData;
	}
	
	void OnDataSaveData()
	{
		SaveData();
	}
	void OnDataLoadData()
	{
		LoadData();
	}
	
	
	public void ResetPlayerFishData()
	{
		_playerFish = new List<PlayerFish>();
		SaveData();
	}
	
	/// <summary>
	/// Any exception is swallowed. A failure partway through leaves the keys written so far updated
	/// and the rest holding their old values.
	/// </summary>
	public void SaveData()
	{
		try{
			SavePlayerFish();
		}catch{}
	}
	/// <summary>
	/// Exceptions are swallowed. After a failure _playerFish is the empty or partly filled list
	/// that LoadPlayerFish had built so far.
	/// </summary>
	private void LoadData()
	{
		try{
			LoadPlayerFish();
		}catch{}
	}
	
	
	/// <summary>
	/// The fish and sub names are looked up in FishModel and stored with the catch. A fishType of 3
	/// also adds the fish to the aquarium, at the index equal to the current count, and advances
	/// the Type1 quest. Every catch advances Type0.
	/// </summary>
	public void AddPlayerFish(int id, int subId, float weight, float gold, int rank, float exp)
	{
		FishModel.FishSubStructure fishSub = FishModel.Instance.GetFishSubData(id, subId);
		FishModel.FishStructure fish = FishModel.Instance.GetFishData(id);
		_playerFish.Add(new PlayerFish(id, subId, fish.fishName, fishSub.subName,weight, gold, rank, exp));
		
		Debug.Log("Id : " + id + ", subId : " + subId + ", fishname : " + fish.fishName + ", subName : " + fishSub.subName + ", weight : " + weight
		          + ", gold : "+gold +", rank : "+ rank + ", exp : " + exp);
		
		
		if(fish.fishType == 3)
		{
			int _fishCount = AquariumFishes.Instance.GetFishCount();
			AquariumFishes.Instance.AddFishes(_fishCount,id,subId);
			
			QuestEventManager.UpdateQuestMethods(QuestEventManager.QuestType.Type1,1);
		}

		EncyclopediaSave.Instance.AddFish(id,subId,weight);
		QuestEventManager.UpdateQuestMethods(QuestEventManager.QuestType.Type0,1);
		QuestInGameManager.Instance.UpdateQuestFish(id,subId);

		// The caught-fish achievement counts only once the progression state has reached 14.
		if (PlayerProgressionData.Instance.EventProgressionState >= 14) {
			AchievementManager.Instance.UpdateAchievement(AchievementManager.ACHIEVEMENT_TYPE.CAUGHT_FISH, 1);
		}

		SaveData();

		// Analytics are sent after the save, so a failure in this reporting does not prevent the
		// catch from being stored.
		double spanTime = AnalyticsEventManager.Instance.GetSpanHook();

		AnalyticsEventManager.Instance.SendAnalytics (
			"Finish_fish",
			new Dictionary <string, object>(){
						{"Fish type", FishModel.Instance.GetFishSubData(id, subId).subName},
						{"Time spent", spanTime},
						{"Rod used", InventoryRodData.Instance.GetEquippedData().rodId},
						{"Level location", PlayerProgressionData.Instance._currentLocation.ToString()},
						{"Level site", PlayerProgressionData.Instance._currentSite.ToString()},
						{"Success", true},
						{"Burning spear used ", AnalyticsEventManager.Instance.GetBurningSpear()},
						{"Gloves used ", AnalyticsEventManager.Instance.GetGloves()},
						{"Normal hit count", AnalyticsEventManager.Instance.normalHitCount},
						{"Critical hit count", AnalyticsEventManager.Instance.criticalHitCount},
						{"Weak hit count", AnalyticsEventManager.Instance.weakHitCount}
				}
		);
	}

	public void AddFishLost(){
		fishLost ++;
	}

	public void SetBurningSpear (int num){
		burningSpear = num;
	}

	public void SetGloves (int num) {
		gloves = num;
	}

	/// <summary>
	/// This does not save, so the removal persists only if a later SaveData runs. An index outside
	/// the list throws.
	/// </summary>
	public void RemovePlayerFish(int index)
	{
		_playerFish.RemoveAt(index);
	}
	
	/// <summary>
	/// Element i of every array belongs to the same fish. LoadPlayerFish depends on that alignment
	/// to rebuild each PlayerFish.
	/// </summary>
	private void SavePlayerFish()
	{
		int[] playerFishId = new int[_playerFish.Count];
		int[] playerFishSubId = new int[_playerFish.Count];
		string[] playerFishName = new string[_playerFish.Count];
		string[] playerFishSubName = new string[_playerFish.Count];
		float[] playerFishWeight = new float[_playerFish.Count];
		float[] playerFishGold = new float[_playerFish.Count];
		int[] playerFishRank = new int[_playerFish.Count];
		float[] playerFishExp = new float[_playerFish.Count];
		
		for(int i = 0; i < _playerFish.Count; i++)
		{
			playerFishId[i] = _playerFish[i].fishId;
			playerFishSubId[i] = _playerFish[i].fishSubId;
			playerFishName[i] = _playerFish[i].fishName;
			playerFishSubName[i] = _playerFish[i].fishSubName;
			playerFishWeight[i] = _playerFish[i].fishWeight;
			playerFishGold[i] = _playerFish[i].fishGold;
			playerFishRank[i] = _playerFish[i].fishRank;
			playerFishExp[i] = _playerFish[i].fishExp;
		}
		
		
		ES2.Save<int>(playerFishId,"playerFishId");
		ES2.Save<int>(playerFishSubId,"playerFishSubId");
		ES2.Save<string>(playerFishName,"playerFishName");
		ES2.Save<string>(playerFishSubName,"playerFishSubName");
		ES2.Save<float>(playerFishWeight, "playerFishWeight");
		ES2.Save<float>(playerFishGold, "playerFishGold");
		ES2.Save<int>(playerFishRank, "playerFishRank");
		ES2.Save<float>(playerFishExp, "playerFishExp");
	}
	
	private void LoadPlayerFish()
	{
		_playerFish = new List<PlayerFish>();
		// Only the id key is checked, and the loop length comes from the id array. The other seven
		// arrays must therefore be at least that long.
		if(ES2.Exists("playerFishId"))
		{
			int[] playerFishId = ES2.LoadArray<int>("playerFishId");
			int[] playerFishSubId = ES2.LoadArray<int>("playerFishSubId");
			string[] playerFishName = ES2.LoadArray<string>("playerFishName");
			string[] playerFishSubName = ES2.LoadArray<string>("playerFishSubName");
			float[] playerFishWeight = ES2.LoadArray<float>("playerFishWeight");
			float[] playerFishGold = ES2.LoadArray<float>("playerFishGold");
			int[] playerFishRank = ES2.LoadArray<int>("playerFishRank");
			float[] playerFishExp = ES2.LoadArray<float>("playerFishExp");
			
			for (int i = 0 ; i < playerFishId.Length;i++)
			{
				_playerFish.Add(new PlayerFish(playerFishId[i],playerFishSubId[i], playerFishName[i],playerFishSubName[i],playerFishWeight[i],playerFishGold[i],playerFishRank[i],playerFishExp[i]));
			}
		}
	}
}
