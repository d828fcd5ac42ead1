using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

// The engine stand-in and the game's singletons are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Check
{
	/// <summary>No exception or logged error in the game since the host started.</summary>
	public static void NoErrors()
	{
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}

	/// <summary>An empty save folder of that name, made the game's, so a test can seed it before the start.</summary>
	public static string FreshSave(string name)
	{
		string save = Path.Combine(Path.GetTempPath(), "fishing-tests", name);
		if (Directory.Exists(save)) Directory.Delete(save, true);
		Application.persistentDataPathOverride = save;
		return save;
	}

	/// <summary>The last analytics event of that name the game sent.</summary>
	public static AnalyticsEvent LastEvent(string name)
	{
		return Analytics.RecordedEvents.LastOrDefault(e => e.Name == name);
	}
}
