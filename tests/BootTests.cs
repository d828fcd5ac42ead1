using System.IO;
using Play;
using UnityEngine;
using Xunit;

/// <summary>The start: StartScene routes the player to the first scene through the loading screen.</summary>
public class BootTests
{
	[Fact]
	public void AFreshPlayerGoesFromStartSceneToTheOceanTutorial()
	{
		Host.Start(Path.Combine(Path.GetTempPath(), "fishing-tests", "boot"), true);
		Assert.Equal("StartScene", Application.loadedLevelName);

		Host.Execute("wait 3");

		Assert.Equal("Ocean", Application.loadedLevelName);
		Check.NoErrors();
	}
}
