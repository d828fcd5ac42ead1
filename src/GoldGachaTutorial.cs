/*
 * Hands the player a golden chest and points to the button that opens it. Enabling sets the
 * tutorial flag both here and on GachaInventory, and step 0 runs a second later. GiveRod grants
 * the chest and advances to step 1 after three more seconds. Later steps show a highlight and
 * finally close the tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoldGachaTutorial : MonoBehaviour {
	public Text dialogBox;
	public Transform dialogParent;
	public GameObject gachaBtn;
	public GachaWoodenSet woodenGacha;
	public GameObject platinumHighlight;
	public bool _inTutorial;
	private List<string> dialog;
	private int state;

	void Awake() {
		dialog = new List<string>();
		dialog.Add("I'll give you a golden chest");
		dialog.Add("Open your present by clicking here");
		dialog.Add("You'll find the BEST rods only in the Premium Chest");
	}
	void OnEnable() {
		state = 0;
		_inTutorial = true;
		GachaInventory.Instance.inTutorial = true;
		Invoke("StartEvent", 1);

	}

	void StartEvent() {
		OnClick();
	}

	public void OnClick() {
		ResetView();

		if(state == 0) {
			dialogParent.GetComponent<Button>().enabled = false;
			StartCoroutine("ShowText", dialog[state]);
			Invoke("GiveRod", 1);

		}

		if(state == 1) {
			gachaBtn.SetActive(true);
			StartCoroutine("ShowText", dialog[state]);

			AnalyticsEventManager.Instance.SendAnalytics("Complete_tutorial", new Dictionary<string, object>() {{"Tutorial_Step", "Collect golden chest"}});
		}

		if(state == 2) {
			dialogParent.GetComponent<Button>().enabled = true;
			StartCoroutine("ShowText", dialog[state]);
			platinumHighlight.SetActive(true);
		}

		if(state == 3) {
			gameObject.SetActive(false);
			GameController._onTutorial = false;
		}

		// state increments after the branches, so a call with state 3 closes the tutorial without
		// indexing the three-entry dialog list.
		state += 1;
	}

	void ResetView() {
		gachaBtn.SetActive(false);
		dialogParent.gameObject.SetActive(true);
		platinumHighlight.gameObject.SetActive(false);
		AudioManager.PlaySound("sfxBack");
	}

	/// <summary>
	/// Adds the golden chest, has woodenGacha recheck its button, then schedules step 1 three
	/// seconds later.
	/// </summary>
	void GiveRod() {
		UiGetRod.Instance.AddGoldenGacha();
		woodenGacha.CheckButton();
		Invoke("OnClick", 3);
	}

	IEnumerator ShowText (string text) {
		string thisText = string.Empty;
		int i = 0;
		while(thisText.Length < text.Length) {
			thisText += text[i];
			i += 1;
			dialogBox.text = thisText;
			yield return new WaitForSeconds(0.00001f);
		}
	}

	/// <summary>
	/// Only hides the panel and does not advance; step 2 waits for a later OnClick.
	/// </summary>
	public void OnGachaBtnClick() {
		ResetView();
		dialogParent.gameObject.SetActive(false);
	}
}
