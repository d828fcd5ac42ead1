/*
 * Introduces the daily reward. One second after enabling, step 0 highlights the reward button and
 * blocks dialog taps. Pressing the button hides the frame behind a blocker for five seconds, then
 * the dialog resumes. Later taps close the tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GachaTutorial : MonoBehaviour {
	public Text dialogBox;
	public Image npcFace;
	public Transform dialogParent;
	public GameObject dialogFrame;
	public GameObject btnGacha;
	public GameObject blockerReward;
	private List<string> dialog;
	private int state;

	void Awake() {
		dialog = new List<string>();
		dialog.Add("Ok. Tap here to redeem your Daily Rewards.");
		dialog.Add("Wow, thanks Matey!");
		dialog.Add("Cool. Enjoy your gift!");
		dialog.Add(string.Empty);
	}

	void OnEnable() {
		state = 0;
		Invoke("StartEvent", 1);
	}

	void StartEvent() {
		OnClick();
	}

	public void OnClick() {
		ResetView();
		if(state == 0) {
			btnGacha.SetActive(true);
			// Dialog taps stay off until step 1 turns them back on; the five-second timer in
			// OnBtnGachaClick reaches that step.
			dialogParent.GetComponent<Button>().enabled = false;
			npcFace.sprite = Resources.Load<Sprite>("Assets/Textures/NPC/ui_quest_4");
		}

		if(state == 1) {
			dialogParent.GetComponent<Button>().enabled = true;
			npcFace.sprite = Resources.Load<Sprite>("Assets/Textures/NPC/ui_quest_0");
		}

		if(state == 2) {
			npcFace.sprite = Resources.Load<Sprite>("Assets/Textures/NPC/ui_quest_4");
		}

		if(state == 3) {
			gameObject.SetActive(false);
			GameController._onTutorial = false;
		}
		// Unlike the other tutorials, this one types the current step's line before incrementing,
		// so state always names the next step to run.
		StartCoroutine("ShowText", dialog[state]);
		state += 1;
	}

	public void OnBtnGachaClick() {
		ResetView();
		Debug.Log("THIS IS ON BUTTON GACHA CLICK");
		dialogFrame.SetActive(false);
		blockerReward.SetActive(true);
		// ShowNextDialog runs OnClick for step 1 once the blocker has been shown for five seconds.
		Invoke("ShowNextDialog", 5);
	}

	void ShowNextDialog() {
		Debug.Log("ENTERING SHOW NEXT DIALOG");
		OnClick();
	}

	void ResetView() {
		dialogParent.gameObject.SetActive(true);
		dialogFrame.SetActive(true);
		AudioManager.PlaySound("sfxBack");
		btnGacha.SetActive(false);
		blockerReward.SetActive(false);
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
}
