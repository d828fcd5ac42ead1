/*
 * Shows one highlighted site button one second after enabling. Tapping it replaces it with a Play
 * button and reports the step complete. Play closes the tutorial and clears
 * GameController._onTutorial.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FishingSiteTutorial : MonoBehaviour {
	public GameObject dialogParent;
	public Transform dialogFrame;
	public GameObject btnSite;
	public GameObject btnPlay;
	private int state;

	void OnEnable() {
		state = 0;
		Invoke("StartEvent", 1);

	}

	void StartEvent() {
		ResetView();
		btnSite.SetActive(true);
	}

	public void OnClickSite() {
		ResetView();
		btnPlay.SetActive(true);

		AnalyticsEventManager.Instance.SendAnalytics("Complete_tutorial", new Dictionary<string, object>() {{"Tutorial_Step", "Free fishing tutorial"}});
	}

	public void OnPlayClick() {
		gameObject.SetActive(false);
		GameController._onTutorial = false;
	}

	/// <summary>
	/// Keeps the panel up but hides its dialog frame, so only the buttons show.
	/// </summary>
	void ResetView() {
		dialogParent.SetActive(true);
		dialogFrame.gameObject.SetActive(false);
		btnSite.SetActive(false);
		btnPlay.SetActive(false);
		AudioManager.PlaySound("sfxBack");
	}
}
