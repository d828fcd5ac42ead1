/*
 * Guides the player through buying items. One second after each enable, the first line is typed
 * out. Each OnClick then hides the action buttons, advances the step, writes that step's line
 * directly and reveals the button the step needs. The last step shows a Play button, which closes
 * the tutorial and clears GameController._onTutorial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BoostTutorial : MonoBehaviour {
	public Text dialogBox;
	public Image npcFace;

	public Transform dialogParent;
	public Transform dialogFrame;
	public GameObject btnPower;
	public GameObject btnSpear;
	public GameObject btnPlay;
	private List<string> dialog;
	private int state;

	void Awake() {
		dialog = new List<string>();
		dialog.Add("This is where you can buy items here");
		dialog.Add("Try to buy 2 Power Gloves");
		dialog.Add("Try to buy 2 Power Gloves");
		dialog.Add("And 1 Burning Spear");
		dialog.Add("Let's try the effect");
	}

	void OnEnable() {
		state = 0;
		// The delay keeps the first line off screen for one second after the object becomes
		// active.
		Invoke("StartEvent", 1);
	}

	void StartEvent() {
		ResetView();
		StartCoroutine("ShowText", dialog[state]);
	}

	void ResetView() {
		dialogParent.gameObject.SetActive(true);
		btnPower.SetActive(false);
		btnSpear.SetActive(false);
		btnPlay.SetActive(false);
	}

	public void OnClick() {
		Debug.Log("STATE NOW " + state);
		ResetView();
		state ++;
		dialogBox.text = dialog[state];
		// Every advance credits 3000 gold and then raises the gold UI update, so the displayed
		// total follows.
		PlayerProgressionData.Instance.AddPlayerGold(3000, "Ini cheat lhoo");
		EventManager.UpdateUIMethod(UIManager.UIType.GOLD);
		if (state == 1) {
			// With the panel's Button off, tapping the dialog no longer advances it; OnClickPlay
			// turns the Button back on when the tutorial closes.
			dialogParent.GetComponent<Button>().enabled = false;
			btnPower.SetActive(true);
		}
		if (state == 2) {
			dialogFrame.gameObject.SetActive(false);
			btnPower.SetActive(true);
		}
		if (state == 3) {
			dialogFrame.gameObject.SetActive(true);
			btnSpear.SetActive(true);
		}
		if (state == 4) {
			btnPlay.SetActive(true);

			AnalyticsEventManager.Instance.SendAnalytics("Complete_tutorial", new Dictionary<string, object>() {{"Tutorial_Step", "Item use intro"}});
        }
	}

	public void OnClickPlay() {
		gameObject.SetActive(false);
		GameController._onTutorial = false;
		dialogParent.GetComponent<Button>().enabled = true;
	}

	/// <summary>
	/// Typewriter effect: one character is appended per iteration, and the wait is shorter than a
	/// frame, so about one character appears per frame; an empty string leaves dialogBox unchanged.
	/// </summary>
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
}
