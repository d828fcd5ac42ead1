/*
 * Sends player analytics to Amazon Mobile Analytics through a scene singleton. Init must run
 * first. It makes sure an Amazon.UnityInitializer exists, sets the network flag and global
 * attributes, builds Cognito credentials and gets the MobileAnalyticsManager that SendCustomEvent
 * records through. Login and logout only add or remove the playerId global attribute on the shared
 * globalEvent. SendCustomEvent turns a dictionary into the attributes and metrics of a new
 * CustomEvent.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Amazon.CognitoIdentity;
using Amazon.MobileAnalytics.MobileAnalyticsManager;
using Amazon.Runtime;
using Amazon.Runtime.Internal.Util;
using amazonMobileAnalytics = Amazon.MobileAnalytics;

using Amazon.MobileAnalytics.Util.Internal.PlatformServices;

public class AmazonMobileAnalyticsService : MonoBehaviour {

	public static AmazonMobileAnalyticsService _instance;

	[SerializeField]
	private string _bundleId = string.Empty;
	[SerializeField]
	private string _bundleVersion = string.Empty;

	
	/// <summary>
	/// Found with FindObjectOfType on first access and then cached; it returns null if the scene
	/// has no instance.
	/// </summary>
	public static AmazonMobileAnalyticsService Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<AmazonMobileAnalyticsService>();
			}
			return _instance;
		}
	}
	
	MobileAnalyticsManager analyticsManager;

	private string IdentityPoolId{
		get{
			return "YOUR_COGNITO_IDENTITY_POOL_ID";
		}
	}

	private string appId{

		get{
			return "YOUR_MOBILE_ANALYTICS_APP_ID";
		}

	}
	CognitoAWSCredentials _credentials;
	private Amazon.RegionEndpoint regionEndPoint = Amazon.RegionEndpoint.USEast1;

	/// <summary>
	/// Used only as the handle for adding, reading and removing global attributes; this object
	/// itself is never recorded.
	/// </summary>
	CustomEvent globalEvent = new CustomEvent("playerMembership");

	public void Init(){


		// The initializer object is created only when none exists, so calling Init again adds no
		// duplicate.
		if (FindObjectOfType<Amazon.UnityInitializer>() == null) {
			var unityInitializer = new GameObject("Unity Initializer");
			unityInitializer.AddComponent<Amazon.UnityInitializer>();
		}		

		Amazon.AWSConfigsMobileAnalytics.AllowUseDataNetwork = true;
		globalEvent.AddGlobalAttribute("app","YOUR_APP_ID");
		globalEvent.AddGlobalAttribute("deviceId", OpenUDID.GetUDID());//for deviceId
		
		_credentials = new CognitoAWSCredentials(
			IdentityPoolId,
			regionEndPoint);
		
		// analyticsManager stays null until this line runs, so SendCustomEvent throws at
		// RecordEvent if it is called before Init.
		analyticsManager = MobileAnalyticsManager.GetOrCreateInstance(_credentials,regionEndPoint,appId);
	}


	public void SetBundleIdAndVersion(){
		
	}

	public void SendLoginEvent(string playerId) {
		// The first playerId stays until SedLogoutEvent removes it, so a later login with another
		// id is ignored.
		if (string.IsNullOrEmpty(globalEvent.GetGlobalAttribute("playerId"))) {
			globalEvent.AddGlobalAttribute("playerId", playerId);
		}
	}

	public void SedLogoutEvent() {
		if (!string.IsNullOrEmpty(globalEvent.GetGlobalAttribute("playerId"))) {
			globalEvent.RemoveGlobalAttribute("playerId");
		}
	}

	public void SendIAPTransactionEvent(string productId, decimal price, string currency, string receipt = null, string signature = null) {
		MonetizationEvent monetizationEvent = new MonetizationEvent();
		monetizationEvent.Quantity = 1;
		monetizationEvent.ItemPrice = (double)price;
		monetizationEvent.ProductId = productId;
		monetizationEvent.Currency = currency;
	}


	public void SendCustomEvent(
		string customEventName,
		Dictionary<string, object> eventData) {

		var customEvent = new CustomEvent(customEventName);

		// Strings and bools become text attributes, and values that isNumeric() accepts become
		// double metrics; because of the branch order, a bool is never tested as numeric.
		foreach (var pair in eventData) {
			if (pair.Value is string) {
				// strings are attributes
				customEvent.AddAttribute(pair.Key, Convert.ToString(pair.Value));
			} else if (pair.Value is DateTime) {
				TimeSpan span = (DateTime.UtcNow - new DateTime(1970, 1, 1));
				int sec = (int)span.TotalSeconds;
			} else if (pair.Value is bool) {
				// bools are attributes
				customEvent.AddAttribute(pair.Key, Convert.ToString(pair.Value));
			} else if (pair.Value.isNumeric()) {
				// numerics are metrics
				customEvent.AddMetric(pair.Key, Convert.ToDouble(pair.Value));
			}
		}
		analyticsManager.RecordEvent(customEvent);
	} 
	
}
