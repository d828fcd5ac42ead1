// J03, J04: the scripted Ocean tutorial from a fresh start to the Town, the first quest runs' scripts, and the one-off tutorials of the Town menus, the workshop, the chests and the aquarium.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class TutorialTests
{
	static string Folder(string name) { return Path.Combine(Path.GetTempPath(), "fishing-tests", name); }

	/// <summary>A player at the progression state, its Town event not seen yet, with the keys save writes; the start into the Town.</summary>
	static string StartInTown(string name, int state, Action save = null)
	{
		string folder = Folder(name);
		Host.Start(folder, true);
		ES2.Save(state, "Save_PlayerTutorialState");
		save?.Invoke();
		Host.Start(folder, false);
		Play("wait 3");
		return folder;
	}

	static void Play(params string[] lines)
	{
		foreach (string line in lines) Host.Execute(line);
	}

	static bool OnScreen(string name) { return Host.FindOnScreen(name) != null; }

	/// <summary>Waits until the control shows (or the time runs out).</summary>
	static bool WaitFor(string name, float seconds = 90f)
	{
		for (float t = 0f; t < seconds && !OnScreen(name); t += 0.5f) Host.Execute("wait 0.5");
		return OnScreen(name);
	}

	static IEnumerable<object> TutorialSteps() { return Analytics.RecordedEvents.Where(e => e.Name == "Complete_tutorial").Select(e => e.Data["Tutorial_Step"]); }

	[Fact]
	public void J03_AFreshPlayerTapsThroughTheOceanTutorialAndReachesTheTownOneStateOnWithItsRod()
	{
		Host.Start(Folder("j03"), true);
		Play("wait 3");
		Assert.Contains("Text: Tutorial 0-1 (tap DialogButton)", Host.Execute("show"));
		Assert.Equal("TapToStart can't be tapped now", Host.Execute("click TapToStart"));
		Play("click DialogButton", "click TapToStart");
		Assert.True(WaitFor("HookButton"));
		Play("wait 5");
		Assert.True(OnScreen("HookButton"));
		Assert.Equal(0f, Time.timeScale);
		Play("click HookButton", "wait 3", "press ReelButton");
		for (int i = 0; i < 60 && !OnScreen("DialogButton"); i++) Play("wait 2", "release ReelButton", "press ReelButton");
		Assert.Contains("Text: Tutorial 0-5 (tap DialogButton)", Host.Execute("show"));

		Play("click DialogButton", "wait 3");

		Assert.Equal("Town", Application.loadedLevelName);
		Assert.Contains("DialogText: Dialog 1-1", Host.Execute("show"));
		Assert.Equal(1, ES2.Load<int>("Save_PlayerTutorialState"));
		Assert.Equal(new List<string> { "D1", "D1" }, ES2.LoadList<string>("Save_InventoryRodId"));
		Assert.Equal(new object[] { "Tap button to hook", "Caught first fish" }, TutorialSteps());
		Check.NoErrors();
	}

	/// <summary>The quest runs of states 1 and 3 from the Town Hall: state 3's script shows as the Ocean opens and holds the cast
	/// until its dialog is tapped; state 1's waits for the battle, which it holds.</summary>
	[Theory]
	[InlineData(3, 4, "Time limit intro")]
	[InlineData(1, 2, null)]
	public void TheFirstQuestRunsShowTheirScriptAtItsTrigger(int state, int quest, string step)
	{
		StartInTown("quest-script-" + state, state);
		Play("click DialogButton", "click HighlightButton", "click Quest" + quest + "/NPCButton", "click NextButton", "click NextButton", "click PlayButton");
		int townSteps = TutorialSteps().Count();
		Play("wait 4");
		Assert.Equal("Ocean", Application.loadedLevelName);
		if (step == null)
		{
			Assert.DoesNotContain("Text: Tutorial", Host.Execute("show"));
			Play("click TapToStart");
			Assert.True(WaitFor("HookButton"));
			Play("click HookButton", "wait 3");
			Assert.Equal(0f, Time.timeScale);
		}
		else Assert.Equal("TapToStart can't be tapped now", Host.Execute("click TapToStart"));
		Assert.Contains("Text: Tutorial " + state + "-1 (tap DialogButton)", Host.Execute("show"));
		Play("click DialogButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("Text: Tutorial", Host.Execute("show"));
		Assert.Equal(step == null ? new object[0] : new object[] { step }, TutorialSteps().Skip(townSteps));
		Check.NoErrors();
	}

	/// <summary>A tutorial step's reward "0-rodId" gives the rod and also consumes the step after it; "NONE" gives nothing.</summary>
	[Theory]
	[InlineData("0-C1", 2, 1)]
	[InlineData("NONE", 1, 0)]
	public void ARewardStepGivesItsRodAndSkipsTheNextStep(string reward, int rods, int stepAfter)
	{
		Host.Start(Folder("tutorial-reward"), true, 8, 0);
		Engine.LoadLevelNow("Ocean");
		Play("wait 1");
		OceanEventManager.TutorialItem[] steps = new OceanEventManager.TutorialItem[3];
		for (int i = 0; i < steps.Length; i++)
		{
			steps[i] = (OceanEventManager.TutorialItem)Activator.CreateInstance(typeof(OceanEventManager.TutorialItem), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { 0 }, null);
			steps[i]._type = OceanEventManager.OCEAN_EVENT_TYPE.WAIT;
		}
		steps[0]._isGiveReward = true;
		steps[0]._rewardId = reward;
		TutorialItems script = new GameObject("Script").AddComponent<TutorialItems>();
		script._items = steps;
		OceanEventManager tutorial = OceanEventManager.Instance;
		tutorial.SetTutorialItem(script);
		tutorial._tutorialState = -1;

		tutorial.ForceTutorial();

		Assert.Equal(rods, InventoryRodData.Instance.items.Count);
		Assert.Equal(stepAfter, tutorial._tutorialState);
		Check.NoErrors();
	}

	/// <summary>The fishing-site menu's tutorials: the site at state 6, the boosters at state 8 (3000 gold a step, two Gloves
	/// and a Burning Spear bought).</summary>
	[Theory]
	[InlineData(6, "Save_nFishingSiteTutorial", "Free fishing tutorial", 0, "click TutorialSiteButton", "click TutorialPlayButton")]
	[InlineData(8, "Save_nBoosterTutorial", "Item use intro", 11500, "click BoostTutorialDialog", "click TutorialGlovesButton", "click TutorialGlovesButton", "click TutorialSpearButton", "click TutorialBoostPlayButton")]
	public void J04_TheFishingSiteMenuTutorialsShowOnceAtTheirStateAndSaveTheirFlag(int state, string flag, string step, int gold, params string[] taps)
	{
		string save = Folder("site-tutorial-" + state);
		Host.Start(save, true, state);
		Play("wait 3", "click SailButton", "wait 3");
		Play(taps);
		Play("wait 3");

		Assert.Equal("Ocean", Application.loadedLevelName);
		Assert.Equal(1, ES2.Load<int>(flag));
		Assert.Equal(gold, PlayerProgressionData.Instance.PlayerGold);
		Assert.Equal(state == 8 ? (2, 1) : (0, 0), (InventoryItemsData.Instance.GetInventoryItem(2).qty, InventoryItemsData.Instance.GetInventoryItem(1).qty));
		Assert.Equal(new object[] { step }, TutorialSteps());
		Assert.False(GameController._onTutorial);
		Host.Start(save, false);
		Play("wait 3", "click SailButton", "wait 3");
		Assert.False(OnScreen(taps[0].Substring(6)));
		Check.NoErrors();
	}

	[Fact]
	public void J04_TheEquipTutorialShowsAtState4WithASecondRodAndTheRodItEquipsIsSaved()
	{
		StartInTown("equip-tutorial", 4);
		Play("click DialogButton", "click HighlightButton", "click ExitButton", "wait 1", "click InventoryButton", "wait 2");
		Play("click TutorialRodButton", "click TutorialEquipButton", "wait 1", "click TutorialBackButton");

		Assert.Equal(new List<bool> { false, true }, ES2.LoadList<bool>("Save_InventoryRodEquipped"));
		Assert.Equal("D2", ES2.LoadList<string>("Save_InventoryRodId")[1]);
		Assert.Equal(1, ES2.Load<int>("Save_EquipmentTutorial"));
		Assert.Equal(new object[] { "Equip Tutorial" }, TutorialSteps());
		Play("click Inventory/FrameTemplate/ExitButton", "wait 1", "click InventoryButton", "wait 2");
		Assert.False(OnScreen("TutorialRodButton"));
		Check.NoErrors();
	}

	/// <summary>State 2: three old rods enhance the player's rod, then the quest 3 run, whose Ocean script opens on the bait.</summary>
	[Fact]
	public void J04_TheEnhanceTutorialGivesThreeRodsToEnhanceWithThenSailsToItsQuest()
	{
		string save = StartInTown("enhance-tutorial", 2);
		Play("click DialogButton", "click HighlightButton", "wait 1", "click SailButton", "click WorkshopButton", "wait 2");
		Play("click EnhanceTutorialDialog", "wait 7", "click TutorialRod1Button", "click TutorialRod2Button", "click TutorialRod3Button", "click TutorialRod4Button", "click TutorialEnhanceButton", "wait 6");
		Assert.Equal(1, ES2.Load<int>("Save_enhanceTutorial"));
		Assert.Equal(new List<string> { "D1" }, ES2.LoadList<string>("Save_InventoryRodId"));
		Assert.Equal(new List<int> { 2 }, ES2.LoadList<int>("Save_InventoryRodLevel"));

		Play("click TutorialGoToSeaButton", "wait 4");

		Assert.Equal("Ocean", Application.loadedLevelName);
		Assert.Equal(3, ES2.Load<int>("Save_currentQuests"));
		Assert.Contains("Text: Tutorial 2-1 (tap DialogButton)", Host.Execute("show"));
		Assert.Equal(new object[] { "Enhance_rod", "Bait Intro " }, TutorialSteps());
		Check.NoErrors();
	}

	/// <summary>As coded, state 5 saves the fuse tutorial's flag and shows nothing (UIWorkshop).</summary>
	[Fact]
	public void J04_AtState5TheWorkshopSavesTheFuseFlagWithoutShowingItsTutorial()
	{
		Host.Start(Folder("fuse-tutorial"), true, 5);
		Play("wait 3", "click SailButton", "click WorkshopButton", "wait 2");
		Assert.Equal(GameController.GameScene.Town_WorkShop, GameController._currentGameScene);
		Assert.Equal(1, ES2.Load<int>("Save_fuseTutorial"));
		Assert.False(OnScreen("FuseTutorialDialog"));
		Check.NoErrors();
	}

	/// <summary>After quest 11: a golden chest, whose draw is rod D2; the back key then works, and the chests open without it, in a new session too.</summary>
	[Fact]
	public void J04_TheGoldChestTutorialAfterQuest11GivesAChestThatDrawsD2()
	{
		Host.Start(Folder("gold-tutorial"), true, 11);
		ES2.Save(11, "Save_lastQuestSelect");
		ES2.Save(new List<int> { 11 }, "Save_QuestCompleteList");
		Host.Start(Folder("gold-tutorial"), false);
		Play("wait 3", "click SailButton", "click GachaButton", "wait 6", "click TutorialGoldChestButton", "wait 4", "click CloseRodButton", "wait 1", "click GoldTutorialDialog");

		Assert.Equal(new List<string> { "D1", "D2" }, ES2.LoadList<string>("Save_InventoryRodId"));
		Assert.Equal(0, PlayerProgressionData.Instance.PlayerGold);
		Assert.Equal(1, ES2.Load<int>("Save_nGachaTutorial"));
		Assert.Equal(new object[] { "Collect golden chest" }, TutorialSteps());
		Play("key Escape", "wait 1");
		Assert.Equal(GameController.GameScene.Town, GameController._currentGameScene);
		Host.Start(Folder("gold-tutorial"), false);
		Play("wait 3", "click SailButton", "click GachaButton", "wait 6");
		Assert.False(OnScreen("TutorialGoldChestButton"));
		Check.NoErrors();
	}

	/// <summary>After quest 17 the free chest is opened for the player; the last tap closes the tutorial, then starts its empty
	/// line on the closed object, which Unity refuses with a logged error (GachaTutorial.OnClick, as coded).</summary>
	[Fact]
	public void J04_TheDailyChestTutorialAfterQuest17OpensTheFreeChest()
	{
		Host.Start(Folder("daily-tutorial"), true, 14);
		ES2.Save(17, "Save_lastQuestSelect");
		ES2.Save(new List<int> { 17 }, "Save_QuestCompleteList");
		Host.Start(Folder("daily-tutorial"), false);
		Play("wait 3", "click SailButton", "click GachaButton", "wait 2", "click TutorialFreeChestButton", "wait 6", "click CloseItemButton", "click DailyTutorialDialog", "click DailyTutorialDialog");

		Assert.Single(Analytics.RecordedEvents, e => e.Name == "Initiate chest" && (string)e.Data["Chest Type"] == "Free Gacha");
		Assert.Equal(1, ES2.Load<int>("Save_nGachaTutorial"));
		Assert.False(OnScreen("DailyTutorialDialog"));
		Play("key Escape", "wait 1");
		Assert.Equal(GameController.GameScene.Town, GameController._currentGameScene);
		Assert.Equal(new[] { "Coroutine couldn't be started because the game object 'DailyGachaTutorial' is inactive!" }, Engine.Errors);
	}

	/// <summary>The aquarium's help pages turn with taps and close; the code keeps no flag, so each visit shows them.</summary>
	[Fact]
	public void J04_TheAquariumHelpPagesTurnAndCloseAtEachVisit()
	{
		string save = Folder("aquarium-tutorial");
		Host.Start(save, true, 14);
		for (int visit = 0; visit < 2; visit++)
		{
			Host.Start(save, false);
			Play("wait 3", "click SailButton", "click AquariumButton", "wait 3");
			Assert.Contains("DialogText: Welcome to the aquarium", Host.Execute("show"));
			for (int page = 1; page < 8; page++) Play("click AquariumTutorialDialog");
			Assert.Contains("DialogText: Try to catch as many aquarium fishes", Host.Execute("show"));
			Play("click AquariumTutorialDialog");
			Assert.False(OnScreen("AquariumTutorialDialog"));
		}
		Check.NoErrors();
	}
}
