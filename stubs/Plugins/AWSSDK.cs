// Stand-in for the AWS Mobile SDK for Unity (Cognito credentials and Mobile Analytics), written from what the
// game's scripts call; not the SDK's code. Nothing is sent anywhere: MobileAnalyticsManager.RecordEvent keeps
// each event (its type, attributes with the global ones, and metrics) in MobileAnalyticsManager.RecordedEvents.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Amazon
{
	/// <summary>The component the SDK wants in the scene; it does no work here.</summary>
	public class UnityInitializer : MonoBehaviour { }

	public static class AWSConfigsMobileAnalytics
	{
		/// <summary>Whether analytics may upload over mobile data as well as Wi-Fi (nothing uploads here).</summary>
		public static bool AllowUseDataNetwork { get; set; }
	}

	public sealed class RegionEndpoint
	{
		public static readonly RegionEndpoint USEast1 = new RegionEndpoint("us-east-1", "US East (Virginia)");

		public string SystemName { get; private set; }
		public string DisplayName { get; private set; }

		RegionEndpoint(string systemName, string displayName)
		{
			SystemName = systemName;
			DisplayName = displayName;
		}

		public override string ToString() { return SystemName; }
	}
}

namespace Amazon.Runtime
{
	/// <summary>Credentials for the AWS services (held, never sent).</summary>
	public abstract class AWSCredentials { }
}

namespace Amazon.Runtime.Internal.Util
{
	/// <summary>The SDK's log: writes through UnityEngine.Debug.</summary>
	public static class Logger
	{
		public static void Log(string message) { Debug.Log("[AWS] " + message); }
	}
}

namespace Amazon.CognitoIdentity
{
	/// <summary>Cognito identity-pool credentials: the pool and region are kept; no identity is fetched.</summary>
	public class CognitoAWSCredentials : Amazon.Runtime.AWSCredentials
	{
		public string IdentityPoolId { get; private set; }
		public RegionEndpoint Region { get; private set; }

		public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
		{
			if (string.IsNullOrEmpty(identityPoolId)) throw new ArgumentException("identityPoolId is empty", nameof(identityPoolId));
			IdentityPoolId = identityPoolId;
			Region = region ?? throw new ArgumentNullException(nameof(region));
		}
	}

	/// <summary>The result of an asynchronous Cognito call: the response or the exception.</summary>
	public class AmazonCognitoIdentityResult<TResponse>
	{
		public TResponse Response { get; private set; }
		public Exception Exception { get; private set; }
		public object State { get; private set; }

		public AmazonCognitoIdentityResult(TResponse response, Exception exception, object state)
		{
			Response = response;
			Exception = exception;
			State = state;
		}
	}
}

namespace Amazon.MobileAnalytics.Util.Internal.PlatformServices
{
	/// <summary>Placeholder: the game only names this namespace in a using directive.</summary>
	public static class PlatformServicesNamespace { }
}

namespace Amazon.MobileAnalytics.MobileAnalyticsManager
{
	/// <summary>An analytics event: a type, string attributes and number metrics. The global attributes are
	/// shared by every event and added to each one recorded.</summary>
	public class CustomEvent
	{
		static readonly Dictionary<string, string> _globalAttributes = new Dictionary<string, string>();
		readonly Dictionary<string, string> _attributes = new Dictionary<string, string>();
		readonly Dictionary<string, double> _metrics = new Dictionary<string, double>();

		public string EventType { get; private set; }

		public CustomEvent(string eventType)
		{
			if (string.IsNullOrEmpty(eventType)) throw new ArgumentException("eventType is empty", nameof(eventType));
			EventType = eventType;
		}

		public void AddAttribute(string attributeName, string attributeValue)
		{
			if (string.IsNullOrEmpty(attributeName)) throw new ArgumentException("attributeName is empty", nameof(attributeName));
			_attributes[attributeName] = attributeValue;
		}

		public void AddMetric(string metricName, double metricValue)
		{
			if (string.IsNullOrEmpty(metricName)) throw new ArgumentException("metricName is empty", nameof(metricName));
			_metrics[metricName] = metricValue;
		}

		public void AddGlobalAttribute(string attributeName, string attributeValue)
		{
			if (string.IsNullOrEmpty(attributeName)) throw new ArgumentException("attributeName is empty", nameof(attributeName));
			lock (_globalAttributes) _globalAttributes[attributeName] = attributeValue;
		}

		/// <summary>The global attribute's value, or null if it is not set.</summary>
		public string GetGlobalAttribute(string attributeName)
		{
			lock (_globalAttributes) return _globalAttributes.TryGetValue(attributeName, out string v) ? v : null;
		}

		public void RemoveGlobalAttribute(string attributeName)
		{
			lock (_globalAttributes) _globalAttributes.Remove(attributeName);
		}

		/// <summary>This event's attributes (the global ones beneath its own).</summary>
		public Dictionary<string, string> Attributes
		{
			get
			{
				Dictionary<string, string> all;
				lock (_globalAttributes) all = new Dictionary<string, string>(_globalAttributes);
				foreach (var kv in _attributes) all[kv.Key] = kv.Value;
				return all;
			}
		}

		public Dictionary<string, double> Metrics { get { return new Dictionary<string, double>(_metrics); } }

		/// <summary>Host/tests: clears the global attributes.</summary>
		public static void ClearGlobalAttributes() { lock (_globalAttributes) _globalAttributes.Clear(); }
	}

	/// <summary>A purchase event; its fields become attributes and metrics when it is recorded.</summary>
	public class MonetizationEvent : CustomEvent
	{
		public double Quantity { get; set; }
		public double ItemPrice { get; set; }
		public string ProductId { get; set; }
		public string Currency { get; set; }

		public MonetizationEvent() : base("_monetization.purchase") { }

		internal void Fill()
		{
			if (ProductId != null) AddAttribute("_product_id", ProductId);
			if (Currency != null) AddAttribute("_currency", Currency);
			AddMetric("_quantity", Quantity);
			AddMetric("_item_price", ItemPrice);
		}
	}

	/// <summary>An event as it was recorded.</summary>
	public sealed class RecordedEvent
	{
		public string AppId;
		public string EventType;
		public Dictionary<string, string> Attributes;
		public Dictionary<string, double> Metrics;
		public override string ToString() { return EventType + " (" + Attributes.Count + " attributes, " + Metrics.Count + " metrics)"; }
	}

	public class MobileAnalyticsManager
	{
		static readonly Dictionary<string, MobileAnalyticsManager> _instances = new Dictionary<string, MobileAnalyticsManager>();
		static readonly List<RecordedEvent> _recorded = new List<RecordedEvent>();

		/// <summary>Every event recorded by any manager, oldest first. Nothing is sent.</summary>
		public static List<RecordedEvent> RecordedEvents { get { return _recorded; } }

		public string AppId { get; private set; }
		public Amazon.Runtime.AWSCredentials Credentials { get; private set; }
		public RegionEndpoint Region { get; private set; }

		MobileAnalyticsManager(string appId, Amazon.Runtime.AWSCredentials credentials, RegionEndpoint region)
		{
			AppId = appId;
			Credentials = credentials;
			Region = region;
		}

		/// <summary>The manager of the app id, made on first use.</summary>
		public static MobileAnalyticsManager GetOrCreateInstance(Amazon.Runtime.AWSCredentials credential, RegionEndpoint regionEndpoint, string appID)
		{
			if (credential == null) throw new ArgumentNullException(nameof(credential));
			if (regionEndpoint == null) throw new ArgumentNullException(nameof(regionEndpoint));
			if (string.IsNullOrEmpty(appID)) throw new ArgumentException("appID is empty", nameof(appID));
			lock (_instances)
			{
				if (!_instances.TryGetValue(appID, out MobileAnalyticsManager m))
					_instances[appID] = m = new MobileAnalyticsManager(appID, credential, regionEndpoint);
				return m;
			}
		}

		public void RecordEvent(CustomEvent customEvent)
		{
			if (customEvent == null) throw new ArgumentNullException(nameof(customEvent));
			if (customEvent is MonetizationEvent money) money.Fill();
			RecordedEvent e = new RecordedEvent
			{
				AppId = AppId,
				EventType = customEvent.EventType,
				Attributes = customEvent.Attributes,
				Metrics = customEvent.Metrics,
			};
			lock (_recorded) _recorded.Add(e);
			Amazon.Runtime.Internal.Util.Logger.Log("recorded " + e);
		}

		/// <summary>Host/tests: forgets the managers and the recorded events.</summary>
		public static void Reset()
		{
			lock (_instances) _instances.Clear();
			lock (_recorded) _recorded.Clear();
		}
	}
}
