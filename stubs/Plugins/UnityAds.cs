// Stand-in for Unity Ads (UnityEngine.Advertisements), written from what the game's scripts call; not Unity's
// code. An ad service that is always ready and whose every ad is watched to the end: Show records the zone
// and calls the result callback with ShowResult.Finished, after which isShowing is false again.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		/// <summary>Called with the outcome once the ad has closed.</summary>
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static readonly List<string> _shownZones = new List<string>();

		/// <summary>The zones of the ads shown, oldest first (null stands for the default zone).</summary>
		public static IReadOnlyList<string> ShownZones { get { return _shownZones; } }

		/// <summary>True while an ad is on screen, that is, only inside Show before the ad closes.</summary>
		public static bool isShowing { get; private set; }

		/// <summary>Whether an ad of the zone (null: the default zone) can be shown now: always, unless one is showing.</summary>
		public static bool IsReady(string zoneId) { return !isShowing; }

		public static void Show(string zoneId, ShowOptions options)
		{
			if (isShowing) throw new InvalidOperationException("Unity Ads: an ad is already showing");
			_shownZones.Add(zoneId);
			isShowing = true;
			isShowing = false;
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}

		/// <summary>Host/tests: forgets the ads shown.</summary>
		public static void Reset() { _shownZones.Clear(); isShowing = false; }
	}
}
