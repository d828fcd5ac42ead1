// J10-J12: choosing a site and sailing, session boosters, fuel; through the Town as the host builds it.
using System;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

/// <summary>A Town save at progression 9 with no quest, the test's keys saved over it (after the first run's objects saved theirs), booted.</summary>
static class Prep
{
	/// <summary>
	/// Builds the save in two boots. The first Host.Start, with true, runs on the test's folder and
	/// Engine.Reset follows. Only then are the progression and quest keys written. The seed runs
	/// after them, so it may overwrite any of the three, and the second Host.Start, with false,
	/// boots on the result.
	/// </summary>
	public static void Town(string name, Action seed = null)
	{
		// Each test passes its own name, so tests write to separate folders under the temp path.
		string save = Path.Combine(Path.GetTempPath(), "fishing-tests", name);
		Host.Start(save, true);
		Engine.Reset();
		ES2.Save(9, "Save_PlayerTutorialState");
		ES2.Save(9, "Save_PlayerTutorialStateComplete");
		ES2.Save(0, "Save_currentQuests");
		seed?.Invoke();
		Host.Start(save, false);
		// Three seconds let the Town boot before the first click; the wait goes through Play, so
		// its reply is checked too.
		Play("wait 3");
	}

	/// <summary>Plays the lines; each must reach something on screen (errors are checked apart, with Check.NoErrors).</summary>
	public static void Play(params string[] lines)
	{
		foreach (string line in lines)
		{
			string output = Host.Execute(line);
			// An empty reply, or one whose lines all start with "error:", passes; any other text,
			// such as a refusal to tap, fails with the line and the reply in the message.
			Assert.True(output.Split('\n').All(l => l == "" || l.StartsWith("error:")), line + ": " + output);
		}
	}

	/// <summary>Seconds since 2015-01-01, the game's clock for fuel and the boat.</summary>
	public static double Now { get { return DateTime.Now.Subtract(new DateTime(2015, 1, 1)).TotalSeconds; } }

	/// <summary>The text shown on the active object of that name or path ending "Parent/Child".</summary>
	public static string Text(string path)
	{
		// The path is matched from its last name back: the object itself against the last name,
		// then each parent against the name before it.
		string[] names = path.Split('/');
		foreach (GameObject go in Engine.Roots.SelectMany(r => r.transform.Walk()).Where(g => g.activeInHierarchy))
		{
			Transform t = go.transform;
			bool match = true;
			// For "Item4/BuyButton/Label", i = 2 needs the object named Label, i = 1 its parent
			// BuyButton and i = 0 the grandparent Item4. Running out of parents sets match to
			// false, and a single name matches any object of that name wherever it sits.
			for (int i = names.Length - 1; i >= 0 && match; i--, t = t?.parent) match = t != null && t.name == names[i];
			string text = go.GetComponent<UnityEngine.UI.Text>()?.text ?? go.GetComponent<tk2dTextMesh>()?.text;
			// The first matching object in walk order that carries a UI Text or, failing that, a
			// tk2dTextMesh wins; matches with neither are passed over.
			if (match && text != null) return text;
		}
		return null;
	}
}

public class TownPrepTests
{
	[Fact]
	public void J10_TheChosenSiteIsSavedAndPlayLoadsTheOcean()
	{
		Prep.Town("sail", () => { ES2.Save(2, "save_lastloc"); ES2.Save(2, "save_lastsite"); });

		// Site3 is tapped before Site2, and the saved site 2 shows that the later tap decides.
		Prep.Play("click SailButton", "wait 1", "click RightArrowButton", "click Site3", "click Site2", "click PlayButton");
		Check.NoErrors();
		Prep.Play("wait 3");

		Assert.Equal(2, ES2.Load<int>("save_currentLocation"));
		Assert.Equal(2, ES2.Load<int>("save_currentSite"));
		AnalyticsEvent run = Analytics.RecordedEvents.Single(e => e.Name == "Initiate_run");
		Assert.Equal(2, run.Data["Site run "]);
		Assert.Equal("Ocean", Application.loadedLevelName);
		Assert.Equal(4, ES2.Load<int>("Save_playerFuel"));
	}

	[Fact]
	public void J10_DuringAQuestOnlyTheQuestSiteIsOpenAndTheMenuCannotBeLeft()
	{
		Prep.Town("sail-quest", () => { ES2.Save(2, "save_lastloc"); ES2.Save(3, "save_lastsite"); });
		QuestGenerator.Instance.CurrentQuest = 10;

		// The Site1 and LeftArrowButton taps are expected to change nothing: the saved location
		// and site stay 2 and 3, and the label still reads 2.
		Prep.Play("click SailButton", "wait 1", "click Site1", "click LeftArrowButton");

		Assert.Equal(2, ES2.Load<int>("save_currentLocation"));
		Assert.Equal(3, ES2.Load<int>("save_currentSite"));
		Assert.Equal("2", Prep.Text("LocationNumber"));
		Assert.Null(Host.FindOnScreen("FishingSite/FrameTemplate/ExitButton"));
		Check.NoErrors();
	}

	[Fact]
	public void J11_BoostersEquippedBeforeSailingRaiseTheCatch()
	{
		Prep.Town("boosters", () =>
		{
			ES2.Save(1000, "Save_playerGold");
			ES2.Save(new System.Collections.Generic.List<int> { 3 }, "INV_InventoryItemId");
			ES2.Save(new System.Collections.Generic.List<int> { 1 }, "INV_InventoryItemQTY");
		});

		// Item4 takes 400 of the 1000 gold and Item3 comes from the seeded stock of one, leaving
		// 600.
		Prep.Play("click SailButton", "wait 1", "click Item4/BuyButton", "click Item3/BuyButton", "click PlayButton");
		Check.NoErrors();
		Prep.Play("wait 3");
		Assert.Equal(600, PlayerProgressionData.Instance.PlayerGold);
		Assert.Equal(new[] { 4, 3 }, ES2.LoadList<int>("INV_EquippedItems"));

		// The Ocean's debug key M lands a fish of the site (level 1: 10 gold, 10 EXP); the gold and EXP boosters make each 12.
		Prep.Play("key M");
		Assert.NotEmpty(PlayerStatusData.Instance._playerFish);
		Assert.All(PlayerStatusData.Instance._playerFish, f => Assert.Equal((12f, 12f), (f.fishGold, f.fishExp)));
	}

	[Fact]
	public void J11_AGoldBoosterIsRefundedOnUnequipAndOthersNeedStockOrGold()
	{
		Prep.Town("boosters-refund", () => ES2.Save(1000, "Save_playerGold"));
		Prep.Play("click SailButton", "wait 1", "click Item4/BuyButton");
		Assert.Equal((600, "UNEQUIP"), (PlayerProgressionData.Instance.PlayerGold, Prep.Text("Item4/BuyButton/Label")));

		// Unequipping refunds the 400; Item5 (id above 4, no stock) can't be bought with gold.
		Prep.Play("click Item4/BuyButton", "click Item5/BuyButton");
		Assert.Equal(1000, PlayerProgressionData.Instance.PlayerGold);
		Assert.Empty(InventoryItemsData.Instance.equippedItems);

		// With less gold left than its price, a paid booster can't be unequipped (as coded).
		Prep.Play("click Item4/BuyButton", "click Item3/BuyButton", "click Item4/BuyButton");
		// Item4 costs 1000 − 400 = 600 and Item3 600 − 300 = 300. The third tap, an unequip of
		// Item4 with 300 below its 400, is refused, so both stay equipped.
		Assert.Equal(300, PlayerProgressionData.Instance.PlayerGold);
		Assert.Equal(new[] { 4, 3 }, InventoryItemsData.Instance.equippedItems);
		Check.NoErrors();
	}

	[Fact]
	public void J12_WithNoFuelPlayAsksForPearlsAndThreePearlsBuyFiveFuel()
	{
		Prep.Town("fuel-buy", () => { ES2.Save(0, "Save_playerFuel"); ES2.Save(Prep.Now, "Save_playerLastTime"); ES2.Save(3, "Save_playerPearl"); });

		Prep.Play("click SailButton", "wait 1", "click PlayButton", "wait 2");
		Assert.Equal(GameController.GameScene.Menu_FuelEmpty, GameController._currentGameScene);
		Prep.Play("click YesButton", "wait 2");

		Assert.Equal(5, ES2.Load<int>("Save_playerFuel"));
		Assert.Equal(0, ES2.Load<int>("Save_playerPearl"));
		Assert.Equal(GameController.GameScene.Menu_FishingSite, GameController._currentGameScene);
		Assert.Equal("Town", Application.loadedLevelName);
		Check.NoErrors();
	}

	[Fact]
	public void J12_FuelComesBackOneEveryFiveMinutesUpToFive()
	{
		// 650 seconds = 2 × 300 + 50, so fuel shows 2 with 250 s (04:10) to the next one. Waiting
		// 270 s more passes that mark, giving 3.
		Prep.Town("fuel-timer", () => { ES2.Save(0, "Save_playerFuel"); ES2.Save(Prep.Now - 650, "Save_playerLastTime"); });
		Assert.Equal(2, PlayerProgressionData.Instance.Playerfuel);
		Assert.StartsWith("04:", Prep.Text("FuelTimerText"));
		Prep.Play("wait 270");
		Assert.Equal(3, PlayerProgressionData.Instance.Playerfuel);

		// 3600 seconds are twelve five-minute steps, capped at 5, so the timer reads MAX.
		Prep.Town("fuel-full", () => { ES2.Save(1, "Save_playerFuel"); ES2.Save(Prep.Now - 3600, "Save_playerLastTime"); });
		Assert.Equal(5, PlayerProgressionData.Instance.Playerfuel);
		Assert.Equal("MAX", Prep.Text("FuelTimerText"));
		Check.NoErrors();
	}

	[Fact]
	public void J12_FewPearlsLeadToTheShopAndExitEndsTheQuestInTown()
	{
		// Two pearls are one short of the three a refill costs, so Yes opens the shop and fuel and
		// pearls are left as they were.
		Prep.Town("fuel-shop", () => { ES2.Save(0, "Save_playerFuel"); ES2.Save(Prep.Now, "Save_playerLastTime"); ES2.Save(2, "Save_playerPearl"); });
		Prep.Play("click SailButton", "wait 1", "click PlayButton", "wait 2", "click YesButton", "wait 2");
		Assert.Equal(GameController.GameScene.Town_Shop, GameController._currentGameScene);
		Assert.Equal((0, 2), (PlayerProgressionData.Instance.Playerfuel, PlayerProgressionData.Instance.PlayerPearl));

		QuestGenerator.Instance.CurrentQuest = 10;
		// The fuel-empty menu is opened directly, with quest 10 set, so its exit can be checked to
		// return to the Town and clear the quest to 0.
		EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_FuelEmpty);
		Prep.Play("click FuelEmpty/FrameTemplate/ExitButton", "wait 2");
		Assert.Equal(GameController.GameScene.Town, GameController._currentGameScene);
		Assert.Equal(0, QuestGenerator.Instance.CurrentQuest);
		Check.NoErrors();
	}
}
