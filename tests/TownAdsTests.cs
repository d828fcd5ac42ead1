// J36, J37: the Town's rewarded video ad and its reward types, and the cross-promotion banner's link.
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Each test seeds a Town with SeededTown.Start, giving no gold and no pearls. It then checks the
/// ads through the shown zones, the saved balances, the screen text or the opened URLs.
/// </summary>
public class TownAdsTests
{
	[Fact]
	public void AVideoAdWatchedToTheEndGivesGoldOrPearls()
	{
		SeededTown.Start("ads-video", 0, 0);

		Host.Execute("click VideoAdButton");

		Assert.Equal("randomRewardVideoAds", Advertisement.ShownZones.Last());
		// The reward is random, so the test only checks that gold plus pearls rose above the
		// seeded zero.
		Assert.True(ES2.Load<int>("Save_playerGold") + ES2.Load<int>("Save_playerPearl") > 0);
		Assert.Matches(@"ItemName: \d+ (GOLD|PEARL)", Host.Execute("show"));
		Check.NoErrors();
	}

	[Fact]
	public void EachAdRewardTypeGivesItsAmount()
	{
		SeededTown.Start("ads-types", 0, 0);
		PlayerProgressionData player = PlayerProgressionData.Instance;
		(int gold, int pearls)[] expected = { (0, 1), (1000, 0), (1500, 0), (0, 2), (0, 0) };

		// SetType chooses the reward before ShowAd pays it. expected[type - 1] is the change for
		// each type: for example, type 2 adds 1000 gold, type 4 adds 2 pearls, and type 5 adds
		// nothing.
		for (int type = 1; type <= 5; type++)
		{
			int gold = player.PlayerGold, pearls = player.PlayerPearl;
			UnityAdManager.Instance.SetType(type);
			UnityAdManager.Instance.ShowAd("randomRewardVideoAds");
			Assert.Equal(expected[type - 1], (player.PlayerGold - gold, player.PlayerPearl - pearls));
		}
		Check.NoErrors();
	}

	[Fact]
	public void TheCrossPromotionBannerOpensTheLinkOfTheBannerItShows()
	{
		SeededTown.Start("ads-promo", 0, 0);
		CrossPromoteAdsManager banner = Object.FindObjectOfType<CrossPromoteAdsManager>();

		for (int i = 0; i < 6; i++)
		{
			Host.Execute("click CrossPromoButton");
			// The expected link depends on which banner sprite is showing after the click, so each
			// click is checked against that sprite.
			string link = banner._bannerAds.sprite.name.EndsWith("mobads_banner") ? "http://m.onelink.me/fa4ab752" : "http://m.onelink.me/810f6e4b";
			Assert.Equal(link, Application.OpenedURLs.Last());
		}
		// Across six clicks both banners must appear, giving exactly two distinct links.
		Assert.Equal(2, Application.OpenedURLs.TakeLast(6).Distinct().Count());
		Check.NoErrors();
	}
}
