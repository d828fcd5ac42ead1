// J31, J32: the Town shop's fishing aids bought with gold, and the IAP packs through the billing stand-in.
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

/// <summary>A player past the story (progression 14) with the gold, pearls and chests given, in the Town after its closing dialog.</summary>
static class SeededTown
{
	/// <summary>
	/// Writes the keys into a save from Check.FreshSave and boots it once. It then waits and taps
	/// DialogButton twice to close the closing dialog; the replies of these lines are not checked.
	/// </summary>
	public static void Start(string name, int gold, int pearls, int commonChests = 0, int premiumChests = 0)
	{
		string save = Check.FreshSave(name);
		ES2.Save(14, "Save_PlayerTutorialState");
		ES2.Save(gold, "Save_playerGold");
		ES2.Save(pearls, "Save_playerPearl");
		ES2.Save(commonChests, "CommonGachaQuantity");
		ES2.Save(premiumChests, "PremiumGachaQuantity");
		Host.Start(save, false);
		foreach (string line in new[] { "wait 3", "click DialogButton", "click DialogButton" }) Host.Execute(line);
	}

	/// <summary>Plays the lines in order.</summary>
	public static void Play(params string[] lines)
	{
		// Replies are ignored here, unlike Prep.Play; the tests judge by the saved and in-memory
		// state afterwards.
		foreach (string line in lines) Host.Execute(line);
	}
}

public class TownShopTests
{
	[Fact]
	public void GoldBuysAFishingAidAndABoosterAtTheirPrices()
	{
		SeededTown.Start("shop-buy", 1000, 0);

		SeededTown.Play("click SailButton", "click ShopButton", "wait 1", "click Item1/BuyButton", "click Item8/BuyButton");

		Assert.Equal(GameController.GameScene.Town_Shop, GameController._currentGameScene);
		// Item1 costs 100 and Item8 800, so 1000 leaves 100.
		Assert.Equal(1000 - 100 - 800, ES2.Load<int>("Save_playerGold"));
		// Bought ids are saved in purchase order, each with a quantity of one.
		Assert.Equal(new[] { 1, 8 }, ES2.LoadList<int>("INV_InventoryItemId"));
		Assert.Equal(new[] { 1, 1 }, ES2.LoadList<int>("INV_InventoryItemQTY"));
		Assert.Contains("ItemQuantity: 1", Host.Execute("show"));
		Assert.Contains(Analytics.RecordedEvents, e => e.Name == "Gold_spending_burningSpear");
		Check.NoErrors();
	}

	[Fact]
	public void TooLittleGoldBuysNothingInEitherList()
	{
		SeededTown.Start("shop-poor", 150, 0);

		SeededTown.Play("click SailButton", "click ShopButton", "wait 1", "click Item2/BuyButton", "click Item3/BuyButton");

		Assert.Equal(GameController.GameScene.Town_Shop, GameController._currentGameScene);
		Assert.Equal(150, PlayerProgressionData.Instance.PlayerGold);
		// 150 gold buys neither item, so their summed quantities stay 0.
		Assert.Equal(0, InventoryItemsData.Instance.GetInventoryItem(2).qty + InventoryItemsData.Instance.GetInventoryItem(3).qty);
		Check.NoErrors();
	}

	[Fact]
	public void AnIAPPackReachesTheStoreWhichAnswersUnpaidSoNothingIsCredited()
	{
		SeededTown.Start("shop-iap-unpaid", 0, 0);

		SeededTown.Play("click GoldButton", "wait 1");
		Assert.Equal(GameController.GameScene.Menu_Gold, GameController._currentGameScene);
		Host.Execute("click BuyGold1Button");

		Assert.Equal("gold_1", Unibiller.PurchaseAttempts.Last().ItemId);
		// Unibiller records the attempt for gold_1 and answers with its unpaid reason, so gold,
		// the first-purchase flag and its event all stay unset.
		Assert.Equal(Unibiller.UnpaidReason, Unibiller.PurchaseAttempts.Last().Reason);
		Assert.Equal(0, PlayerProgressionData.Instance.PlayerGold);
		Assert.False(PlayerProgressionData.Instance.FirstIAP);
		Assert.DoesNotContain(Analytics.RecordedEvents, e => e.Name == "First_Time_IAP");
		Check.NoErrors();
	}

	[Fact]
	public void APaidPackCreditsItsPearlsOrGoldAndOnlyTheFirstPurchaseIsRecorded()
	{
		SeededTown.Start("shop-iap-paid", 0, 0);

		// A completion is armed before each pack that should succeed, once for the pearls and once
		// for the gold.
		Unibiller.CompleteNextPurchaseForTest();
		SeededTown.Play("click PearlButton", "wait 1", "click BuyPearl1Button", "click QuitButton", "wait 1");
		Unibiller.CompleteNextPurchaseForTest();
		SeededTown.Play("click GoldButton", "wait 1", "click BuyGold2Button");

		// pearl_1 credits 50 pearls and gold_2 30000 gold; the pearl pack came first, so the
		// single First_Time_IAP event names it.
		Assert.Equal(50, PlayerProgressionData.Instance.PlayerPearl);
		Assert.Equal(30000, ES2.Load<int>("Save_playerGold"));
		Assert.True(PlayerProgressionData.Instance.FirstIAP);
		var first = Assert.Single(Analytics.RecordedEvents, e => e.Name == "First_Time_IAP");
		Assert.Equal("pearl_1", first.Data["IAP_Type"]);
		Check.NoErrors();
	}
}
