// J05-J09: the Town story events, the Town Hall quests, the return after a quest, chapter progression and quest counters.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class TownStoryTests
{
	/// <summary>A saved player at the progression state boots into the Town; save writes the other keys the job starts from.</summary>
	static void StartInTown(int state, System.Action save = null)
	{
		string folder = Path.Combine(Path.GetTempPath(), "fishing-tests", "town-story");
		Host.Start(folder, true);
		ES2.Save(state, "Save_PlayerTutorialState");
		save?.Invoke();
		Host.Start(folder, false);
		Host.Execute("wait 3");
	}

	[Fact]
	public void J05TheStoryEventOfTheStatePlaysGivesItsRodAndIsSavedComplete()
	{
		StartInTown(4);
		int rods = InventoryRodData.Instance.items.Count;

		Assert.Contains("DialogText: Dialog 4-1", Host.Execute("show"));
		Host.Execute("click DialogButton");
		Assert.Contains("DialogText: Dialog 4-2", Host.Execute("show"));
		Host.Execute("click HighlightButton");

		Assert.Equal(GameController.GameScene.Town_Hall, GameController._currentGameScene);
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

		Assert.Equal("", Host.Execute("click Quest4/NPCButton"));
		Host.Execute("click NextButton");
		Assert.Contains("Label: ACCEPT", Host.Execute("show"));
		Host.Execute("click NextButton");

		Assert.Equal(GameController.GameScene.Menu_FishingSite, GameController._currentGameScene);
		Assert.Equal(4, ES2.Load<int>("Save_currentQuests"));
		Assert.Equal(2, ES2.Load<int>("save_currentSite"));
		Assert.Contains(Analytics.RecordedEvents, e => e.Name == "Initiate_quest" && (string)e.Data["Quest_name"] == "4");
		Check.NoErrors();
	}

	/// <summary>The Ocean run's result as UIResult writes it (the Ocean jobs are another group's): quest 12 done, a new location and site.</summary>
	static void Quest12Succeeded()
	{
		ES2.Save(1, "save_questSuccess");
		ES2.Save(12, "Save_currentCompletedQuest");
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

		Host.Execute("click AfterQuestDialogButton");
		Host.Execute("wait 1");
		Assert.Contains("DialogText: Dialog 12 success 2", Host.Execute("show"));
		Host.Execute("click AfterQuestDialogButton");
		Assert.Contains("PearlAmount: 5", Host.Execute("show"));
		Host.Execute("click CollectRewardButton");
		Assert.Contains("LocationName: Location 3", Host.Execute("show"));
		Host.Execute("click CollectLocationButton");
		Host.Execute("wait 1");
		Host.Execute("click CollectSiteButton");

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

		EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.Complete);
		Host.Execute("wait 1");

		Assert.Equal(11, ES2.Load<int>("Save_PlayerTutorialState"));
		Check.NoErrors();
	}

	/// <summary>Quests of the old quest log with the counter types 0, 1, 3 and 4 (nothing in src but QuestDummy adds them).</summary>
	static void CounterQuests()
	{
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
		Assert.Equal(new List<int> { 0, 0, 1, 1 }, ES2.LoadList<int>("playerCurrentFish"));
		Check.NoErrors();
	}
}
