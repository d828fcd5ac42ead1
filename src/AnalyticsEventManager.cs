/*
 * Sends each game analytics event to both Unity Analytics and the Amazon service, then appends a
 * plain-text copy to a local file. It is a singleton that survives scene loads and turns tutorial
 * step ids raised by EventManager into named events. It also calls
 * AmazonMobileAnalyticsService.Init in Start. It keeps per-round counters: hit counts by type,
 * timers for the tutorial and the hook, and inventory snapshots used to count burning spear and
 * glove use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine.Analytics;
using Amazon;
using Amazon.Runtime;
using Amazon.CognitoIdentity;
using Amazon.MobileAnalytics.MobileAnalyticsManager;
using amazonMobileAnalytics = Amazon.MobileAnalytics;

using Amazon.MobileAnalytics.Util.Internal.PlatformServices;


public class AnalyticsEventManager : MonoBehaviour {

	private static AnalyticsEventManager _instance;
	private DateTime startTime;
	private DateTime startHook;
	private MobileAnalyticsManager analyticsManager;

	public int normalHitCount;
	public int weakHitCount;
	public int criticalHitCount;

	private int initBurning;
	private int initGloves;

	public static AnalyticsEventManager Instance{
		get{
			return _instance;
		}
	}
	/// <summary>
	/// Instance is set before any Start runs, so other scripts can use it from their Start. The
	/// tutorial timer starts here, when the object first loads.
	/// </summary>
	void Awake(){
		_instance = this;
		SetTimeTutorial();
		DontDestroyOnLoad(this);
	}
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means a disabled or destroyed object gets no
	/// step events.
	/// </summary>
	void OnEnable(){
		EventManager.onSendTutorialStepAnalyticEvent += HandleonSendTutorialStepAnalyticEvent;
	}
	void OnDisable(){
		EventManager.onSendTutorialStepAnalyticEvent -= HandleonSendTutorialStepAnalyticEvent;
	}

	void HandleonSendTutorialStepAnalyticEvent (int eventId)
	{
		// Each id from 1 to 18 sends the same action name with a different Tutorial_Step label;
		// any other id sends nothing.
		switch(eventId){
			case 1:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Tap button to hook");
				SendAnalytics(actionName,data);
				break;
			}
			case 2:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Caught first fish");
				SendAnalytics(actionName,data);
				break;
			}
			case 3:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Tension over the limit");
				SendAnalytics(actionName,data);
				break;
			}
			case 4:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Tension too low");
				SendAnalytics(actionName,data);
				break;
			}
			case 5:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Tension in the green zone");
				SendAnalytics(actionName,data);
				break;
			}
			case 6:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Caught 2nd fish");
				SendAnalytics(actionName,data);
				break;
			}
			case 7:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Caught 3rd fish");
				SendAnalytics(actionName,data);
				break;
			}
			case 8:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Caught strange fish");
				SendAnalytics(actionName,data);
				break;
			}
			case 9:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Bait Intro ");
				SendAnalytics(actionName,data);
				break;
			}
			case 10:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Bait remaining tutorial");
				SendAnalytics(actionName,data);
				break;
			}
			case 11:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Lost bahamut");
				SendAnalytics(actionName,data);
				break;
			}
			case 12:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Caught bahamut minion");
				SendAnalytics(actionName,data);
				break;
			}
			case 13:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Time limit intro");
				SendAnalytics(actionName,data);
				break;
			}
			case 14:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Time limit remaining");
				SendAnalytics(actionName,data);
				break;
			}
			case 15:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Item use power gloves");
				SendAnalytics(actionName,data);
				break;
			}
			case 16:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Item use burning spears");
				SendAnalytics(actionName,data);
				break;
			}
			case 17:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","Caught bahamut minion 2");
				SendAnalytics(actionName,data);
				break;
			}
			case 18:{
				string actionName = "Complete_tutorial";
				Dictionary<string,object> data = new Dictionary<string, object>();
				data.Add("Tutorial_Step","caught bahamut minion 3");
				SendAnalytics(actionName,data);
				break;
			}			

		}
	}

	void Start () {

		// Amazon Init happens here, after every Awake. A SendAnalytics call made before this point
		// fails in the Amazon step and is only logged.
		AmazonMobileAnalyticsService.Instance.Init();

	}

	public void SendAnalytics(string name, Dictionary<string, object> parameters){

		// Unity Analytics is sent first. If the Amazon call throws, the Unity event has already
		// gone out, but the early return means the local file gets no entry.
		try{
			Analytics.CustomEvent(name, parameters);

			AmazonMobileAnalyticsService.Instance.SendCustomEvent(name,parameters);
		}catch(Exception e) {
			
			Debug.LogWarning("error " + e.Message);
			return;
		}
		
		// Builds the file entry, which starts with three newlines. For example, tutorial id 2
		// gives 'Analytics Complete_tutorial' followed by 'Tutorial_Step = Caught first fish'.
		string param = "\n\n\nAnalytics " + name;
		foreach (KeyValuePair<string, object> pair in parameters){
			param += "\n" + pair.Key + " = ";
			param += pair.Value;
		}
		
		SaveDataToFile(param);

	}


	void SaveDataToFile(string data)
	{
		
		// The file lives in persistentDataPath and grows across sessions; nothing here clears it.
		string filePath = Application.persistentDataPath + "/AnalyticsData.txt";
		
		try 
		{
			
			if(!File.Exists(filePath)){
				//Create the file for writing.
				File.WriteAllText(filePath, data);
			}else
			{
				//Append the file.
				File.AppendAllText(filePath, data);
			}
			
		}
		catch (Exception  exception)
		{
			// Write failures are only logged, so the file step never makes an analytics call
			// throw.
			Debug.Log(exception);
		}
		
	}

	public void SetTimeTutorial(){
		startTime = DateTime.Now;
	}

	/// <summary>
	/// Seconds since the last SetTimeTutorial, measured on the local clock (DateTime.Now), so a
	/// clock change shifts the result.
	/// </summary>
	public double GetSpanTimeTutorial(){
		TimeSpan span = DateTime.Now.Subtract(startTime);
		return span.TotalSeconds;
	}

	public void SetHookTime(){
		startHook = DateTime.Now;
	}

	/// <summary>
	/// If SetHookTime was never called, startHook is DateTime.MinValue and the span is very large.
	/// </summary>
	public double GetSpanHook(){
		TimeSpan span = DateTime.Now.Subtract(startHook);
		return span.TotalSeconds;
	}

	public void ResetFishHit(){
		normalHitCount = 0;
		weakHitCount = 0;
		criticalHitCount = 0;

		// Takes a snapshot of the quantities of inventory items 1 and 2; GetBurningSpear and
		// GetGloves report the change since this point.
		initBurning = InventoryItemsData.Instance.GetInventoryItem(1).qty;
		initGloves = InventoryItemsData.Instance.GetInventoryItem(2).qty;
	}

	/// <summary>
	/// 1 counts as critical and 2 as normal; every other id, including 0 or a negative, counts as
	/// weak.
	/// </summary>
	public void AddHitCount(int id){

		if(id == 1){ // critical
			criticalHitCount++;
		}
		else if(id == 2){ // normal
			normalHitCount++;
		}
		else{ // weak
			weakHitCount++;
		}

	}

	public int GetBurningSpear(){
		// Returns the current quantity minus the snapshot, so items used show as a negative: 5 at
		// reset and 3 now gives -2. Before any ResetFishHit, the snapshot is 0.
		return InventoryItemsData.Instance.GetInventoryItem(1).qty - initBurning;
	}

	public int GetGloves(){
		return InventoryItemsData.Instance.GetInventoryItem(2).qty - initGloves;
	}
}
