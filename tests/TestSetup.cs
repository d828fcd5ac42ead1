using UnityEngine;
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
}
