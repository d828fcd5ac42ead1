// The start of the Town: a saved player goes from StartScene through the loading screen to the Town.
using System.IO;
using Play;
using UnityEngine;
using Xunit;

public class TownBootTests
{
	[Fact]
	public void ASavedPlayerBootsIntoTheTownWhereTheStoryEventOfItsStatePlays()
	{
		string save = Path.Combine(Path.GetTempPath(), "fishing-tests", "town-boot");
		Host.Start(save, true);
		ES2.Save(1, "Save_PlayerTutorialState");
		Host.Start(save, false);

		Host.Execute("wait 3");

		Assert.Equal("Town", Application.loadedLevelName);
		Assert.Equal(GameController.GameScene.RealTimeEvent, GameController._currentGameScene);
		Assert.Contains("DialogText: Dialog 1-1", Host.Execute("show"));
		Check.NoErrors();
	}
}
