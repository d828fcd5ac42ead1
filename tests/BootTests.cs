// J01, J02: the start routes the player to the first scene, behind the loading screen.
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class BootTests
{
	[Fact]
	public void AFreshPlayerGoesToTheOceanTutorialWithTheSessionRecordedAndTheSavedSettingsApplied()
	{
		// Both starts use the same save folder: the first, with true, comes before the sound
		// setting is written, and the second, with false, comes after. That is why the second
		// start shows the UI category at 0 while the music category stays at 100.
		string save = Path.Combine(Path.GetTempPath(), "fishing-tests", "boot");
		Host.Start(save, true);
		ES2.Save(false, "_onSoundSettings");
		Host.Start(save, false);
		Assert.Equal("StartScene", Application.loadedLevelName);
		Assert.Equal(0f, AudioController.GetCategoryVolume("Sfx_UI"));
		Assert.Equal(100f, AudioController.GetCategoryVolume("MusicTown"));

		// A single three-second wait is enough for StartScene to route a fresh player to the
		// Ocean, and each start event is recorded exactly once.
		Host.Execute("wait 3");

		Assert.Equal("Ocean", Application.loadedLevelName);
		Assert.Single(Analytics.RecordedEvents, e => e.Name == "Initiate_tutorial");
		Assert.Single(Analytics.RecordedEvents, e => e.Name == "Initiate_session");
		Check.NoErrors();
	}

	[Fact]
	public void TheLoadingScreenShowsATipPageWhileTheLevelLoadsAndTheNewSceneSwitchesTheMusic()
	{
		Host.Start(Path.Combine(Path.GetTempPath(), "fishing-tests", "loading"), true);
		// At 0.7 s the level is still loading, exactly one tip page under FrameTemplate is active
		// and no music plays; two more seconds bring in the Ocean with its ambience.
		Host.Execute("wait 0.7");

		GameObject frame = GameObject.Find("LoadingScreen/FrameTemplate");
		Assert.NotNull(frame);
		Assert.Single(frame.transform.Cast<Transform>(), page => page.gameObject.activeSelf);
		Assert.Null(AudioController.MusicPlaying);

		Host.Execute("wait 2");

		Assert.Equal("Ocean", Application.loadedLevelName);
		Assert.Equal("msxOcean_Ambience", AudioController.MusicPlaying);
		Check.NoErrors();
	}
}
