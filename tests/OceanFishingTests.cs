// Ocean fishing (J13-J19) played through the host from a save at progression 8: the cast, the bait, the hook, the tug of war, the mini-games, the battle items and the lost fish.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

/// <summary>
/// Each test starts from its own named save through StartAtSea, drives the game with host command
/// lines and reads the game's singletons directly. The internal helpers are shared with
/// OceanEventTests.
/// </summary>
public class OceanFishingTests
{
	/// <summary>A fresh save at that progression and current quest (with Burning Spears and Gloves in the bag if any), the start, then the Ocean: sailing from the Town for free fishing.</summary>
	static void StartAtSea(string name, int progression, int quest, int spears = 0, int gloves = 0)
	{
		string save = Check.FreshSave(name);
		// The item lists are written only when an item is asked for. Ids 1 and 2 pair with the
		// quantities by position, so spears: 2, gloves: 1 stores [2, 1].
		if (spears + gloves > 0)
		{
			ES2.Save(new List<int> { 1, 2 }, "INV_InventoryItemId");
			ES2.Save(new List<int> { spears, gloves }, "INV_InventoryItemQTY");
		}
		Host.Start(save, false, progression, quest);
		// With quest 0 the run reaches the Ocean as a player does, through the Town's Sail and
		// Play buttons.
		if (quest == 0) Play("wait 3", "click SailButton", "click PlayButton", "wait 4");
		else
		{
			// The Town fails a quest still current when it opens (TownControlUI.Start): a quest run's
			// rules are checked from the Ocean loaded at once.
			Engine.LoadLevelNow("Ocean");
			// The three seconds let the directly loaded Ocean set up its run before a test reads
			// the mode, bait and time.
			Play("wait 3");
		}
	}

	internal static void Play(params string[] lines)
	{
		// The lines run in order, so each command sees the game time and state left by the ones
		// before it.
		foreach (string line in lines) Host.Execute(line);
	}

	/// <summary>Waits, watching the screen, until the condition holds (or the time runs out).</summary>
	internal static bool WaitFor(Func<bool> condition, float seconds = 90f)
	{
		// The condition is polled every 0.1 s of game time, so the default 90 s means up to 900
		// waits. It is tested once more after the loop, which makes the result reflect the last
		// state even when time ran out.
		for (float t = 0f; t < seconds && !condition(); t += 0.1f) Host.Execute("wait 0.1");
		return condition();
	}

	internal static bool OnScreen(string name) { return Host.FindOnScreen(name) != null; }

	/// <summary>Casts, waits for a fish to take the bait, and taps the hook button.</summary>
	internal static void CastAndHook()
	{
		// The hook button appears only when a fish bites, and the assert fails the test if none
		// bites within WaitFor's default 90 s.
		Play("click TapToStart", "wait 2");
		Assert.True(WaitFor(() => OnScreen("HookButton")));
		Play("click HookButton", "wait 2");
	}

	/// <summary>Reels while the tension arrow is behind the moving green zone, lets go when ahead, until the condition.</summary>
	internal static void Fight(Func<bool> until, float seconds = 300f)
	{
		BattleSystem battle = BattleSystem.Instance;
		// The limit counts loop steps of 0.1, 3000 at the default, whether a step waits or only
		// presses or releases.
		for (float t = 0f; t < seconds && !until(); t += 0.1f)
		{
			bool behind = battle._tensionArrow.transform.localPosition.x < battle._battleGauge.localPosition.x;
			// The reel button's sprite name is read back as the sign that the reel is being held.
			bool reeling = battle._rellButton.CurrentSpriteName == "Button_02";
			// The step only waits when no reel button is shown or the press already matches the
			// arrow, for example behind and reeling. Otherwise an arrow behind the zone presses
			// the reel and one ahead of it releases.
			Host.Execute(!OnScreen("ReelButton") || behind == reeling ? "wait 0.1" : behind ? "press ReelButton" : "release ReelButton");
		}
	}


	[Fact]
	public void J13_TheTapCastsTheBaitOfAFreeRunAmongTheSitesFish()
	{
		StartAtSea("j13", 8, 0);
		InGame_UI ui = InGame_UI.Instance;
		Assert.Equal(GameController.FISHING_MODE.FISHING_FREE_MODE, GameController._currentFishingMode);
		Assert.Equal(5, ui._bait);
		Assert.Equal(600f, ui._sessionTime);
		// Every spawned fish must belong to location 1, site 1, the site a progression-8 free run
		// sails to.
		int[] siteFish = FishingSiteModel.Instance.fishes.Where(f => f.location == 1 && f.siteId == 1).Select(f => f.fishId).ToArray();
		Fish[] spawned = FishManager.Instance._fishContainer.GetComponentsInChildren<Fish>();
		Assert.NotEmpty(spawned);
		Assert.All(spawned, f => Assert.Contains(f._id, siteFish));
		List<EventManager.EVENT_ACTION> actions = new List<EventManager.EVENT_ACTION>();
		EventManager.UserEventAction record = a => actions.Add(a);
		// The handler is removed in finally, so a failing cast cannot leave it on the static event
		// for later tests.
		EventManager.onUserEventActionEvent += record;
		try { Play("click TapToStart", "wait 2"); }
		finally { EventManager.onUserEventActionEvent -= record; }
		Assert.Contains(EventManager.EVENT_ACTION.TROW_BAIT, actions);
		Assert.Equal(GameController.GameScene.OceanInGame, GameController._currentGameScene);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J14_TapsLiftTheSinkingBaitFishChaseItAndAHoldAtTheSurfaceReturnsToTheBoat()
	{
		StartAtSea("j14", 8, 0);
		Play("click TapToStart", "wait 3");
		Transform bait = CameraFollowClass.Instance._camCursor;
		// The bait's height is taken after three seconds of sinking, so the touch below must raise
		// it above this point.
		float sunk = bait.position.y;
		Play("touch 568 320", "wait 1");
		Assert.True(bait.position.y > sunk);
		Assert.True(WaitFor(() => FishManager.Instance._fishContainer.GetComponentsInChildren<Fish>().Any(f => f._emotion == FishManager.FishBehaviour.CHASE_BAIT)));
		// After thirty more seconds untouched, the bait rests at y = -30, checked to two decimals.
		Play("wait 30");
		Assert.Equal(-30f, bait.position.y, 2);
		// A touch lifts the bait again, and after five seconds a one-second hold brings the run
		// back to the boat.
		Play("touch 568 320", "wait 5", "hold 568 320 1");
		Assert.Equal(GameController.GameScene.OceanBegin, GameController._currentGameScene);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J15_AFishAtTheHookGoesWithoutATapAndStartsTheBattleWithOne()
	{
		StartAtSea("j15", 8, 0);
		Play("click TapToStart", "wait 2");
		Assert.True(WaitFor(() => OnScreen("HookButton")));
		// Left untapped for 2.5 s, the biting fish leaves: the hook button is gone, yet the run
		// stays in OceanInGame until another fish bites.
		Play("wait 2.5");
		Assert.False(OnScreen("HookButton"));
		Assert.Equal(GameController.GameScene.OceanInGame, GameController._currentGameScene);
		Assert.True(WaitFor(() => OnScreen("HookButton")));
		Play("click HookButton", "wait 2");
		Assert.Equal(GameController.GameScene.OceanBattle, GameController._currentGameScene);
		Assert.Same(FishManager.FishTarget, BattleSystem.Instance._target);
		// The Initiate_fish event names the hooked fish by its sub-name from FishModel.
		Assert.Equal(FishModel.Instance.GetFishSubData(FishManager.FishTarget._id, FishManager.FishTarget._sub_id).subName, Check.LastEvent("Initiate_fish").Data["Fish_type"]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J16_TheReeledFishReachesTheFinalFightAndIsCaughtForTheQuest()
	{
		// Quest 2 runs with bait limited to 6, so one cast leaves the 5 checked below. The single
		// spear is used before the fight.
		StartAtSea("j16", 8, 2, spears: 1);
		CastAndHook();
		Play("click SpearButton");
		Fish fish = BattleSystem.Instance._target;
		HashSet<FishManager.FishBehaviour> moods = new HashSet<FishManager.FishBehaviour>();
		int hits = 0;
		// Every health-trail update during the fight is counted, and the total must equal the
		// three hit counts reported in Finish_fish.
		EventManager.UpdateFishHealthTrail hit = (from, to, max) => hits++;
		EventManager.onUpdateFishHealthTrailEvent += hit;
		// The condition also samples the fish's mood at each step, so both Angry and Fatique must
		// occur before OK appears.
		try { Fight(() => { moods.Add(fish._emotion); return OnScreen("OK"); }); }
		finally { EventManager.onUpdateFishHealthTrailEvent -= hit; }
		Assert.Contains(FishManager.FishBehaviour.Angry, moods);
		Assert.Contains(FishManager.FishBehaviour.Fatique, moods);
		Assert.Equal(5, InGame_UI.Instance._bait);
		Assert.Equal(1500f, BattleSystem.Instance._tensionMax);
		// The emptied health reads 0 over 100 × (1 + quality); quality 3 gives "0/400".
		Assert.Equal("0/" + 100 * (1 + fish._fishQuality), BattleSystem.Instance._textFishHP.text);
		Play("click OK", "click 1", "click 2", "click 3", "click 4", "wait 3");
		PlayerFish caught = PlayerStatusData.Instance._playerFish.Single();
		// 10 × quality / 10 is just the quality, so the gold is round(10 + quality); quality 7
		// gives 17.
		float gold = Mathf.Round(10f + 10f * fish._fishQuality / 10f);
		Assert.Equal(gold, caught.fishGold);
		Assert.Equal(new[] { gold }, ES2.LoadArray<float>("playerFishGold"));
		// The encyclopedia keeps id × 10 + sub id, so fish 3, sub 2 is stored as 32.
		Assert.Equal(new List<int> { fish._id * 10 + fish._sub_id }, ES2.LoadList<int>("EncyclopediFishes"));
		Assert.Equal(1, QuestInGameManager.Instance.CurrentAmount);
		Dictionary<string, object> finish = Check.LastEvent("Finish_fish").Data;
		Assert.Equal((object)true, finish["Success"]);
		Assert.True((int)finish["Normal hit count"] > 0);
		Assert.Equal(hits, (int)finish["Normal hit count"] + (int)finish["Critical hit count"] + (int)finish["Weak hit count"]);
		Assert.Equal((object)-1, finish["Burning spear used "]);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Each mini-game as the player plays it; the final fight is reached with the game's instant-kill key.</summary>
	internal static void PlayMiniGame(int type)
	{
		// Types without a case play nothing. Types 1 and 7 are both won by tapping 1 to 4 in
		// order.
		switch (type)
		{
			case 1: case 7: Play("click 1", "click 2", "click 3", "click 4"); break;
			case 2:
				Play("wait 2");
				// The arrows to swipe are read from the host's screen dump and swiped in the order
				// listed.
				string arrows = Host.Show().Split('\n').Single(line => line.StartsWith("  SwipeArrows: "));
				foreach (string direction in arrows.Substring("  SwipeArrows: ".Length).Split(' ')) Play("swipe " + direction);
				break;
			case 3: for (int i = 0; i < 14; i++) Play("click FillButton"); break;
			case 4:
				// B then A are tapped until the swipe prompt's renderer turns on, and only then is
				// the swipe made.
				QTA_DoubleTap_n_Swipe game = UnityEngine.Object.FindObjectOfType<QTA_DoubleTap_n_Swipe>();
				while (!game._buttonASwipe.GetComponent<Renderer>().enabled) Play("click ButtonB", "click ButtonA");
				Play("swipe up");
				break;
			case 5: Play("click GesturePad"); break;
			case 6: for (int i = 1; i <= 5; i++) Play("click FlickFish" + i, "swipe up"); break;
			// All fifteen right swipes start at screen point 468, 470.
			case 8: for (int i = 0; i < 15; i++) Play("swipe right 468 470"); break;
			case 9: Play("shake 1"); break;
		}
	}

	[Theory]
	[InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)]
	[InlineData(6)] [InlineData(7)] [InlineData(8)] [InlineData(9)]
	public void J17_EachFinalFightMiniGameWonByThePlayerCatchesTheFish(int type)
	{
		StartAtSea("j17-" + type, 8, 0);
		CastAndHook();
		// The mini-game type is forced on the hooked fish before K ends the tug of war. The
		// tutorial panel then shows first and OK dismisses it.
		FishManager.FishTarget._QTA_Type = type;
		Play("wait 1", "key K", "wait 1.5");
		Assert.True(UnityEngine.Object.FindObjectOfType<MiniGameTutorialManager>()._container.activeSelf);
		Play("click OK");
		PlayMiniGame(type);
		Play("wait 3");
		Assert.Single(PlayerStatusData.Instance._playerFish);
		Assert.Equal((object)true, Check.LastEvent("QTE").Data["Success"]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J17_OneShakeFillsHalfTheShakeGameGaugeAndASecondWins()
	{
		StartAtSea("j17-shake", 8, 0);
		CastAndHook();
		FishManager.FishTarget._QTA_Type = 9;
		// After one short shake the shake game is still running; the second shake wins it.
		Play("wait 1", "key K", "wait 1.5", "click OK", "shake 0.1", "wait 1");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<QTA_Shake>());
		Play("shake 0.1", "wait 3");
		Assert.Single(PlayerStatusData.Instance._playerFish);
		Assert.Equal((object)true, Check.LastEvent("QTE").Data["Success"]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J18_TheSpearDoublesTheDamageAndTheGlovesWidenTheZoneForFifteenSecondsEachUsingAnItem()
	{
		StartAtSea("j18", 8, 0, spears: 2, gloves: 1);
		CastAndHook();
		BattleSystem battle = BattleSystem.Instance;
		Play("click SpearButton", "click GlovesButton");
		Assert.True(battle._powerUpDoubleDamage);
		Assert.True(battle._powerUpGlove);
		// While the gloves act, the green zone's scale is 1. Fifteen seconds later it is back to
		// 0.3, and both power-ups are off.
		Assert.Equal(1f, battle._battleGauge.localScale.x);
		// One of each item is used, so [2, 1] becomes [1, 0].
		Assert.Equal(new List<int> { 1, 0 }, ES2.LoadList<int>("INV_InventoryItemQTY"));
		Play("wait 15.5");
		Assert.False(battle._powerUpDoubleDamage);
		Assert.False(battle._powerUpGlove);
		Assert.Equal(0.3f, battle._battleGauge.localScale.x, 3);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J19_ALineLeftSlackBreaksAndTheFishIsLostBackAtTheBoat()
	{
		StartAtSea("j19", 8, 0);
		CastAndHook();
		// The fight is never played, so the slack line breaks within 30 s; the break text's
		// renderer turning on marks it.
		Assert.True(WaitFor(() => BreakLineEffect.Instance._breakText.GetComponent<Renderer>().enabled, 30f));
		Assert.True(WaitFor(() => GameController._currentGameScene == GameController.GameScene.OceanBegin, 3f));
		Assert.Equal(1, PlayerStatusData.Instance.FishLost);
		Assert.Equal((object)false, Check.LastEvent("Finish_fish").Data["Success"]);
		Assert.Empty(PlayerStatusData.Instance._playerFish);
		Assert.True(OnScreen("TapToStart"));
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(0, GameController.FISHING_MODE.FISHING_FREE_MODE, 5, 600f)]
	[InlineData(1, GameController.FISHING_MODE.FISHING_INF_BAIT_TIME, 99, 9999f)]
	[InlineData(2, GameController.FISHING_MODE.FISHING_W_BAIT, 6, 9999f)]
	[InlineData(4, GameController.FISHING_MODE.FISHING_W_TIME, 99, 300f)]
	[InlineData(6, GameController.FISHING_MODE.FISHING_W_TIME_BAIT, 8, 300f)]
	public void TheRunTakesItsModeBaitAndTimeFromTheCurrentQuest(int quest, GameController.FISHING_MODE mode, int bait, float time)
	{
		StartAtSea("setup-" + quest, 8, quest);
		InGame_UI ui = InGame_UI.Instance;
		Assert.Equal(mode, GameController._currentFishingMode);
		Assert.Equal(bait, ui._bait);
		// Rows with 9999 check ui._gameTime and the other rows ui._sessionTime. The bait text is
		// compared only when the bait is not 99.
		Assert.Equal(time, time == 9999f ? ui._gameTime : ui._sessionTime);
		if (bait != 99) Assert.Equal(bait.ToString(), ui._baitText.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EachFishingModeEndsTheRunByItsOwnRule()
	{
		StartAtSea("modes", 8, 0);
		GameObject.Find("Results").SetActive(false);
		InGame_UI ui = InGame_UI.Instance;
		List<int> stats = new List<int>();
		EventManager.ChangeInGameQuestStats record = s => stats.Add(s);
		EventManager.onChangeInGameQuestStatsEvent += record;
		// The mode, bait and time are set directly and CheckGameResult is called. The result is
		// the one quest state raised, or null when none was; Single fails the test if more than
		// one is raised.
		int? Check(GameController.FISHING_MODE mode, int bait, float time)
		{
			stats.Clear();
			GameController._currentFishingMode = mode;
			ui._bait = bait;
			ui._gameTime = time;
			GameController.Instance.CheckGameResult();
			return stats.Count == 0 ? (int?)null : stats.Single();
		}
		try
		{
			// In free mode, running out of bait or time ends the run as NotCompleted. The Dortevan
			// competition ends as Complete when time is out.
			Assert.Null(Check(GameController.FISHING_MODE.FISHING_FREE_MODE, 3, 300f));
			Assert.Equal(QuestStatsState.NotCompleted, Check(GameController.FISHING_MODE.FISHING_FREE_MODE, 0, 300f));
			Assert.Equal(QuestStatsState.NotCompleted, Check(GameController.FISHING_MODE.FISHING_FREE_MODE, 3, 0f));
			Assert.Equal(QuestStatsState.Complete, Check(GameController.FISHING_MODE.FISHING_DORTEVAN_COMPETITION_MODE, 3, 0f));
			// With quest 2 and two target fish left, the limited modes are checked: W_BAIT fails
			// with one bait left, W_TIME fails when time is out, and W_TIME_BAIT with no bait
			// raises nothing but opens Menu_BaitEmpty.
			QuestGenerator.Instance.CurrentQuest = 2;
			ui._TargetfishAmouth = 2;
			Assert.Null(Check(GameController.FISHING_MODE.FISHING_INF_BAIT_TIME, 0, 0f));
			Assert.Null(Check(GameController.FISHING_MODE.FISHING_W_BAIT, 3, 0f));
			Assert.Equal(QuestStatsState.Fail, Check(GameController.FISHING_MODE.FISHING_W_BAIT, 1, 300f));
			Assert.Equal(QuestStatsState.Fail, Check(GameController.FISHING_MODE.FISHING_W_TIME, 3, 0f));
			Assert.Null(Check(GameController.FISHING_MODE.FISHING_W_TIME_BAIT, 0, 300f));
			Assert.Equal(GameController.GameScene.Menu_BaitEmpty, GameController._currentGameScene);
			// Two counted catches bring the target to 0, after which W_BAIT and the infinite mode
			// report Complete even with no bait and no time.
			QuestInGameManager.Instance.UpdateQuestFish(1, 1);
			QuestInGameManager.Instance.UpdateQuestFish(2, 1);
			Assert.Equal(0, ui._TargetfishAmouth);
			Assert.Equal(QuestStatsState.Complete, Check(GameController.FISHING_MODE.FISHING_W_BAIT, 0, 0f));
			Assert.Equal(QuestStatsState.Complete, Check(GameController.FISHING_MODE.FISHING_INF_BAIT_TIME, 0, 0f));
		}
		finally { EventManager.onChangeInGameQuestStatsEvent -= record; }
	}

	[Fact]
	public void TheQuestCountsOnlyItsOwnTargetFish()
	{
		StartAtSea("targets", 8, 0);
		QuestInGameManager counter = QuestInGameManager.Instance;
		bool Counts(int quest, int id, int subId)
		{
			QuestGenerator.Instance.CurrentQuest = quest;
			int before = counter.CurrentAmount;
			counter.UpdateQuestFish(id, subId);
			// A catch counts only when CurrentAmount rises by exactly one and GetFish is set.
			return counter.CurrentAmount == before + 1 && counter.GetFish;
		}
		// For each quest, one id and sub id pair that does not count is checked, then one that
		// does.
		Assert.False(Counts(0, 1, 1));
		Assert.True(Counts(2, 3, 2));
		Assert.False(Counts(1, 2, 1));
		Assert.True(Counts(1, 1, 2));
		Assert.False(Counts(4, 2, 1));
		Assert.True(Counts(4, 2, 2));
		Assert.False(Counts(10, 6, 1));
		Assert.True(Counts(10, 1001, 1));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheBattleItemsRefuseWithNoItemAndAreHiddenBelowProgressionEight()
	{
		StartAtSea("no-items", 8, 0);
		CastAndHook();
		// With no items in the bag, both buttons leave the power-ups off and the quantities at 0.
		Play("click SpearButton", "click GlovesButton");
		Assert.False(BattleSystem.Instance._powerUpDoubleDamage);
		Assert.False(BattleSystem.Instance._powerUpGlove);
		Assert.Equal(0, InventoryItemsData.Instance.GetInventoryItem(1).qty + InventoryItemsData.Instance.GetInventoryItem(2).qty);
		// At progression 7 neither button is shown, even with one of each item in the bag.
		StartAtSea("items-hidden", 7, 0, spears: 1, gloves: 1);
		Assert.False(OnScreen("SpearButton"));
		Assert.False(OnScreen("GlovesButton"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALostMiniGameSendsTheFishBackAngryAtAQuarterOfItsHealth()
	{
		StartAtSea("qta-lost", 8, 0);
		CastAndHook();
		// After K and OK, mini-game 1 is answered out of order (2, 1, 3), which loses it.
		Play("wait 1", "key K", "wait 1.5", "click OK", "click 2", "click 1", "click 3", "wait 2");
		BattleSystem battle = BattleSystem.Instance;
		Assert.Single(Analytics.RecordedEvents, e => e.Name == "QTE");
		Assert.Equal(FishManager.FishBehaviour.Angry, battle._target._emotion);
		// SceneKit.Get reads the battle's private fields: the fish comes back at a quarter of its
		// maximum health, and the tug of war resumes.
		Assert.Equal((float)SceneKit.Get(battle, "_fishHealthMax") * 0.25f, (float)SceneKit.Get(battle, "_fishHealth"));
		Assert.Equal(BattleSystem.BattleMode.TuckOfWar, SceneKit.Get(battle, "_currentBattleMode"));
		Assert.Equal((object)false, Check.LastEvent("QTE").Data["Success"]);
		Assert.Empty(Engine.Errors);
	}
}
