using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class manage the reward that player get from researching the fish on aquarium.
/// There are 6 reward type: 
/// 0. Gold
/// 1. Pearl
/// 2. CommonGacha
/// 3. BoostItem
/// 4. RareFish
/// 5. PremiumGacha
/// </summary>
public class AquariumReward : MonoBehaviour {
	/// <summary>
	/// Order matters: FindPrize passes the chosen reward slot index as the id, so slot 0 is Gold, 1
	/// Pearl and so on.
	/// </summary>
	public enum AquaReward{
		Gold,
		Pearl,
		CommonGacha,
		BoostItem,
		RareFish,
		PremiumGacha
	}

	static AquariumReward _instance;

	public UIRewards reward;

	/// <summary>
	/// Gets the singleton class of this class.
	/// </summary>
	/// <value>The instance.</value>
	public static AquariumReward Instance{
		get{
			return _instance;
		}
	}

	/// <summary>
	/// Runs this script when this object awake.
	/// </summary>
	void Awake(){
		_instance = this;
	}

	/// <summary>
	/// Gets the aquarium reward.
	/// </summary>
	/// <param name="id">Identifier of the reward.</param>
	/// <param name="value">Value of the reward (e.g. amount of gold).</param>
	public void GetAquariumReward(int id, int value, int rarity){
		// Only the BoostItem and RareFish cases pick an id; value is the amount in all cases.
		int newId = 0;
		Debug.Log ("Id = " + id + " value " + value);
		switch (id) {
		case (int)AquaReward.Gold:
			Debug.Log("You got " + value + " gold");
			PlayerProgressionData.Instance.AddPlayerGold(value, "Reward Aquarium");
			break;
		case (int)AquaReward.Pearl:
			Debug.Log("You got "+ value + " pearl");
			PlayerProgressionData.Instance.AddPlayerPearl(value, "Aquarium Reward");
			break;
		case (int)AquaReward.CommonGacha:
			Debug.Log("You got "+ value + " common gacha");
			GachaInventory.Instance.AddCommonGacha(value);
			break;
		case (int)AquaReward.BoostItem:
			newId = FindBoostItem();
			InventoryItemsData.Instance.AddItem(newId, value);
			break;
		case (int)AquaReward.RareFish:
			newId = FindRareFish(rarity);
			Debug.Log ("You got " + value + " rare fish" + newId);
			for (int i = 0; i < value; i++)
				AquariumFishes.Instance.AddFishes(AquariumFishes.Instance.GetFishCount(), newId / 10, newId % 10);
			break;
		case (int)AquaReward.PremiumGacha:
			Debug.Log("You got " + value + " premium gacha");
			GachaInventory.Instance.AddPremiumGacha (value);
			break;
		}
	}

	/// <summary>
	/// itemRewards percentages are read as cumulative thresholds: the first entry whose threshold
	/// is at or above a 0–100 roll wins, else entry 0. E.g. 40, 70, 100 with a roll of 55 picks
	/// entry 1.
	/// </summary>
	int FindBoostItem(){
		float pRand = Random.Range (0f, 100f);
		int value = 0;
		for (int i=0; i<AquariumModel.Instance.itemRewards.Count; i++) {
			if (pRand <= AquariumModel.Instance.itemRewards[i].percentage) {
				value = i;
				break;
			}
		}
		return AquariumModel.Instance.itemRewards[value].id;
	}

	/// <summary>
	/// Picks among fish one level above the given rarity and with fishId above 1000. Each is
	/// encoded as fishId*10+subId, e.g. 1005 and 3 give 10053.
	/// </summary>
	int FindRareFish(int rare){
		int fishRare = rare + 1;
		List<int> tempList = new List<int> ();
		for (int i=0; i<FishModel.Instance._fishSubItemList.Count; i++) {
			if(FishModel.Instance._fishSubItemList[i].level == fishRare){
				if(FishModel.Instance._fishSubItemList[i].fishId > 1000){
					tempList.Add(FishModel.Instance._fishSubItemList[i].fishId*10 + FishModel.Instance._fishSubItemList[i].fishSubId);
				}
			}
		}
		// With no matching fish this is Range(0,0), so indexing the empty list throws.
		int temp = Random.Range (0, tempList.Count);
		return tempList [temp];
	}
}
