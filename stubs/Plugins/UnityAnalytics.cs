// Stand-in for Unity Analytics (UnityEngine.Analytics), written from what the game's scripts call; not Unity's
// code. Nothing is sent: each custom event is kept, with a copy of its data, in Analytics.RecordedEvents.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok,
		InvalidData,
	}

	/// <summary>A custom event as it was recorded.</summary>
	public sealed class AnalyticsEvent
	{
		public string Name;
		public Dictionary<string, object> Data;
		public override string ToString() { return Name + " (" + Data.Count + " values)"; }
	}

	public static class Analytics
	{
		static readonly List<AnalyticsEvent> _recorded = new List<AnalyticsEvent>();

		/// <summary>Every custom event recorded, oldest first.</summary>
		public static List<AnalyticsEvent> RecordedEvents { get { return _recorded; } }

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			if (string.IsNullOrEmpty(customEventName)) return AnalyticsResult.InvalidData;
			Dictionary<string, object> copy = eventData != null ? new Dictionary<string, object>(eventData) : new Dictionary<string, object>();
			lock (_recorded) _recorded.Add(new AnalyticsEvent { Name = customEventName, Data = copy });
			return AnalyticsResult.Ok;
		}

		/// <summary>Host/tests: forgets the recorded events.</summary>
		public static void Reset() { lock (_recorded) _recorded.Clear(); }
	}
}
