// J27-J30: equipping and sorting rods, enhancing and fusing them in the workshop, upgrading the boat.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

/// <summary>
/// The tests seed rods with Rods before the Town starts, then check saved lists after UI clicks;
/// "RodN" in a path is the rod's position in the shown list.
/// </summary>
public class TownRodTests
{
	/// <summary>Saves the rods (id, level, EXP fraction, age), the first one equipped.</summary>
	internal static void Rods(params (string id, int level, float exp, double time)[] rods)
	{
		// The five lists are parallel, one entry per rod at the same index; the EXP entry is a
		// fraction of the level's EXP, so 0.5 at level 1 means 50.
		ES2.Save(rods.Select(r => r.id).ToList(), "Save_InventoryRodId");
		ES2.Save(rods.Select(r => r.level).ToList(), "Save_InventoryRodLevel");
		ES2.Save(rods.Select(r => r.exp).ToList(), "Save_InventoryRodExp");
		ES2.Save(rods.Select(r => r.time).ToList(), "Save_InventoryRodTime");
		// Only index 0 is saved as equipped.
		ES2.Save(rods.Select((r, i) => i == 0).ToList(), "Save_InventoryRodEquipped");
	}

	/// <summary>
	/// Reads the ids in the current in-memory order, which the sort buttons change.
	/// </summary>
	static List<string> Owned() { return InventoryRodData.Instance.items.Select(r => r.rodId).ToList(); }

	[Fact]
	public void J27_AnEquippedRodIsSavedShownInTheStatusAndReeledInTheOcean()
	{
		// The last site is seeded as 3; the rods are D1, C1 and B1 in that order.
		Prep.Town("equip", () => { ES2.Save(3, "save_lastsite"); Rods(("D1", 1, 0, 1), ("C1", 1, 0, 2), ("B1", 1, 0, 3)); });

		// Rod1 is C1, the second rod.
		Prep.Play("click InventoryButton", "wait 1", "click Rod1", "click EquipButton", "click Tab0");

		// Equipping moves the flag: only the second rod is now equipped.
		Assert.Equal(new[] { false, true, false }, ES2.LoadList<bool>("Save_InventoryRodEquipped"));
		Assert.Equal(("LEVEL 1", "0%", "C1"), (Prep.Text("StatusWindow/Level"), Prep.Text("EncyclopediaPercent"), Prep.Text("StatusWindow/Rod1/RodName")));
		Assert.Equal(("Ability 1", "Ability 2"), (Prep.Text("rodAbilities0"), Prep.Text("rodAbilities1")));
		Prep.Play("click Inventory/FrameTemplate/ExitButton", "wait 1", "click SailButton", "wait 1", "click PlayButton");
		Check.NoErrors();
		Prep.Play("wait 3");
		// Once the Ocean has loaded, the reel shows the equipped rod's sprite.
		Assert.Equal("C_0001", Object.FindObjectOfType<ReelBase>().GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void J27_ARodOfAnUnreachedSiteIsLockedAndRodsSortByLevelAndAge()
	{
		// Levels 3, 1, 2 and ages 3, 1, 2, so each sort gives a distinct order.
		Prep.Town("equip-sort", () => { ES2.Save(3, "save_lastsite"); Rods(("D1", 3, 0, 3), ("C1", 1, 0, 1), ("B1", 2, 0, 2)); });
		// Rod2 is B1, whose site is not reached, so the button reads LOCKED and D1 stays equipped.
		Prep.Play("click InventoryButton", "wait 1", "click Rod2", "click EquipButton");
		Assert.Equal("LOCKED", Prep.Text("EquipButton/Label"));
		Assert.Equal("D1", InventoryRodData.Instance.GetEquippedData().rodId);

		// A first level sort is ascending (C1 1, B1 2, D1 3) and a second click reverses it; the
		// newest sort orders by saved time 1, 2, 3.
		Prep.Play("click SortLevelButton");
		Assert.Equal(new[] { "C1", "B1", "D1" }, Owned());
		Prep.Play("click SortLevelButton");
		Assert.Equal(new[] { "D1", "B1", "C1" }, Owned());
		Prep.Play("click SortNewButton");
		Assert.Equal(new[] { "C1", "B1", "D1" }, Owned());
		Check.NoErrors();
	}

	[Fact]
	public void J28_EnhancingAddsTheSacrificesExpToTheBaseAndRemovesThem()
	{
		// Six rods, the base D1 at index 2 and two copies of D2 at indices 1 and 5.
		Prep.Town("enhance", () => Rods(("C1", 1, 0, 1), ("D2", 1, 0, 2), ("D1", 1, 0, 3), ("D3", 1, 0, 4), ("D4", 1, 0, 5), ("D2", 1, 0, 6)));
		Prep.Play("click SailButton", "wait 1", "click WorkshopButton", "wait 1");

		// Rod2 (D1) is clicked first and becomes the base; Rod1, Rod3 and Rod4 (D2, D3, D4) are
		// the sacrifices.
		Prep.Play("click RodList/Rod2", "click RodList/Rod1", "click RodList/Rod3", "click RodList/Rod4");
		Assert.Equal("2", Prep.Text("PredictedLevel"));
		Prep.Play("click EnhanceButton", "wait 2");

		// Three sacrifices of 50 EXP: 150 of D1's 100 (level 1) + 200 (level 2) is level 2 and a quarter.
		Assert.Equal(new[] { "C1", "D1", "D2" }, ES2.LoadList<string>("Save_InventoryRodId"));
		Assert.Equal(new[] { 1, 2, 1 }, ES2.LoadList<int>("Save_InventoryRodLevel"));
		Assert.Equal(0.25f, ES2.LoadList<float>("Save_InventoryRodExp")[1]);
		Assert.Equal("RodD1", Check.LastEvent("Enhance_Rod").Data["Base Rod "]);
		// The base stays chosen, now Rod1: a second enhance in the visit goes to it.
		Prep.Play("click RodList/Rod2", "click EnhanceButton", "wait 2");
		Assert.Equal(new[] { "C1", "D1" }, ES2.LoadList<string>("Save_InventoryRodId"));
		Assert.Equal((2, 0.5f), (ES2.LoadList<int>("Save_InventoryRodLevel")[1], ES2.LoadList<float>("Save_InventoryRodExp")[1]));
		Assert.Equal("RodD1", Check.LastEvent("Enhance_Rod").Data["Base Rod "]);
		Check.NoErrors();
	}

	[Fact]
	public void J28_TheEquippedRodIsNoSacrificeAndTheLevelFollowsTheExpUpToTheClassMaximum()
	{
		Prep.Town("enhance-rules", () => Rods(("D1", 1, 0, 1), ("D2", 1, 0, 2)));
		// D2 is clicked first as the base; the equipped D1 at Rod0 is not taken as a sacrifice, so
		// the enhance has none.
		Prep.Play("click SailButton", "wait 1", "click WorkshopButton", "wait 1", "click RodList/Rod1", "click RodList/Rod0", "click EnhanceButton");

		Assert.Equal("You can't enhance without sacrificing a rod", Prep.Text("PopUp/Message"));
		Assert.Equal(new[] { "D1", "D2" }, Owned());
		InventoryRodData rods = InventoryRodData.Instance;
		// Exactly 100 EXP stays level 1 and 101 reaches 2, while any larger EXP stops at level 9.
		Assert.Equal((1, 2, 9), (rods.GetLevelByExp(0, 100), rods.GetLevelByExp(0, 101), rods.GetLevelByExp(0, 1000000)));
		Check.NoErrors();
	}

	[Fact]
	public void J29_FusingTwoMaxedRodsOfAClassMakesANewRodOfThatClass()
	{
		// Tab1 opens the fusion page; D2, D3, C1 and C2 are level 9 with full EXP, and D1 is not.
		Prep.Town("fuse", () => Rods(("D1", 1, 0, 1), ("D2", 9, 1, 2), ("D3", 9, 1, 3), ("C1", 9, 1, 4), ("C2", 9, 1, 5)));
		Prep.Play("click SailButton", "wait 1", "click WorkshopButton", "wait 1", "click Tab1");

		Prep.Play("click RodList/Rod1", "click RodList/Rod2", "click FuseButton", "wait 2");

		// Single also asserts that the first fusion sent exactly one event.
		AnalyticsEvent fuse = Analytics.RecordedEvents.Single(e => e.Name == "Fuse_Rod");
		string made = (string)fuse.Data["Result Rod"];
		Assert.Equal(("D2", "D3", 'D'), (fuse.Data["Base Rod"], fuse.Data["2nd Rod"], RodModel.Instance.GetRodData(made).rodClass));
		// Both sources are removed and the new rod is appended at the end.
		Assert.Equal(new[] { "D1", "C1", "C2", made }, ES2.LoadList<string>("Save_InventoryRodId"));
		Assert.Equal("Rod " + made, Prep.Text("FusionResult/RodName"));
		// A second fusion in the visit, of C1 and C2 (now Rod1 and Rod2), keeps both new rods.
		Prep.Play("click RodList/Rod1", "click RodList/Rod2", "click FuseButton", "wait 2");
		string second = (string)Check.LastEvent("Fuse_Rod").Data["Result Rod"];
		Assert.Equal(new[] { "D1", made, second }, ES2.LoadList<string>("Save_InventoryRodId"));
		// Rods made by fusion start at level 1.
		Assert.Equal(new[] { 1, 1, 1 }, ES2.LoadList<int>("Save_InventoryRodLevel"));
		Assert.Equal('C', RodModel.Instance.GetRodData(second).rodClass);
		Check.NoErrors();
	}

	[Fact]
	public void J29_OnlyMaxedRodsOfTheBaseClassJoinAndTheResultKeepsTheClass()
	{
		Prep.Town("fuse-rules", () => Rods(("D1", 1, 0, 1), ("D2", 9, 1, 2), ("C2", 9, 1, 3), ("C1", 9, 1, 4)));
		Prep.Play("click SailButton", "wait 1", "click WorkshopButton", "wait 1", "click Tab1");
		// D1 at level 1 is not maxed, so it is not listed.
		Assert.Null(Host.FindOnScreen("RodList/Rod0"));
		Prep.Play("click RodList/Rod1", "click FuseButton");

		// With D2 as the base, C2 at Rod2 is hidden as another class, so Fuse runs with one slot
		// empty.
		Assert.Null(Host.FindOnScreen("RodList/Rod2"));
		Assert.Equal("One or both of the slot is empty", Prep.Text("Fuse/PopUp/Message"));
		// D2 gives its Fusion Item D3 or a random D; C2 gives C1 or a random C; D1 (no percentage) a random D.
		RodFusionBase fusion = new GameObject("Fusion").AddComponent<RodFusionBase>();
		// Each rod index is loaded as the base and fused 20 times, so both the item and the random
		// outcomes should appear; every result must keep the base's class.
		foreach (int rod in new[] { 0, 1, 2 })
		{
			fusion.RefreshStats(rod);
			for (int i = 0; i < 20; i++)
			{
				fusion.FusionProgress();
				Assert.Equal(fusion.GetRodClass(), RodModel.Instance.GetRodData(fusion.FusionId()).rodClass);
			}
		}
		Check.NoErrors();
	}

	[Fact]
	public void J30_TheBoatUpgradeIsPaidTimedAndSaved()
	{
		// The upgrade costs 500 of the seeded 1000 gold.
		Prep.Town("boat", () => ES2.Save(1000, "Save_playerGold"));
		Prep.Play("click SailButton", "wait 1", "click WorkshopButton", "wait 1", "click Tab2", "click UpgradeButton");
		Assert.Equal(500, PlayerProgressionData.Instance.PlayerGold);

		// A start 61 seconds back is finished and one 30 seconds back is not, so 70 seconds passes
		// the upgrade time.
		Prep.Play("wait 70");
		Assert.Equal(("Boat 1 LEVEL 2", "1000"), (Prep.Text("BoatName"), Prep.Text("Boat/Price")));
		Check.NoErrors();
		// Restarting the host on the same folder reloads from disk, showing the level was saved.
		Host.Start(Path.Combine(Path.GetTempPath(), "fishing-tests", "boat"), false);
		Assert.Equal(2, ES2.Load<int>("Boat Level"));
	}

	[Fact]
	public void J30_AnUpgradeStartedEarlierGoesOnFromItsSavedTimeTenPearlsFinishItAndShortGoldStartsNone()
	{
		// An upgrade saved as started 61 seconds ago is finished when the workshop opens.
		Prep.Town("boat-later", () => { ES2.Save(true, "BoatOnUpgrade"); ES2.Save(Prep.Now - 61, "BoatUpgradeStart"); });
		Prep.Play("click SailButton", "wait 1", "click WorkshopButton", "wait 1", "click Tab2");
		Assert.Equal(2, BoatInventory.Instance.items.boatLevel);

		Prep.Town("boat-speed-up", () => { ES2.Save(true, "BoatOnUpgrade"); ES2.Save(Prep.Now - 30, "BoatUpgradeStart"); ES2.Save(9, "Save_playerPearl"); });
		Prep.Play("click SailButton", "wait 1", "click WorkshopButton", "wait 1", "click Tab2");
		// The timer shows under an hour left.
		Assert.StartsWith("00:", Prep.Text("Timer"));
		// With 9 pearls Yes changes nothing; one more makes 10, and Yes then finishes the upgrade
		// and spends all of them.
		Prep.Play("click UpgradeButton", "click SpeedUpYesButton");
		Assert.Equal((1, 9), (BoatInventory.Instance.items.boatLevel, PlayerProgressionData.Instance.PlayerPearl));
		PlayerProgressionData.Instance.AddPlayerPearl(1, "test");
		Prep.Play("click SpeedUpYesButton");
		Assert.Equal((2, 0), (BoatInventory.Instance.items.boatLevel, PlayerProgressionData.Instance.PlayerPearl));

		Prep.Play("click UpgradeButton");
		// This save holds no seeded gold, so no upgrade starts and the level stays 2.
		Assert.Equal((false, 2), (BoatInventory.Instance.onUpgrade, BoatInventory.Instance.items.boatLevel));
		Check.NoErrors();
	}
}
