// The end of a run (J20-J24): the catch display, the result screen and its rewards, the bait offer, the rods' level-up, pause and leaving.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;
using static OceanFishingTests;

public class OceanRunTests
{
	/// <summary>
	/// Reads the game's static current scene on each access, so asserts and WaitFor conditions see
	/// the scene at that moment rather than a copy taken earlier.
	/// </summary>
	static GameController.GameScene Screen { get { return GameController._currentGameScene; } }

	static void Play(params string[] lines) { OceanFishingTests.Play(lines); }

	/// <summary>A fresh save at the progression (its Town event seen) holding what save writes, then the start in Town.</summary>
	internal static void StartInTown(string name, int progression, Action save = null)
	{
		// FreshSave deletes any earlier folder of this name and points the persistent data path at
		// it, so the save callback below writes into an empty save.
		string folder = Check.FreshSave(name);
		// The seeding runs after the folder is set and before Host.Start, so the keys it writes
		// are what the game loads; a null callback leaves the save empty.
		save?.Invoke();
		Host.Start(folder, false, progression);
		Play("wait 3");
	}

	/// <summary>A quest accepted at the Town Hall and played (by default quest 6: two fish 3-1 at location 1, site 3, with 8 bait in 5 minutes).</summary>
	static void StartQuestRun(string name, Action save = null, int progression = 5, int quest = 6)
	{
		StartInTown(name, progression, save);
		// The quest number is appended to the NPC button's path, for example quest 6 gives
		// "Quest6/NPCButton"; the final wait lets the Ocean scene load before the caller acts.
		Play("click SailButton", "click TownHallButton", "click Quest" + quest + "/NPCButton", "click NextButton", "click NextButton", "click PlayButton", "wait 4");
	}

	/// <summary>Catches one fish: the cast, the hook, the instant-kill key K and the final fight's mini-game (after its help the first time).</summary>
	internal static void CatchAFish()
	{
		CastAndHook();
		Play("wait 1", "key K", "wait 1.5");
		// The OK prompt is clicked only when it is on screen, so the same helper serves both a
		// first catch and any later one.
		if (OnScreen("OK")) Play("click OK");
		// The mini-game type is read from the fish target after the fight, when it belongs to the
		// fish just hooked.
		PlayMiniGame(FishManager.FishTarget._QTA_Type);
	}

	/// <summary>Catches fish until the run ends or asks for bait.</summary>
	static void FishUntilTheEnd()
	{
		// The cap of ten catches ends the loop even if the scene stays on the boat; any other
		// scene, such as the result screen or the bait menu, ends it at once.
		for (int n = 0; n < 10 && Screen == GameController.GameScene.OceanBegin; n++)
		{
			CatchAFish();
			// WaitFor's result is ignored here: the loop condition checks the scene again, so a
			// timeout simply ends the loop when the scene is neither of these.
			WaitFor(() => Screen == GameController.GameScene.OceanBegin || Screen == GameController.GameScene.OceanResult, 30f);
		}
	}


	[Fact]
	public void J20_ACatchIsShownThenTheGameReturnsToTheBoatAndChecksTheRun()
	{
		// No quest is accepted, so Sail then Play starts a free run without going through the Town
		// Hall.
		StartInTown("j20", 8);
		Play("click SailButton", "click PlayButton", "wait 4");
		// The handler records every user event action during the catch; it is removed in finally
		// so a failed assert does not leave it on the static event for later tests.
		List<EventManager.EVENT_ACTION> actions = new List<EventManager.EVENT_ACTION>();
		EventManager.UserEventAction record = a => actions.Add(a);
		EventManager.onUserEventActionEvent += record;
		try
		{
			CatchAFish();
			Assert.True(WaitFor(() => Screen == GameController.GameScene.OceanNewResult, 5f));
			// Single also asserts that exactly one fish was added to the player's list.
			PlayerFish caught = PlayerStatusData.Instance._playerFish.Single();
			Fish shown = (Fish)SceneKit.Get(FishManager.Instance, "_fc");
			// Comparing the two tuples checks the fish id and sub id together.
			Assert.Equal((caught.fishId, caught.fishSubId), (shown._id, shown._sub_id));
			Assert.True(WaitFor(() => Screen == GameController.GameScene.OceanBegin, 10f));
		}
		finally { EventManager.onUserEventActionEvent -= record; }
		// Only these two actions are kept, so unrelated actions in between are ignored; the
		// sequence requires the catch first, then the return to the boat, each once.
		Assert.Equal(new[] { EventManager.EVENT_ACTION.FISH_CATCHED, EventManager.EVENT_ACTION.BOAT_AFTER_RESULT },
			actions.Where(a => a == EventManager.EVENT_ACTION.FISH_CATCHED || a == EventManager.EVENT_ACTION.BOAT_AFTER_RESULT));
		Assert.True(OnScreen("TapToStart"));
		Assert.False(OnScreen("PlayAgainButton"));
		Check.NoErrors();
	}

	[Fact]
	public void J21_AQuestWonPaysTheCatchAndItsRewardsAndPlayAgainStartsANewRunForOneFuel()
	{
		StartQuestRun("j21");
		FishUntilTheEnd();
		Assert.Equal(GameController.GameScene.OceanResult, Screen);
		// Each fish's gold is rounded before summing: fish worth 12.6 and 7.6 give 13 + 8 = 21,
		// where rounding the 20.2 total would give 20.
		float gold = PlayerStatusData.Instance._playerFish.Sum(f => Mathf.RoundToInt(f.fishGold));
		int rows = PlayerStatusData.Instance._playerFish.Count;
		// Host.Execute returns this message instead of clicking, which shows the button is refused
		// right after the result appears.
		Assert.Equal("PlayAgainButton can't be tapped now", Host.Execute("click PlayAgainButton"));
		Play("wait 10");

		Assert.Equal(rows + 1, UnityEngine.Object.FindObjectsOfType<FishResultItem>().Length);
		Assert.Equal(gold, ES2.Load<int>("Save_playerGold"));
		Assert.Equal(5, ES2.Load<int>("Save_playerPearl"));
		Assert.Equal(1, ES2.Load<int>("save_questSuccess"));
		Assert.Equal(6, ES2.Load<int>("Save_currentCompletedQuest"));
		Assert.Contains(6, ES2.LoadList<int>("Save_QuestCompleteList"));
		Assert.Contains(3, ES2.LoadList<int>("Save_NPC_Unlocked"));
		Assert.Equal((1, 3), (ES2.Load<int>("save_lastloc"), ES2.Load<int>("save_lastsite")));
		Assert.Equal((object)true, Check.LastEvent("Finish_quest").Data["Quest success"]);
		// The event holds a boxed int, while gold is a boxed float; Equal on objects needs both
		// boxes to hold the same type, hence the cast to int then to float.
		Assert.Equal((object)gold, (float)(int)Check.LastEvent("Finish_run").Data["Gold gained "]);
		Assert.Equal((object)rows, Check.LastEvent("Finish_run").Data["Fish caught "]);

		Play("click PlayAgainButton", "wait 0.5");
		// A second tap half a second after the first is refused.
		Assert.Equal("PlayAgainButton can't be tapped now", Host.Execute("click PlayAgainButton"));
		Play("wait 4");
		Assert.Equal("Ocean", Application.loadedLevelName);
		Assert.Equal(4, ES2.Load<int>("Save_playerFuel"));
		Assert.Equal(8, InGame_UI.Instance._bait);
		Check.NoErrors();
	}

	[Fact]
	public void J21_AQuestFailedIsSavedWithItsIdBackInTownItsNPCSaysTheFailedLinesAndTakingItAgainIsARetry()
	{
		StartQuestRun("j21-fail");
		// Catching nothing for 300 seconds uses up the quest's 5 minutes, which opens the bait
		// menu.
		Play("wait 300");
		Assert.Equal(GameController.GameScene.Menu_BaitEmpty, Screen);
		// Exit turns the offer down, so the run ends on the result screen.
		Play("click ExitButton", "wait 3");

		Assert.Equal(GameController.GameScene.OceanResult, Screen);
		// The saved state is 2 here, against 1 for the quest won above; the dialog below resets it
		// to 0.
		Assert.Equal(2, ES2.Load<int>("save_questSuccess"));
		Assert.Equal(6, ES2.Load<int>("Save_currentCompletedQuest"));
		Assert.Equal((object)false, Check.LastEvent("Finish_quest").Data["Quest success"]);
		Play("click BackToTownButton", "wait 3");
		Assert.Contains("DialogText: Dialog 6 failed", Host.Execute("show"));
		Play("click AfterQuestDialogButton");
		Assert.Equal(0, ES2.Load<int>("save_questSuccess"));
		Assert.Equal(0, ES2.Load<int>("Save_currentQuests"));
		// After the failure dialog the quest is put back among the open quests and no quest is
		// current.
		Assert.Contains(6, ES2.LoadList<int>("Save_openQuests"));
		Play("click SailButton", "click TownHallButton", "click Quest6/NPCButton", "click NextButton", "click NextButton");
		Assert.Equal((object)true, Check.LastEvent("Initiate_quest").Data["Is_a_retry"]);
		Check.NoErrors();
	}

	[Fact]
	public void J22_OutOfTimeYesBuysFiveBaitForThreePearlsAndTheRunGoesOn()
	{
		// The seeded 3 pearls are exactly the offer's price, so the purchase leaves 0.
		StartQuestRun("j22", () => ES2.Save(3, "Save_playerPearl"));
		Play("wait 300");
		Assert.Equal(GameController.GameScene.Menu_BaitEmpty, Screen);
		// The timer reading 0:00 shows the offer was opened by time running out.
		Assert.Contains("TimeText: 0:00", Host.Execute("show"));
		Play("click YesButton");

		// Checked without a wait: the Yes click brings the boat back with the bought bait.
		Assert.Equal(GameController.GameScene.OceanBegin, Screen);
		Assert.Equal(5, InGame_UI.Instance._bait);
		Assert.Equal(0, ES2.Load<int>("Save_playerPearl"));
		Assert.True(OnScreen("TapToStart"));
		Check.NoErrors();
	}

	[Fact]
	public void J23_TheRunsRodGetsItsExpLevelsUpIsSavedAndNextRodClosesTheScreen()
	{
		// One rod, D1 at level 1 with half its EXP, equipped by Rods.
		StartQuestRun("j23", () => TownRodTests.Rods(("D1", 1, 0.5f, 1)));
		FishUntilTheEnd();
		// Read before the 10-second wait, while the usage list still holds the run's rod.
		RodUsageManager.RodUsage used = RodUsageManager.Instance._rodItems.Single();
		Play("wait 10");

		InventoryRodData.InventoryRod rod = InventoryRodData.Instance.GetInventoryRod(used._rodId);
		// Half of level 1's 100 EXP is 50, plus what the run gave, checked to 2 decimals.
		Assert.Equal(50f + used._expGain, InventoryRodData.Instance.GetTotalCurrentEXP(used._rodId), 2);
		Assert.Equal(2, rod.level);
		// The rod is the only one saved, so its level is entry 0.
		Assert.Equal(rod.level, ES2.LoadList<int>("Save_InventoryRodLevel")[0]);
		string screen = Host.Execute("show");
		Assert.Contains("rodLevel: Lv.2", screen);
		Assert.Contains("rodDamage: " + RodModel.Instance.GetRodLevelData(rod.rodId, rod.level).damage, screen);
		Play("click NextRodButton");
		// Next Rod hides the frame, which is checked through its active flag.
		Assert.False(RodLevelUpInGameManager.Instance.transform.Find("FrameTemplate").gameObject.activeSelf);
		Check.NoErrors();
	}

	[Fact]
	public void J24_EscapePausesBackResumesAndBackToTownLoadsTheTownWhoseExitKeyQuits()
	{
		StartInTown("j24", 8);
		Play("click SailButton", "click PlayButton", "wait 4", "key Escape");
		// Pausing sets the time scale to 0, and Back sets it to 1 again.
		Assert.Equal((GameController.GameScene.Pause, 0f), (Screen, Time.timeScale));
		Play("click BackButton");
		Assert.Equal((GameController.GameScene.OceanBegin, 1f), (Screen, Time.timeScale));

		// A phone at 60 fps runs five physics steps in six frames: the back key pressed on the frame
		// without one pauses too.
		Play("wait 1");
		// The probe counts physics steps, so a frame that runs none shows as an unchanged count.
		StepProbe probe = new GameObject("StepProbe").AddComponent<StepProbe>();
		int steps;
		// Step frames until one runs no physics step: at 60 fps with five steps in six frames (a
		// fixed step of 1/50 s), that frame starts the six-frame cycle.
		do { steps = probe.steps; Engine.Step(1f / 60f); } while (probe.steps != steps);
		// Five more frames bring the next frame back to the cycle's frame without a step.
		for (int i = 0; i < 5; i++) Engine.Step(1f / 60f);
		Input.Press(KeyCode.Escape);
		steps = probe.steps;
		Engine.Step(1f / 60f);
		Input.Release(KeyCode.Escape);
		// The unchanged count proves the frame had no physics step, and Pause proves the key was
		// still read there.
		Assert.Equal((steps, GameController.GameScene.Pause), (probe.steps, Screen));
		Play("click BackButton");

		// The settings button also opens the pause screen.
		Play("wait 1", "click SettingsButton");
		Assert.Equal(GameController.GameScene.Pause, Screen);
		Play("click BackToTownButton", "wait 3");
		Assert.Equal("Town", Application.loadedLevelName);
		// In the Town, after Sail, Escape asks the engine to quit instead of pausing.
		Play("click SailButton", "key Escape");
		Assert.True(Engine.QuitRequested);
		Check.NoErrors();
	}

	// ---- the rules and branches these jobs rest on ----

	[Fact]
	public void WithoutAQuestTheResultIsFreeANotCompletedQuestFailsAndQuest15ReplacesNPC7()
	{
		// NPC 7 is seeded as unlocked, with quest 15 played at progression 12.
		StartQuestRun("result-rules", () => ES2.Save(new List<int> { 7 }, "Save_NPC_Unlocked"), 12, 15);
		UIResult result = UnityEngine.Object.FindObjectOfType<UIResult>();
		// The quest outcome is set directly rather than played out; a completed quest 15 gives
		// state 1 and replaces NPC 7 by 6 in the saved list.
		EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.Complete);
		Play("wait 3");
		Assert.Equal(1, result._resultState);
		Assert.Equal(new List<int> { 6 }, ES2.LoadList<int>("Save_NPC_Unlocked"));

		// Quest 15 is set again, so NotCompleted counts as a failed quest (state 2); with quest 0
		// even Fail gives state 0, the free result.
		QuestGenerator.Instance.CurrentQuest = 15;
		EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.NotCompleted);
		Play("wait 3");
		Assert.Equal(2, result._resultState);
		QuestGenerator.Instance.CurrentQuest = 0;
		EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.Fail);
		Play("wait 3");
		Assert.Equal(0, result._resultState);
		Check.NoErrors();
	}

	[Fact]
	public void WithFewerThanThreePearlsTheBaitOfferOpensTheShopWhereGoldBuysAFishingAid()
	{
		// 2 pearls, one short of the offer's 3, and 1000 gold for the shop.
		StartQuestRun("bait-shop", () => { ES2.Save(2, "Save_playerPearl"); ES2.Save(1000, "Save_playerGold"); });
		// The bait menu is opened directly instead of waiting for the timer.
		EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_BaitEmpty);
		Play("click YesButton", "wait 1.5");

		Assert.Equal(GameController.GameScene.Town_Shop, Screen);
		// Bait and pearls are unchanged: the offer sent the player to the shop without selling
		// bait.
		Assert.Equal(8, InGame_UI.Instance._bait);
		Assert.Equal(2, PlayerProgressionData.Instance.PlayerPearl);
		Play("click Item1/BuyButton", "key Escape", "wait 1");
		// The item costs 100 of the 1000 gold, and one unit is now in the saved inventory.
		Assert.Equal((900, 1), (ES2.Load<int>("Save_playerGold"), ES2.LoadList<int>("INV_InventoryItemQTY").Single()));
		// Escape from this shop returns to the bait menu, not to the Town.
		Assert.Equal(GameController.GameScene.Menu_BaitEmpty, Screen);
		Check.NoErrors();
	}

	[Fact]
	public void TheOceansHudOpensTheInventoryAndTheIAPMenuAndEachReturnsToTheRun()
	{
		StartInTown("ocean-menus", 8, () => TownRodTests.Rods(("D1", 1, 0, 1), ("D2", 1, 0, 2)));
		// Rods saves D1 equipped; selecting the second rod and equipping it moves the flag.
		Prep.Play("click SailButton", "click PlayButton", "wait 4", "click InventoryButton", "wait 1", "click Rod1", "click EquipButton", "click Inventory/FrameTemplate/ExitButton", "wait 1");
		Assert.Equal(new[] { false, true }, ES2.LoadList<bool>("Save_InventoryRodEquipped"));
		Assert.Equal(GameController.GameScene.OceanBegin, Screen);

		Play("click GoldButton", "click BuyGold1Button");
		// The purchase is recorded with the unpaid reason, so no payment is made.
		Assert.Equal(("gold_1", Unibiller.UnpaidReason), (Unibiller.PurchaseAttempts.Last().ItemId, Unibiller.PurchaseAttempts.Last().Reason));
		// Quit closes the gold menu and Tap To Start begins the fishing itself.
		Play("click QuitButton", "click TapToStart", "wait 3");
		Assert.Equal(GameController.GameScene.OceanInGame, Screen);
		Check.NoErrors();
	}

	[Fact]
	public void TheLevelUpStepsThroughEachRodUsedAndAMaxedRodShowsItsMaxSign()
	{
		// D1 at level 1 with no EXP, and C1 at level 9 with full EXP.
		StartInTown("rods-used", 8, () => TownRodTests.Rods(("D1", 1, 0f, 1), ("C1", 9, 1f, 2)));
		Play("click SailButton", "click PlayButton", "wait 4");
		// Rod 0 gets two usages and rod 1 one; the level-up still shows one screen per rod, D1
		// first.
		RodUsageManager.Instance.AddRodUsage(0, 100);
		RodUsageManager.Instance.AddRodUsage(1, 50);
		RodUsageManager.Instance.AddRodUsage(0, 50);
		EventManager.ShowRodLevelUpResultMethod();
		Play("wait 3");

		Assert.Contains("rodName: Rod D1", Host.Execute("show"));
		// D1's 100 + 50 EXP passes level 1's 100 to reach level 2; C1 stays at 9, the class
		// maximum.
		Assert.Equal(new List<int> { 2, 9 }, ES2.LoadList<int>("Save_InventoryRodLevel"));
		Play("click NextRodButton", "wait 1");
		Assert.Contains("rodName: Rod C1", Host.Execute("show"));
		Assert.True(OnScreen("NextRodButton"));
		Assert.True(UnityEngine.Object.FindObjectOfType<RodLevelUpAnimation>().maxSign.activeSelf);
		Play("click NextRodButton");
		// After the second rod's screen the button is gone: two rods give two screens, not three.
		Assert.False(OnScreen("NextRodButton"));
		Check.NoErrors();
	}

	[Fact]
	public void BackToTownIsRefusedInBattleEscapeResumesAndTheCompanionLeavesFromTheBoat()
	{
		StartInTown("leave-rules", 8);
		Play("click SailButton", "click PlayButton", "wait 4");
		// A fish is hooked, so the pause happens during the battle.
		CastAndHook();
		Play("key Escape");
		Assert.Equal(GameController.GameScene.Pause, Screen);
		Assert.Contains("can't be tapped", Host.Execute("click BackToTownButton"));
		// Escape on the pause screen resumes the battle.
		Play("wait 1", "key Escape");
		Assert.Equal(GameController.GameScene.OceanBattle, Screen);

		// The fight is left to end on its own within 40 seconds, returning to the boat.
		Assert.True(WaitFor(() => Screen == GameController.GameScene.OceanBegin, 40f));
		// Tapping the companion's balloon from the boat loads the Town.
		Play("wait 1", "click Balloon", "wait 3");
		Assert.Equal("Town", Application.loadedLevelName);
		Check.NoErrors();
	}
}

/// <summary>Counts the physics steps.</summary>
class StepProbe : MonoBehaviour
{
	public int steps;
	/// <summary>
	/// Runs once per physics step, not per frame.
	/// </summary>
	void FixedUpdate() { steps++; }
}
