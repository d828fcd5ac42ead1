/*
 * Measures session length from Awake to application quit. On quit it sends a Finish_session
 * analytics event with the remaining fuel and stores the elapsed minutes in player progression.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayTimeCounterManager : MonoBehaviour {

    private static PlayTimeCounterManager _instance;
    public static PlayTimeCounterManager Instance
    {
        get { return _instance; }
    }

    DateTime startTime;

    void Awake()
    {
        _instance = this;
        startTime = System.DateTime.Now;
        // Keeps the object across scene loads so startTime covers the whole session.
        DontDestroyOnLoad(this);
    }

    void OnApplicationQuit()
    {
        Debug.Log("THIS GAME IS CLOSED AND SENDING ANALYTICS");

        AnalyticsEventManager.Instance.SendAnalytics("Finish_session", new Dictionary<string, object>
        {
            {"Fuel remaining", PlayerProgressionData.Instance.Playerfuel}
        });

        // Gives fractional minutes; for example 90 seconds gives 1.5.
        TimeSpan timeDelta = DateTime.Now.Subtract(startTime);
        PlayerProgressionData.Instance.SetMinutesPlaying(timeDelta.TotalMinutes);
    }
}
