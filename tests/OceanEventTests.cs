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

	/// <summary>A free run from the Town at the progression, recording the events the player's actions raise.</summary>
	static List<EventManager.EVENT_ACTION> StartFreeRun(string name, int progression)
	{
		OceanRunTests.StartInTown(name, progression);
		List<EventManager.EVENT_ACTION> actions = new List<EventManager.EVENT_ACTION>();
		EventManager.onUserEventActionEvent += actions.Add;
		Play("click SailButton", "click PlayButton", "wait 4");
		return actions;
	}

	/// <summary>Casts, then Bahamut comes from the background at the bait's depth, as a tutorial step spawns it, and charges: the boss 9001 it releases takes the bait.</summary>
	static Fish BahamutReleasesTheBoss()
	{
		Play("click TapToStart", "wait 3");
		ObjectPoolExtensions.Spawn<Fish>(Prefabs.Bahamut, new Vector3(-20f, CameraFollowClass.Instance.transform.position.y, 0f));
		Assert.True(WaitFor(() => Screen == GameController.GameScene.OceanBattle, 10f));
		return BattleSystem.Instance._target;
	}

	[Fact]
	public void J25_TheTeaserShowsBahamutItsChargeReleasesTheBossAndTheBossLostAtProgression4IsReleased()
	{
		List<EventManager.EVENT_ACTION> actions = StartFreeRun("j25", 4);
		BahamutAppears bahamut = Object.FindObjectOfType<BahamutAppears>();
		// The teaser is the tutorial's last step: reaching its mark, Bahamut ends it.
		OceanEventManager.Instance.SetTutorialItem(new GameObject("Teaser").AddComponent<TutorialItems>());
		EventManager.PlayBahamutTeaserMethod(0);
		Assert.Same(bahamut._fish, CameraFollowClass.Instance._targetObject);
		Assert.All(FishManager.Instance._fishContainer.GetComponentsInChildren<Fish>(), f => Assert.Equal(FishManager.FishBehaviour.Escape, f._emotion));
		Assert.True(WaitFor(() => actions.Contains(EventManager.EVENT_ACTION.BAHAMUT_REACH_TARGET), 10f));

		Fish boss = BahamutReleasesTheBoss();
		Assert.Equal(9001, boss._id);
		Assert.True(boss._isBoss);
		Assert.True(WaitFor(() => Screen == GameController.GameScene.OceanBegin, 60f));
		Assert.Equal(EventManager.EVENT_ACTION.BAHAMUT_RELEASED, actions.Last());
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

	[Fact]
	public void BahamutCaughtAsTheEventFishEndsTheLocationWithNoRewardAndResetsTheAchievements()
	{
		List<EventManager.EVENT_ACTION> actions = StartFreeRun("event-fish", 8);
		Assert.True(AchievementManager.Instance.GetAchievementAmount(1) > 0);
		BahamutReleasesTheBoss();
		Play("wait 3", "key K", "wait 1.5", "click OK", "shake 1", "wait 3");

		Assert.Equal(GameController.GameScene.OceanBegin, Screen);
		Assert.Contains(EventManager.EVENT_ACTION.BAHAMUT_LOC1_ENDING, actions);
		Assert.Empty(PlayerStatusData.Instance._playerFish);
		Assert.Equal(0, AchievementManager.Instance.GetAchievementAmount(1));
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
