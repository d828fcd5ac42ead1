// J38: the aquarium's research and prizes, through the Aquarium scene as the host builds it.
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class AquariumTests
{
	static void StartWithAquariumFish()
	{
		Host.Start(Path.Combine(Path.GetTempPath(), "fishing-tests", "aquarium"), true);
		AquariumFishes.Instance.AddFishes(0, 1001, 1);
		Engine.LoadLevelNow("Aquarium");
		Host.Execute("wait 1");
	}

	[Fact]
	public void AFinishedResearchPaysItsPrizeAndTheFishLeaves()
	{
		StartWithAquariumFish();
		Host.Execute("wait 300");

		Host.Execute("click Aquarium0/Research");

		Assert.Equal(0, AquariumFishes.Instance.GetFishCount());
		Assert.Contains(Analytics.RecordedEvents, e => e.Name == "Finish_research");
		Check.NoErrors();
	}

	[Fact]
	public void AnUnfinishedResearchIsHurriedForItsGoldCost()
	{
		StartWithAquariumFish();
		int gold = PlayerProgressionData.Instance.PlayerGold;

		Host.Execute("click Aquarium0/Research");
		Assert.True(Host.FindOnScreen("PopUpFasten/YesButton") != null);
		Host.Execute("click YesButton");

		Assert.Equal(0, AquariumFishes.Instance.GetFishCount());
		Assert.True(PlayerProgressionData.Instance.PlayerGold <= gold - AquariumModel.Instance.GetAquariumData(1).cost + 300);
		Check.NoErrors();
	}
}
