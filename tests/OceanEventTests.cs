// Bahamut and the boss fish (J25) and the live-ops timed competition (J26), played from a saved progression.
using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using static OceanFishingTests;

public class OceanEventTests
{
	static void Play(params string[] lines) { OceanFishingTests.Play(lines); }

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
