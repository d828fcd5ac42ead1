/*
 * On start, sends a session analytics event, plus a tutorial-start event when the event
 * progression state is 0. After half a second it picks the first scene: the title screen with the
 * Ocean level for state 0, otherwise the Town level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartGame : MonoBehaviour 
{
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () {
		// The coroutine sends the session event.
		StartCoroutine("CheckInitComplete");
	}
	
	IEnumerator CheckInitComplete()
	{
		// The state is read here and again after the wait, so each branch uses the value current
		// at that moment.
		if(PlayerProgressionData.Instance.EventProgressionState==0)
		{
			AnalyticsEventManager.Instance.SendAnalytics("Initiate_tutorial", new Dictionary<string, object>
			                                             {
				{ "First time playing", 0 }
			});
		}

		SendAnalyticsSession();

		yield return new WaitForSeconds(0.5f);
		if(PlayerProgressionData.Instance.EventProgressionState==0)
		{
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_TitleScreen);
			EventManager.StartLoadLevelMethod("Ocean");
		}
		else
		{
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);
			EventManager.StartLoadLevelMethod("Town");
		}
	}

	void SendAnalyticsSession ()
	{
		System.DateTime myDateTime = System.DateTime.Now;
		System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
		System.DateTime currentDate = System.DateTime.Now;
		// The offset is taken for the current local time, so it includes daylight saving where
		// that applies. Only whole hours are logged and sent, so a +5:30 zone reports 5.
		System.TimeSpan currentOffset = localZone.GetUtcOffset(currentDate);
		Debug.Log("TIME ZONE IS " +currentOffset.Hours);
		AnalyticsEventManager.Instance.SendAnalytics("Initiate_session",new Dictionary<string, object>
		                                             {
			{"Fuel_available",PlayerProgressionData.Instance.Playerfuel},
			{ "Time stamp",myDateTime},
			{ "Time zone",currentOffset.Hours}
		});
	}
}
