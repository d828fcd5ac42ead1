// J38: the aquarium, reached from the Town: research, hurrying for gold, the prizes by their odds, the 10-fish cap.
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class AquariumTests
{
	/// <summary>A Town player with aquarium fish of rarity 1 and 2: the first caught an hour ago (research over), the others just now.</summary>
	static void StartWithAquariumFish(string name, params int[] fishIds)
	{
		string save = TownMetaTests.SavedPlayer(name);
		ES2.Save(1000, "Save_playerGold");
		AquariumFishes.Instance.AddFishes(0, fishIds[0], 1);
		AquariumFishes.Instance.GetAllFishes()[0]._researchTime -= 3600;
		for (int i = 1; i < fishIds.Length; i++) AquariumFishes.Instance.AddFishes(i, fishIds[i], 1);
		Host.Start(save, false);
		foreach (string line in new[] { "wait 3", "click SailButton", "click AquariumButton", "wait 3" }) Host.Execute(line);
	}

	static int ItemCount() { return ES2.Exists("INV_InventoryItemQTY") ? ES2.LoadList<int>("INV_InventoryItemQTY").Sum() : 0; }

	[Fact]
	public void AHurriedAndAFinishedResearchPayTheirPrizesAndTheFishLeave()
	{
		StartWithAquariumFish("aquarium", 1001, 1002);
		Assert.Equal("Aquarium", Application.loadedLevelName);

		Host.Execute("click Aquarium1/Research");
		Assert.Contains("paying 20 gold", Host.Execute("show"));
		Host.Execute("click YesButton");
		string reward = (string)Analytics.RecordedEvents.Last(e => e.Name == "Finish_research").Data["Reward"];
		Assert.Equal(1000 - 20 + (reward == "Gold" ? 200 : 0), PlayerProgressionData.Instance.PlayerGold);
		Host.Execute("click Aquarium0/Research");

		Assert.Equal(2, Analytics.RecordedEvents.Count(e => e.Name == "Finish_research"));
		Assert.Empty(ES2.LoadList<int>("AquariumFishId"));
		Host.Execute("click BackButton");
		Host.Execute("wait 3");
		Assert.Equal("Town", Application.loadedLevelName);
		Check.NoErrors();
	}

	[Fact]
	public void EachPrizeSlotWinsWhenItIsTheFirstThresholdAboveTheRollAndTheAquariumHoldsTenFish()
	{
		StartWithAquariumFish("aquarium-prizes", 1001, 1001, 1001, 1001);
		int common = GachaInventory.Instance.QtyCommon, premium = GachaInventory.Instance.QtyPremium, items = ItemCount();
		// Thresholds of -1 never win: slot 2 (common chest), 3 (booster), 4 (rare fish: one of the next rarity joins the aquarium), 5 (premium chest).
		foreach (int slot in new[] { 2, 3, 4, 5 })
		{
			var thresholds = AquariumModel.Instance.GetAquariumData(1).pReward;
			for (int i = 0; i < thresholds.Count; i++) thresholds[i] = i < slot ? -1 : 100;
			GameObject.Find("Aquarium" + (slot - 2)).GetComponentInChildren<FishResearchProgress>().FindPrize();
		}

		Assert.Equal(new object[] { "Common Gacha", "BoostItem", "Rare Fish", "Premium Gacha" }, Analytics.RecordedEvents.Where(e => e.Name == "Finish_research").Select(e => e.Data["Reward"]));
		Assert.Equal((common + 1, premium + 1, items + 1), (GachaInventory.Instance.QtyCommon, GachaInventory.Instance.QtyPremium, ItemCount()));
		AquariumFishes.AquariumFishClass rare = AquariumFishes.Instance.GetAllFishes().Single();
		Assert.Equal(2, FishModel.Instance.GetFishSubData(rare._id, rare._subId).level);
		for (int i = 0; i < 11; i++) AquariumFishes.Instance.AddFishes(i, 1001, 1);
		Assert.Equal(10, ES2.LoadList<int>("AquariumFishId").Count);
		Check.NoErrors();
	}
}
