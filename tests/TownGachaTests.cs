// J33-J35: the gold, premium and daily free chests of the Town's gacha, their odds, prices and daily limit.
using System;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

/// <summary>
/// Each test opens the gacha screen from a seeded Town. It spends owned chests, gold or pearls,
/// then checks the saved balances, the rod inventory and the recorded analytics events.
/// </summary>
public class TownGachaTests
{
	/// <summary>
	/// Seeds the balances and chest counts, then sails and opens the gacha, waiting one second
	/// before the first click.
	/// </summary>
	static void OpenGacha(string name, int gold, int pearls, int commonChests = 0, int premiumChests = 0)
	{
		SeededTown.Start(name, gold, pearls, commonChests, premiumChests);
		SeededTown.Play("click SailButton", "click GachaButton", "wait 1");
	}

	/// <summary>
	/// Gives a rod's class letter through the rod table.
	/// </summary>
	static char ClassOf(string rodId) { return RodModel.Instance.GetRodData(rodId).rodClass; }

	[Fact]
	public void FiveThousandGoldOpensTheGoldChestAfterTheCraneAndDrawsARod()
	{
		OpenGacha("gacha-gold", 6000, 0);

		Host.Execute("click GoldChestButton");
		// The skip button being on screen shows the crane has started; the four-second wait lets
		// the draw complete.
		Assert.True(Host.FindOnScreen("SkipButton") != null);
		Host.Execute("wait 4");

		// 6000 gold less the 5000 price leaves 1000.
		Assert.Equal(1000, ES2.Load<int>("Save_playerGold"));
		string rod = ES2.LoadList<string>("Save_InventoryRodId").Last();
		Assert.Contains("RodName: " + RodModel.Instance.GetRodData(rod).rodName, Host.Execute("show"));
		Assert.Contains(Analytics.RecordedEvents, e => e.Name == "Initiate chest" && (string)e.Data["Chest Type"] == "Gold Gacha");
		SeededTown.Play("click CloseRodButton", "key Escape", "wait 1");
		Assert.Equal(GameController.GameScene.Town, GameController._currentGameScene);
		Check.NoErrors();
	}

	[Fact]
	public void AnOwnedGoldChestIsSpentBeforeGoldAndWithNeitherNothingIsDrawn()
	{
		OpenGacha("gacha-gold-chest", 100, 0, commonChests: 1);

		SeededTown.Play("click GoldChestButton", "click SkipButton");
		// With one owned chest and only 100 gold, the chest pays and the gold is untouched. The
		// inventory becomes two rods: the starting one and the drawn one.
		Assert.Equal(0, ES2.Load<int>("CommonGachaQuantity"));
		Assert.Equal(100, PlayerProgressionData.Instance.PlayerGold);
		Assert.Equal(2, InventoryRodData.Instance.items.Count);

		SeededTown.Play("click CloseRodButton", "click GoldChestButton", "wait 5");
		// With no chest and under 5000 gold, nothing starts: no skip button and no new rod.
		Assert.Null(Host.FindOnScreen("SkipButton"));
		Assert.Equal(2, InventoryRodData.Instance.items.Count);
		Check.NoErrors();
	}

	[Fact]
	public void PearlsOpenThePremiumChestWhichDrawsAClassCRodOrBetter()
	{
		OpenGacha("gacha-premium", 0, 50);

		SeededTown.Play("click PremiumChestButton", "wait 4");

		// 50 pearls less the chest's price leaves 10, so one draw cost 40.
		Assert.Equal(10, ES2.Load<int>("Save_playerPearl"));
		// The drawn class must be one of C, B, A or S.
		Assert.Contains(ClassOf(ES2.LoadList<string>("Save_InventoryRodId").Last()), "CBAS");
		Assert.Contains(Analytics.RecordedEvents, e => e.Name == "Pearl_spending");
		Check.NoErrors();
	}

	[Fact]
	public void APremiumChestIsSpentBeforePearlsAndUnderFiftyPearlsNothingOpens()
	{
		OpenGacha("gacha-premium-rules", 0, 45, premiumChests: 1);

		SeededTown.Play("click PremiumChestButton", "wait 4", "click CloseRodButton");
		Assert.Equal(0, ES2.Load<int>("PremiumGachaQuantity"));
		// The pearls stay at 45 because the owned chest paid.
		Assert.Equal(45, PlayerProgressionData.Instance.PlayerPearl);

		SeededTown.Play("click PremiumChestButton", "wait 4");
		// At 45 pearls, under fifty, the second press opens nothing.
		Assert.Equal(45, PlayerProgressionData.Instance.PlayerPearl);
		Assert.Equal(2, InventoryRodData.Instance.items.Count);
		Check.NoErrors();
	}

	[Fact]
	public void TheChestsDrawRodClassesByTheirOddsAndTheTutorialChestGivesD2()
	{
		const int Draws = 400;
		OpenGacha("gacha-odds", 0, 0, commonChests: Draws, premiumChests: Draws);
		GachaWoodenSet gold = UnityEngine.Object.FindObjectOfType<GachaWoodenSet>();
		GachaPremiumSet premium = UnityEngine.Object.FindObjectOfType<GachaPremiumSet>();
		// A fixed seed makes the 800 draws the same sequence on every run, so the share ranges
		// below stay stable.
		UnityEngine.Random.InitState(7);

		// The draws are called directly on each set, without the screen. Each draw uses one of the
		// seeded chests, which is why both counts are checked at zero at the end.
		for (int i = 0; i < Draws; i++) gold.CalculateCommonRod();
		for (int i = 0; i < Draws; i++) premium.CalculateCommonRod();
		// In tutorial mode the gold set's draw must give D2, the last rod checked below.
		GachaInventory.Instance.inTutorial = true;
		gold.CalculateCommonRod();

		// Skip(1) drops the starting rod. The next 400 classes are the gold draws and the 400
		// after them the premium draws.
		var drawn = InventoryRodData.Instance.items.Skip(1).Select(r => ClassOf(r.rodId)).ToList();
		// Share counts one class in one 400-draw window. For example, 360 D rods in the gold
		// window is 0.9, inside 0.87 to 0.95.
		double Share(int from, char rodClass) => drawn.Skip(from).Take(Draws).Count(c => c == rodClass) / (double)Draws;
		Assert.InRange(Share(0, 'D'), 0.87, 0.95);
		Assert.InRange(Share(0, 'C'), 0.04, 0.12);
		Assert.InRange(Share(0, 'B'), 0.0025, 0.03);
		Assert.InRange(Share(Draws, 'C'), 0.54, 0.66);
		Assert.InRange(Share(Draws, 'B'), 0.29, 0.41);
		Assert.InRange(Share(Draws, 'A') + Share(Draws, 'S'), 0.02, 0.09);
		Assert.Equal("D2", InventoryRodData.Instance.items.Last().rodId);
		Assert.Equal(0, GachaInventory.Instance.QtyCommon + GachaInventory.Instance.QtyPremium);
		Check.NoErrors();
	}

	[Fact]
	public void TheDailyChestGivesOneRewardAndIsRefusedAgainTheSameDay()
	{
		OpenGacha("gacha-daily", 0, 0);

		SeededTown.Play("click FreeChestButton", "wait 2");
		int rewards = GachaInventory.Instance.QtyCommon + InventoryItemsData.Instance.GetInventoryItem(1).qty
			+ InventoryItemsData.Instance.GetInventoryItem(2).qty + PlayerProgressionData.Instance.PlayerGold + PlayerProgressionData.Instance.PlayerPearl;
		Assert.True(rewards > 0);
		// The last-draw time is saved as seconds since the base date in the code; converted back,
		// it must fall on today.
		Assert.Equal(DateTime.Now.Date, new DateTime(2015, 1, 1).AddSeconds(ES2.Load<double>("Save_PlayerLastGacha")).Date);
		Assert.Single(Analytics.RecordedEvents, e => e.Name == "Initiate chest" && (string)e.Data["Chest Type"] == "Free Gacha");

		SeededTown.Play("click CloseItemButton", "click FreeChestButton", "wait 2");
		// Still exactly one chest event in total, so the second press on the same day drew
		// nothing.
		Assert.Single(Analytics.RecordedEvents, e => e.Name == "Initiate chest");
		Check.NoErrors();
	}

	[Fact]
	public void TheDailyChestIsOpenFromTheDayAfterTheLastDrawAndLockedThroughState13()
	{
		OpenGacha("gacha-daily-rules", 0, 0);
		UIGacha gacha = UnityEngine.Object.FindObjectOfType<UIGacha>();
		Assert.False(gacha.lockedFreeGacha.activeSelf);
		// Converts a time to the same seconds-since-base-date form the game saves.
		double Seconds(DateTime at) => at.Subtract(new DateTime(2015, 1, 1)).TotalSeconds;

		Assert.True(DailyGachaGenerator.Instance.DailyGacha());
		// A draw one second before today's midnight counts as yesterday, so the chest is due; a
		// draw at midnight today is not.
		PlayerProgressionData.Instance.SetLastGacha(Seconds(DateTime.Today.AddSeconds(-1)));
		Assert.True(DailyGachaGenerator.Instance.DailyGacha());
		PlayerProgressionData.Instance.SetLastGacha(Seconds(DateTime.Today));
		Assert.False(DailyGachaGenerator.Instance.DailyGacha());

		// At state 13 the chest is locked even though it is due; leaving and reopening the screen
		// applies the lock.
		PlayerProgressionData.Instance.EventProgressionState = 13;
		PlayerProgressionData.Instance.SetLastGacha(Seconds(DateTime.Today.AddSeconds(-1)));
		SeededTown.Play("key Escape", "wait 1", "click SailButton", "click GachaButton", "wait 1");
		Assert.True(gacha.lockedFreeGacha.activeSelf);
		// Host.Execute returns this message for a button that cannot be tapped.
		Assert.Equal("FreeChestButton can't be tapped now", Host.Execute("click FreeChestButton"));
		Assert.DoesNotContain(Analytics.RecordedEvents, e => e.Name == "Initiate chest");
		Check.NoErrors();
	}
}
