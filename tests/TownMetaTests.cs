// J39-J45 in the Town: encyclopedia, cat achievements, town life, settings, saving and reset, analytics, debug tools.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

/// <summary>
/// Most tests make a save folder with SavedPlayer and seed extra keys with ES2. They boot it with
/// Host.Start(save, false), then drive the Town with Host commands. Results are read from saved
/// keys or the game's singletons, and restarts use Engine.Quit followed by another Host.Start.
/// </summary>
public class TownMetaTests
{
	/// <summary>A fresh save folder holding a player past the story (state 14 done), ready for more keys; Host.Start(save, false) then boots it into the Town.</summary>
	internal static string SavedPlayer(string name)
	{
		string save = Path.Combine(Path.GetTempPath(), "fishing-tests", name);
		// Starting with true comes first, and the later ES2.Save calls write into that folder.
		// Saving 14 as both the reached and the completed state puts the player past the story.
		Host.Start(save, true);
		ES2.Save(14, "Save_PlayerTutorialState");
		ES2.Save(14, "Save_PlayerTutorialStateComplete");
		return save;
	}

	static string Play(params string[] lines)
	{
		// Runs the commands in order and joins their outputs with newlines, so one Contains check
		// covers all of them.
		return string.Join("\n", lines.Select(Host.Execute));
	}

	[Fact]
	public void TheEncyclopediaShowsTheCaughtFishWithTheirBestWeightByCategory()
	{
		string save = SavedPlayer("encyclopedia");
		// The two lists are parallel: fish 11 has a best of 1.5 kg and fish 10011 a best of 2.25
		// kg.
		ES2.Save(new List<int> { 11, 10011 }, "EncyclopediFishes");
		ES2.Save(new List<float> { 1.5f, 2.25f }, "EncyclopediWeight");
		Host.Start(save, false);

		string pelagic = Play("wait 3", "click FishclopediaButton", "show");
		// Two presses of the type button reach the aquarium category.
		string aquarium = Play("click FishTypeButton", "click FishTypeButton", "click 1001-1", "show");

		Assert.Contains("FishType: PELAGIC FISH", pelagic);
		Assert.Contains("FishName: Fish 1-1", pelagic);
		// Uncaught fish show ??? in place of a name.
		Assert.Contains("FishName: ???", pelagic);
		Assert.Contains("MaxWeight: 1.5 kg", pelagic);
		Assert.Contains("FishType: AQUARIUM FISH", aquarium);
		Assert.Contains("MaxWeight: 2.25 kg", aquarium);
		Check.NoErrors();
	}

	[Fact]
	public void ANewFishIsSavedAndOnlyAHeavierCatchRaisesItsBestWeight()
	{
		Host.Start(Path.Combine(Path.GetTempPath(), "fishing-tests", "encyclopedia-rules"), true);
		// Weights 1, 3, 2: the 3 kg catch raises the best, and the later 2 kg does not lower it.
		// AddFish(4, 2, …) is stored as the single id 42.
		foreach (float weight in new[] { 1f, 3f, 2f }) EncyclopediaSave.Instance.AddFish(4, 2, weight);

		Assert.Equal(new List<int> { 42 }, ES2.LoadList<int>("EncyclopediFishes"));
		Assert.Equal(new List<float> { 3f }, ES2.LoadList<float>("EncyclopediWeight"));
		// Sub-species 1 of fish 4 was never added, so it is not found.
		Assert.False(EncyclopediaSave.Instance.FindFish(4, 1));
	}

	[Fact]
	public void APlayedSiteReachesTheSitesGoalAndTheCatPays1000GoldAndPicksANewGoal()
	{
		string save = SavedPlayer("achievements");
		// Achievement 1 is selected with goal 3 and amount 2, one site short of its goal.
		ES2.Save(1, "ACHIEVEMENT_SELECT");
		ES2.Save(new List<int> { 20, 3 }, "ACHIEVEMENT_GOAL");
		ES2.Save(new List<int> { 0, 2 }, "ACHIEVEMENT_AMOUNT");
		Host.Start(save, false);

		Assert.Contains("explore 3 or more sites", Play("wait 3", "click AchievementButton", "show"));
		// Sailing to a site adds the missing site, making 3 of 3.
		Play("click AchievementCloseButton", "click SailButton", "click PlayButton", "wait 1.5");
		Assert.Equal(new List<int> { 0, 3 }, ES2.LoadList<int>("ACHIEVEMENT_AMOUNT"));
		Check.NoErrors();
		// The reward shows on the next boot, when the achievement screen is opened: 1000 gold and
		// both amounts cleared.
		Host.Start(save, false);
		string shown = Play("wait 3", "click AchievementButton", "show");

		Assert.Contains("DialogText: Thank you very much for your help.", shown);
		Assert.Equal(1000, PlayerProgressionData.Instance.PlayerGold);
		Assert.Equal(new List<int> { 0, 0 }, ES2.LoadList<int>("ACHIEVEMENT_AMOUNT"));
		Check.NoErrors();
	}

	[Fact]
	public void ACaughtFishReachesTheFishGoalWhichPaysAGoldenChestAndNewGoalsFallInTheirRanges()
	{
		string save = SavedPlayer("achievement-rules");
		ES2.Save(0, "ACHIEVEMENT_SELECT");
		ES2.Save(new List<int> { 10, 3 }, "ACHIEVEMENT_GOAL");
		ES2.Save(new List<int> { 9, 0 }, "ACHIEVEMENT_AMOUNT");
		Host.Start(save, false);

		Assert.Contains("AchievementProgressText: 9/10", Play("wait 3", "show"));
		// Called directly in place of a catch: 9 + 1 reaches the goal of 10.
		AchievementManager.Instance.UpdateAchievement(AchievementManager.ACHIEVEMENT_TYPE.CAUGHT_FISH, 1);   // what a catch in the Ocean adds
		Play("click AchievementButton");

		// The fish goal pays one common chest.
		Assert.Equal(1, GachaInventory.Instance.QtyCommon);
		List<int> goals = ES2.LoadList<int>("ACHIEVEMENT_GOAL");
		// After the reward, the new fish goal lies in 10 to 59 and the new site goal in 3 to 9.
		Assert.InRange(goals[0], 10, 59);
		Assert.InRange(goals[1], 3, 9);
		Check.NoErrors();
	}

	[Fact]
	public void TheTownsNpcsWalkBetweenCheckpointsAndTwoOfThemOpenTheEncyclopediaAndLiveOps()
	{
		string save = SavedPlayer("town-life");
		Host.Start(save, false);
		Play("wait 3");
		// Only children of TownNPCs that carry NPCFaceChange are tracked, five of them.
		Transform[] npcs = GameObject.Find("TownNPCs").GetComponentsInChildren<NPCFaceChange>().Select(n => n.transform).ToArray();
		Vector3[] start = npcs.Select(n => n.position).ToArray();

		Play("wait 10");

		Assert.Equal(new[] { "NPC2", "NPC8", "NPC9", "NPC10", "NPC11" }, npcs.Select(n => n.name));
		// At least three of the five must have moved during the ten seconds.
		Assert.True(npcs.Where((npc, i) => npc.position != start[i]).Count() >= 3);
		Assert.Contains("FishType: PELAGIC FISH", Play("click NPC2/IconButton", "show"));
		// NPC2 opens the encyclopedia and NPC8 opens the live-ops menu.
		Play("click ExitButton", "wait 1", "click NPC8/IconButton");
		Assert.Equal(GameController.GameScene.Menu_LiveOps, GameController._currentGameScene);
		Check.NoErrors();
	}

	[Fact]
	public void TheSoundAndMusicTogglesMuteTheirAudioCategoriesAndAreKeptAfterARestart()
	{
		string save = SavedPlayer("settings");
		Host.Start(save, false);

		Play("wait 3", "click SettingsButton", "click SoundButton", "click MusicButton", "click ExitButton");
		// Quitting and resetting AudioController drops its in-memory volumes. The zero volumes
		// after the new boot can therefore only come from the saved settings.
		Engine.Quit();
		AudioController.Reset();
		Host.Start(save, false);

		Assert.False(ES2.Load<bool>("_onSoundSettings"));
		foreach (string category in new[] { "Sfx_Fishing", "Sfx_UI", "SFX VOICE OVER", "MusicOcean", "MusicTown" })
			Assert.Equal(0f, AudioController.GetCategoryVolume(category));
		Play("wait 3", "click SettingsButton", "click MusicButton");
		// Turning music back on restores the music categories to 100, while sound effects stay at
		// 0.
		Assert.Equal((0f, 100f), (AudioController.GetCategoryVolume("Sfx_UI"), AudioController.GetCategoryVolume("MusicTown")));
		Check.NoErrors();
	}

	[Fact]
	public void ProgressSurvivesARestartAndTheResetButtonWipesItSoTheGameStartsOver()
	{
		string save = SavedPlayer("save-load");
		Host.Start(save, false);
		Play("wait 3");
		// Each change goes through the game's own API, so it is saved as it would be in play.
		PlayerProgressionData.Instance.AddPlayerGold(500, "Reward Aquarium");
		PlayerProgressionData.Instance.AddPlayerPearl(7, "Aquarium Reward");
		// AddFuel(-2) subtracts: from the 5 the player starts with, 3 remains, which is checked
		// after the restart.
		PlayerProgressionData.Instance.AddFuel(-2);
		InventoryRodData.Instance.AddData("C1");
		InventoryItemsData.Instance.AddItem(3, 2);
		QuestGenerator.Instance.ForceAddcompleteQuestList(5);
		AquariumFishes.Instance.AddFishes(0, 1001, 1);
		EncyclopediaSave.Instance.AddFish(1001, 1, 2f);
		Engine.Quit();

		Host.Start(save, false);
		Play("wait 3");
		Assert.Equal("Town", Application.loadedLevelName);
		// State 14 is the one SavedPlayer seeded.
		Assert.Equal((500, 7, 3, 14), (PlayerProgressionData.Instance.PlayerGold, PlayerProgressionData.Instance.PlayerPearl, PlayerProgressionData.Instance.Playerfuel, PlayerProgressionData.Instance.EventProgressionState));
		Assert.Equal(new[] { "D1", "C1" }, InventoryRodData.Instance.items.Select(r => r.rodId));
		Assert.Equal(2, InventoryItemsData.Instance.GetInventoryItem(3).qty);
		Assert.True(QuestGenerator.Instance.GetQuestComplete(5));
		Assert.Equal(1, AquariumFishes.Instance.GetFishCount());
		Assert.True(EncyclopediaSave.Instance.FindFish(1001, 1));

		// After the reset the game starts over: the boot lands in the Ocean at state 0, with no
		// gold and no aquarium fish.
		Play("click SettingsButton", "click ResetButton");
		Engine.Quit();
		Host.Start(save, false);
		Play("wait 3");
		Assert.Equal("Ocean", Application.loadedLevelName);
		Assert.Equal((0, 0), (PlayerProgressionData.Instance.PlayerGold, PlayerProgressionData.Instance.EventProgressionState));
		Assert.Equal(0, AquariumFishes.Instance.GetFishCount());
		Check.NoErrors();
	}

	[Fact]
	public void EachAnalyticsEventReachesBothServicesAndTheFileAndQuittingRecordsTheSessionAndItsPlayTime()
	{
		string save = SavedPlayer("analytics");
		Host.Start(save, false);

		Play("wait 3", "click SettingsButton");
		Engine.Quit();

		string[] events = { "Initiate_session", "Feature_Scene", "Finish_session" };
		// The three session events must appear in this order, judged by each one's first
		// occurrence.
		Assert.Equal(events, Analytics.RecordedEvents.Select(e => e.Name).Where(events.Contains).Distinct());
		// Every event sent to Unity Analytics is also sent, in the same order, to the Amazon
		// mobile analytics manager.
		Assert.Equal(Analytics.RecordedEvents.Select(e => e.Name), Amazon.MobileAnalytics.MobileAnalyticsManager.MobileAnalyticsManager.RecordedEvents.Select(e => e.EventType));
		string file = File.ReadAllText(Path.Combine(save, "AnalyticsData.txt"));
		// Records in the file are split on three newlines followed by "Analytics ", and the first
		// line of each piece is taken as its event name.
		IEnumerable<string> written = file.Split("\n\n\nAnalytics ").Select(record => record.Split('\n')[0]);
		Assert.Equal(Analytics.RecordedEvents.Select(e => e.Name), written.TakeLast(Analytics.RecordedEvents.Count));
		// The file ends with the finish-session record and the fuel left.
		Assert.EndsWith("Analytics Finish_session\nFuel remaining = 5", file);
		Assert.True(ES2.Load<double>("Save_Minutes_Playing") > 0);
		Check.NoErrors();
	}

	[Fact]
	public void InADebugBuildKeyXAndTheDebugPanelChangeAchievementsProgressionLevelsFuelAndJumpToTheOcean()
	{
		string save = SavedPlayer("debug");
		// Fuel starts at 1, so setting it to the maximum shows as a change to 5.
		ES2.Save(1, "Save_playerFuel");
		Host.Start(save, false);
		Play("wait 3", "click SettingsButton");
		// Without the debug flag, the settings screen has no debug button.
		Assert.Null(Host.FindOnScreen("DebugButton"));

		Host.Start(save, false, debug: true);
		Play("wait 3", "key X", "click SettingsButton", "click DebugButton", "click AddStateEventProgressionButton", "click UnlockRodsButton",
			"click AddPlayerLevelButton", "click SetFuelToTheMaxButton", "click AddCurrentRodLevelButton", "click ResetSelectedQuestButton");

		// Together, the key and the buttons give achievement amounts of 10 and 10. They also move
		// the state from 14 to 15 while the completed state stays 14, set player level 2, fuel 5,
		// rod level 2 and quest 1.
		Assert.Equal(new List<int> { 10, 10 }, ES2.LoadList<int>("ACHIEVEMENT_AMOUNT"));
		Assert.Equal((15, 14), (ES2.Load<int>("Save_PlayerTutorialState"), ES2.Load<int>("Save_PlayerTutorialStateComplete")));
		Assert.Equal((10, 10), (ES2.Load<int>("save_lastloc"), ES2.Load<int>("save_lastsite")));
		Assert.Equal((2, 5, 2, 1), (PlayerProgressionData.Instance.PlayerLevel, ES2.Load<int>("Save_playerFuel"), InventoryRodData.Instance.GetEquippedData().level, QuestGenerator.Instance.CurrentQuest));
		Play("click ResetToOceanButton", "wait 3");
		Assert.Equal("Ocean", Application.loadedLevelName);
		Play("key Escape", "click DebugButton", "click ResetToTownButton", "wait 3");
		Assert.Equal("Town", Application.loadedLevelName);
	}

	[Fact]
	public void AfterATownEventTheDebugPanelsForcedRestartPlaysTheNextStatesEventFromItsFirstLine()
	{
		string save = Path.Combine(Path.GetTempPath(), "fishing-tests", "debug-event");
		// Started fresh at state 1, the Town's story event is stepped through to its end. The
		// debug panel then moves the state to 2 and forces the event to restart.
		Host.Start(save, true);
		ES2.Save(1, "Save_PlayerTutorialState");
		Host.Start(save, false, debug: true);
		Play("wait 3", "click DialogButton", "click HighlightButton", "wait 1", "click ExitButton", "wait 1", "click SettingsButton", "click DebugButton",
			"click AddStateEventProgressionButton", "click ForceRestartEventButton", "wait 2");

		// The restarted event must open at its first line.
		Assert.Contains("DialogText: Dialog 2-1", Play("show"));
		Check.NoErrors();
	}

	[Fact]
	public void TheDebugResetReseedsTheFirstRodAndProgressionAndRestartsFromTheStartScene()
	{
		string save = SavedPlayer("debug-reset");
		Host.Start(save, false, debug: true);
		// Getting every rod and then resetting must still leave only D1, at state 0, back in the
		// Ocean.
		Play("wait 3", "click SettingsButton", "click DebugButton", "click GetAllRodInInventoryButton", "click ResetGameButton", "wait 3");

		Assert.Equal("Ocean", Application.loadedLevelName);
		Assert.Equal(0, ES2.Load<int>("Save_PlayerTutorialState"));
		Assert.Equal(new[] { "D1" }, InventoryRodData.Instance.items.Select(r => r.rodId));
		Check.NoErrors();
	}
}
