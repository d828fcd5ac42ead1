// Bahamut and the boss fish (J25) and the live-ops timed competition (J26), played from a saved progression.
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using static OceanFishingTests;

public class OceanEventTests
{
	static void Play(params string[] lines) { OceanFishingTests.Play(lines); }

	static GameController.GameScene Screen { get { return GameController._currentGameScene; } }

	/// <summary>Quest 5 from the Town Hall, recording the events: its script shows Bahamut's teaser at once, input off; after its dialog the cast,
	/// and Bahamut, spawned in the background, charges and releases the boss 9001, which hooks itself.</summary>
	static List<EventManager.EVENT_ACTION> Quest5ToTheBoss()
	{
		OceanRunTests.StartInTown("j25", 4);
		List<EventManager.EVENT_ACTION> actions = new List<EventManager.EVENT_ACTION>();
		EventManager.onUserEventActionEvent += actions.Add;
		Play("click SailButton", "click TownHallButton", "click Quest5/NPCButton", "click NextButton", "click NextButton", "click PlayButton", "wait 4");
		Assert.Same(Object.FindObjectOfType<BahamutAppears>()._fish, CameraFollowClass.Instance._targetObject);
		Assert.True(WaitFor(() => OnScreen("DialogButton"), 10f));
		Assert.Contains(EventManager.EVENT_ACTION.BAHAMUT_REACH_TARGET, actions);
		Play("click DialogButton", "click TapToStart");
		Assert.True(WaitFor(() => Screen == GameController.GameScene.OceanBattle, 15f));
		Assert.Equal(9001, BattleSystem.Instance._target._id);
		return actions;
	}

	/// <summary>The boss, fought, breaks the line: lost at progression 4 it raises BAHAMUT_RELEASED, whose step ends the script with rod D2 and
	/// the Town at progression 5 (the tutorial moves the story on; the quest is not completed), where state 5's story event plays.</summary>
	[Fact]
	public void J25_Quest5ShowsBahamutWhoseChargeReleasesTheBossThatIsLostAndTheScriptGoesBackToTown()
	{
		List<EventManager.EVENT_ACTION> actions = Quest5ToTheBoss();
		Fight(() => Screen != GameController.GameScene.OceanBattle);
		Assert.True(WaitFor(() => OnScreen("DialogButton"), 5f));
		Assert.Equal(EventManager.EVENT_ACTION.BAHAMUT_RELEASED, actions.Last());
		Play("click DialogButton", "wait 3");

		Assert.Equal("Town", Application.loadedLevelName);
		Assert.Equal(5, ES2.Load<int>("Save_PlayerTutorialState"));
		Assert.Contains("DialogText: Dialog 5-1", Host.Execute("show"));
		Assert.Equal(new List<string> { "D1", "D2" }, ES2.LoadList<string>("Save_InventoryRodId"));
		Assert.Empty(PlayerStatusData.Instance._playerFish);
		Check.NoErrors();
	}

	[Fact]
	public void AtProgression14TheSpecialEventsBossTakesTheBaitAndIsCaughtLikeAFish()
	{
		OceanRunTests.StartInTown("special-event", 14);
		Play("click SailButton", "click PlayButton", "wait 4");
		Assert.IsType<FishBosses>(Object.FindObjectsOfType<Fish>().Single(f => f._id == 8001));
		CastAndHook();
		Assert.Equal(8001, BattleSystem.Instance._target._id);
		Play("wait 1", "key K", "wait 1.5", "click OK", "shake 1", "wait 3");

		Assert.Equal(8001, PlayerStatusData.Instance._playerFish.Single().fishId);
		Check.NoErrors();
	}

	/// <summary>Caught (with the game's instant-kill key K), the boss is the event fish; the script still waits for its loss, as coded.</summary>
	[Fact]
	public void BahamutCaughtAsTheEventFishEndsTheLocationWithNoRewardAndResetsTheAchievements()
	{
		List<EventManager.EVENT_ACTION> actions = Quest5ToTheBoss();
		Assert.True(AchievementManager.Instance.GetAchievementAmount(1) > 0);
		Play("wait 3", "key K", "wait 1.5", "click OK", "shake 1", "wait 3");

		Assert.Equal(GameController.GameScene.OceanBegin, Screen);
		Assert.Contains(EventManager.EVENT_ACTION.BAHAMUT_LOC1_ENDING, actions);
		Assert.Empty(PlayerStatusData.Instance._playerFish);
		Assert.Equal(0, AchievementManager.Instance.GetAchievementAmount(1));
		Assert.Equal(4, ES2.Load<int>("Save_PlayerTutorialState"));
		Check.NoErrors();
	}

	[Fact]
	public void J26_ALiveOpsCompetitionSailsToLocationZeroSiteZeroAndPlaysAsFreeFishing()
	{
		OceanRunTests.StartInTown("j26", 12);
		Play("click SailButton", "click LiveOpsButton", "click Play5MinButton", "wait 5");

		Assert.Equal("Ocean", Application.loadedLevelName);
		Assert.Equal((0, 0), (PlayerProgressionData.Instance._currentLocation, PlayerProgressionData.Instance._currentSite));
		Assert.Equal((false, 5f), (ES2.Load<bool>("Save_WWFEvent"), ES2.Load<float>("Save_WWFEventTime")));
		Assert.Equal(GameController.FISHING_MODE.FISHING_FREE_MODE, GameController._currentFishingMode);
		Assert.Equal(600f, InGame_UI.Instance._sessionTime);
		OceanRunTests.CatchAFish();
		Play("wait 3");
		Assert.Equal(1, PlayerStatusData.Instance._playerFish.Single().fishId);
		Check.NoErrors();
	}
}
