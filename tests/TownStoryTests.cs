// J05-J09: the Town story events, the Town Hall quests, the return after a quest, chapter progression and quest counters.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

/// <summary>
/// Every test here uses the same town-story folder under the temp path, each starting with
/// Host.Start given true.
/// </summary>
public class TownStoryTests
{
	/// <summary>A saved player at the progression state boots into the Town; save writes the other keys the job starts from.</summary>
	static void StartInTown(int state, System.Action save = null)
	{
		string folder = Path.Combine(Path.GetTempPath(), "fishing-tests", "town-story");
		// The first start, with true, comes before the keys are written; the second, with false,
		// boots on them.
		Host.Start(folder, true);
		ES2.Save(state, "Save_PlayerTutorialState");
		// The extra keys are written after the state, so they can overwrite it.
		save?.Invoke();
		Host.Start(folder, false);
		Host.Execute("wait 3");
	}

	[Fact]
	public void J05TheStoryEventOfTheStatePlaysGivesItsRodAndIsSavedComplete()
	{
		StartInTown(4);
		// The rod count is taken before the event so the check below sees exactly one rod added.
		int rods = InventoryRodData.Instance.items.Count;

		Assert.Contains("DialogText: Dialog 4-1", Host.Execute("show"));
		Host.Execute("click DialogButton");
		Assert.Contains("DialogText: Dialog 4-2", Host.Execute("show"));
		// After the event's two dialogs, HighlightButton leads into the Town Hall with quest 5 on
		// offer.
		Host.Execute("click HighlightButton");

		Assert.Equal(GameController.GameScene.Town_Hall, GameController._currentGameScene);
		Assert.NotNull(Host.FindOnScreen("Quest5/NPCButton"));
		Assert.Equal("D2", InventoryRodData.Instance.items.Last().rodId);
		Assert.Equal(rods + 1, InventoryRodData.Instance.items.Count);
		Assert.Equal(4, ES2.Load<int>("Save_PlayerTutorialStateComplete"));
		Check.NoErrors();
	}

	[Fact]
	public void J06AStoryQuestAcceptedAtTheTownHallIsSavedAndOpensItsFishingSite()
	{
		StartInTown(3);
		Host.Execute("click DialogButton");
		Host.Execute("click HighlightButton");

		// An empty reply means the tap reached the NPC with no message.
		Assert.Equal("", Host.Execute("click Quest4/NPCButton"));
		Host.Execute("click NextButton");
		// After the first NextButton the label reads ACCEPT; the second tap accepts quest 4.
		Assert.Contains("Label: ACCEPT", Host.Execute("show"));
		Host.Execute("click NextButton");

		Assert.Equal(GameController.GameScene.Menu_FishingSite, GameController._currentGameScene);
		Assert.Equal(4, ES2.Load<int>("Save_currentQuests"));
		Assert.Equal(2, ES2.Load<int>("save_currentSite"));
		Assert.Contains(Analytics.RecordedEvents, e => e.Name == "Initiate_quest" && (string)e.Data["Quest_name"] == "4");
		// A first acceptance is recorded with Is_a_retry false.
		Assert.Equal((object)false, Check.LastEvent("Initiate_quest").Data["Is_a_retry"]);
		Check.NoErrors();
	}

	/// <summary>The Ocean run's result as UIResult writes it (the Ocean jobs are another group's): quest 12 done, a new location and site.</summary>
	static void Quest12Succeeded()
	{
		ES2.Save(1, "save_questSuccess");
		ES2.Save(12, "Save_currentCompletedQuest");
		// The completed list holds 12 but not 11.
		ES2.Save(new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12 }, "Save_QuestCompleteList");
		ES2.Save(9, "Save_PlayerTutorialStateComplete");
		ES2.Save(3, "save_lastloc");
		ES2.Save(1, "save_lastsite");
		ES2.Save(true, "save_locUnlocked");
		ES2.Save(true, "save_siteUnlocked");
	}

	[Fact]
	public void J07BackInTownTheQuestDialogPaysTheRewardsShowsTheUnlocksThenTheNextEvent()
	{
		StartInTown(10, Quest12Succeeded);
		Assert.Contains("DialogText: Dialog 12 success 1", Host.Execute("show"));

		// The success dialog has two pages, then come the pearl reward, the new location 3 and the
		// new site, each closed by its own button.
		Host.Execute("click AfterQuestDialogButton");
		Host.Execute("wait 1");
		Assert.Contains("DialogText: Dialog 12 success 2", Host.Execute("show"));
		Host.Execute("click AfterQuestDialogButton");
		Assert.Contains("PearlAmount: 5", Host.Execute("show"));
		Host.Execute("click CollectRewardButton");
		Assert.Contains("LocationName: Location 3", Host.Execute("show"));
		Host.Execute("click CollectLocationButton");
		Host.Execute("wait 1");
		Assert.Equal("", Host.Execute("click CollectSiteButton"));

		Assert.Equal(1200, PlayerProgressionData.Instance.PlayerGold);
		Assert.Equal(5, PlayerProgressionData.Instance.PlayerPearl);
		Assert.Equal(0, ES2.Load<int>("save_questSuccess"));
		Assert.Contains("DialogText: Dialog 10-1", Host.Execute("show"));
		Check.NoErrors();
	}

	[Fact]
	public void J08ASuccessfulRunOfTheChaptersLastQuestRaisesTheProgression()
	{
		StartInTown(10, () =>
		{
			ES2.Save(10, "Save_PlayerTutorialStateComplete");
			// Quest 11 is the only quest of state 10 missing from the list, so a completed run of
			// it finishes the state.
			ES2.Save(new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12 }, "Save_QuestCompleteList");
		});
		Host.Execute("click SailButton");
		Host.Execute("click TownHallButton");
		Host.Execute("click Quest11/NPCButton");
		Host.Execute("click NextButton");
		Host.Execute("click NextButton");
		Host.Execute("click PlayButton");
		Host.Execute("wait 4");
		Assert.Equal("Ocean", Application.loadedLevelName);

		// The run's catches (the Ocean jobs, another group's) end as GameController.CheckGameResult ends a completed quest.
		EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.Complete);
		Host.Execute("wait 1");

		Assert.Equal(11, ES2.Load<int>("Save_PlayerTutorialState"));
		Check.NoErrors();
	}

	/// <summary>Quests of the old quest log with the counter types 0, 1, 3 and 4 (nothing in src but QuestDummy adds them).</summary>
	static void CounterQuests()
	{
		// One quest per counter type 0, 1, 3 and 4, in that order, each passing its type in two
		// argument positions.
		foreach (int type in new[] { 0, 1, 3, 4 })
			UIQuestData.Instance.AddNewQuest(type, "NPC 1", "Fish 1", 2, type, 0, 0);
	}

	[Fact]
	public void J09AFishingSessionRaisesTheSessionCountersOfThePlayersQuests()
	{
		StartInTown(5, () => { ES2.Save(5, "Save_PlayerTutorialStateComplete"); CounterQuests(); });
		Host.Execute("click SailButton");
		Host.Execute("click PlayButton");
		Host.Execute("wait 4");

		Assert.Equal("Ocean", Application.loadedLevelName);
		// One session raises the counters of the type-3 and type-4 quests to 1 and leaves types 0
		// and 1 at 0.
		Assert.Equal(new List<int> { 0, 0, 1, 1 }, ES2.LoadList<int>("playerCurrentFish"));
		Check.NoErrors();
	}

	// ---- the rules and error paths the jobs rest on ----

	[Fact]
	public void TheStoryAndTheTownHallEndOnComingSoonAtTheLastState()
	{
		StartInTown(14);
		Host.Execute("click DialogButton");
		// At state 14 the story dialog reads Coming Soon, the completed state stays 14 and the
		// Town Hall lists no NPC.
		Assert.Contains("Header: [Coming Soon]", Host.Execute("show"));
		Host.Execute("click DialogButton");
		Host.Execute("click SailButton");
		Host.Execute("click TownHallButton");

		Assert.Equal(14, ES2.Load<int>("Save_PlayerTutorialStateComplete"));
		Assert.Contains("ComingSoon: Coming soon", Host.Execute("show"));
		Assert.Null(Host.FindOnScreen("NPCButton"));
		Check.NoErrors();
	}

	[Fact]
	public void AvailableQuestsAreTheStatesQuestsLessTheCompletedOnes()
	{
		// Only the fresh start runs here, with no Town boot; the completed list is set straight on
		// the generator.
		Host.Start(Path.Combine(Path.GetTempPath(), "fishing-tests", "town-story"), true);
		QuestGenerator.Instance._completeQuestList = new List<int> { 12 };

		// State 10's quests 11 and 12 less the completed 12 leave 11; state 13 gives 16 and 17;
		// state 14 gives none.
		Assert.Equal(new List<int> { 11 }, MainQuestModel.Instance.GetAvailableQuest(10));
		Assert.Equal(new List<int> { 16, 17 }, MainQuestModel.Instance.GetAvailableQuest(13));
		Assert.Empty(MainQuestModel.Instance.GetAvailableQuest(14));
	}

	[Fact]
	public void TheRodRequirementKeepsAcceptGreyUntilARodIsStrongEnough()
	{
		StartInTown(10, () => ES2.Save(10, "Save_PlayerTutorialStateComplete"));
		Host.Execute("click SailButton");
		Host.Execute("click TownHallButton");
		Host.Execute("click Quest12/NPCButton");
		Host.Execute("click NextButton");

		// Without a strong enough rod, the NextButton stays grey and labelled NEXT.
		Assert.Equal(Color.gray, Host.FindOnScreen("NextButton").GetComponent<UnityEngine.UI.Image>().color);
		Assert.Contains("Label: NEXT", Host.Execute("show"));

		Host.Execute("click RefuseButton");
		// Rod C1 is added in memory and the quest reopened; the button then turns white and reads
		// ACCEPT.
		InventoryRodData.Instance.AddData("C1");
		Host.Execute("click Quest12/NPCButton");
		Host.Execute("click NextButton");

		Assert.Equal(Color.white, Host.FindOnScreen("NextButton").GetComponent<UnityEngine.UI.Image>().color);
		Assert.Contains("Label: ACCEPT", Host.Execute("show"));
		Check.NoErrors();
	}

	/// <summary>The Ocean at the progression state, its run on the quest; save writes the other keys the rule starts from.</summary>
	static void StartInOcean(int state, int quest, System.Action save = null)
	{
		// The Ocean level is loaded straight from the fresh save, with the state and current quest
		// written first.
		Host.Start(Path.Combine(Path.GetTempPath(), "fishing-tests", "town-story"), true);
		ES2.Save(state, "Save_PlayerTutorialState");
		ES2.Save(quest, "Save_currentQuests");
		save?.Invoke();
		Engine.LoadLevelNow("Ocean");
		Host.Execute("wait 1");
	}

	[Fact]
	public void TheStateRisesOnlyWhenTheCompletedQuestsOfTheStateEqualItsWeight()
	{
		StartInOcean(10, 11);

		// The first call records the saved current quest, 11. The second, with 11 set again, adds
		// no duplicate, as the final list {11, 12} shows. One of the state's two quests done
		// leaves the state at 10.
		QuestGenerator.Instance.UpdateQuestCompleteList();
		QuestGenerator.Instance.CurrentQuest = 11;
		QuestGenerator.Instance.UpdateQuestCompleteList();
		Assert.Equal(10, PlayerProgressionData.Instance.EventProgressionState);

		QuestGenerator.Instance.CurrentQuest = 12;
		// Completing 12 makes two of two, so the state rises to 11 and is saved.
		QuestGenerator.Instance.UpdateQuestCompleteList();
		Assert.Equal(11, ES2.Load<int>("Save_PlayerTutorialState"));
		Assert.Equal(new List<int> { 11, 12 }, ES2.LoadList<int>("Save_QuestCompleteList"));
		Check.NoErrors();
	}

	[Fact]
	public void CatchesCountForTheQuestsTargetAndForTheCatchAndAquariumCounters()
	{
		StartInOcean(5, 6, CounterQuests);
		PlayerStatusData fish = PlayerStatusData.Instance;

		// Fish id 1 leaves the quest's amount at 0. Id 3 sets GetFish without completing the
		// quest, and after 1001 and another 3 it is complete.
		fish.AddPlayerFish(1, 1, 1f, 10f, 1, 1f);
		Assert.Equal(0, QuestInGameManager.Instance.CurrentAmount);
		fish.AddPlayerFish(3, 1, 1f, 10f, 1, 1f);
		Assert.True(QuestInGameManager.Instance.GetFish);
		Assert.False(QuestInGameManager.Instance.IsCompleted);
		fish.AddPlayerFish(1001, 1, 1f, 10f, 1, 1f);
		fish.AddPlayerFish(3, 2, 1f, 10f, 1, 1f);

		Assert.True(QuestInGameManager.Instance.IsCompleted);
		// After four catches the type-0 counter reaches 4 and type 1 reaches 1, while types 3 and
		// 4 stay 0; only the first quest is flagged complete.
		Assert.Equal(new List<int> { 4, 1, 0, 0 }, ES2.LoadList<int>("playerCurrentFish"));
		Assert.Equal(new List<bool> { true, false, false, false }, ES2.LoadList<bool>("playerQuestCompleted"));
		Check.NoErrors();
	}

	[Fact]
	public void TheStoryNPCsMachineRunsItsTownStateFromTheStart()
	{
		StartInTown(1);
		NPCCommonEvent npc = CommonEventManager.Instance._cEvent;

		// Adding the Town state and then null leaves the Town state current, and that state points
		// back to the machine.
		npc.AddState(new NPCCommonEventState_Town());
		npc.AddState(null);

		Assert.Same(npc.stTown, npc.CurrentState);
		Assert.Same(npc, npc.stTown._commonEvent);
	}
}
