/*
 * Runs the rod-enhancement tutorial as numbered steps held in state. The first three steps run by
 * themselves on two-second Invoke timers, and each grants a rod. Later steps wait for taps on
 * highlighted buttons, whose handlers select rods in rodManager by index. The last of those
 * handlers triggers the fuse in RodEnhanceManager and schedules the next step. Step 11 sends the
 * player to the ocean scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnhanceRodTutorial : MonoBehaviour {
	public Text dialogBox;
	public Image npcFace;
	public Transform dialogParent;
	public Transform dialogFrame;
	public GameObject button1;
	public GameObject button2;
	public GameObject button3;
	public GameObject button4;
	public GameObject playButton;
	public GameObject btnEnhance;
	public RodsInventoryShow rodManager;
	private List<string> dialog;
	private int state;

	void Awake() {
		dialog = new List<string>();
		dialog.Add("The first thing you need is some rods to spare. \nHere, take these old rods that I'm not using any more.");
		dialog.Add("(Gives 3 rods)");
		dialog.Add("(Gives 3 rods)");
		dialog.Add("(Gives 3 rods)");
		dialog.Add("Now, let's select the base rod that you want to enhance.");
		dialog.Add("Then, select the rods that I gave you. These are called material rods and they will be sacrificed.");
		dialog.Add("Ok, you're all set. Let's see how your new rod hold up against that fish.");
		dialog.Add(string.Empty);
		dialog.Add(string.Empty);
		dialog.Add("The rod you're sacrificing has been lost. In return, your base rod is now improved.");
		dialog.Add("Now let's see what your new rod can do");
		dialog.Add("Let us go back to the sea");
		dialog.Add(string.Empty);
	}

	void OnEnable() {
		state = 0;
		Invoke("StartEvent", 1);

	}

	void StartEvent() {
		ResetView();
		StartCoroutine("ShowText", dialog[state]);
	}

	public void OnClick() {
		ResetView();

		Debug.Log("State dialog " + state);
		// States 0 to 2 each hide the dialog and call OnClick again two seconds later, so three
		// rods are granted in turn without input (0 → 1 → 2 → 3).
		if(state == 0) {
			dialogParent.gameObject.SetActive(false);
			UiGetRod.Instance.AddTutorialRod("D1");
			Invoke("OnClick", 2);
		}

		if(state == 1) {
			dialogParent.gameObject.SetActive(false);
			UiGetRod.Instance.AddTutorialRod("D1");
			Invoke("OnClick", 2);
		}

		if(state == 2) {
			dialogParent.gameObject.SetActive(false);
			UiGetRod.Instance.AddTutorialRod("D1");
			Invoke("OnClick", 2);
		}

		// Refreshing the enhance inventory first lets the rods just granted appear. Translate is
		// relative, so each time this step runs the frame moves a further 200 units up. Disabling
		// the panel's Button stops dialog taps from advancing the tutorial.
		if(state == 3) {
			dialogParent.gameObject.SetActive(true);
			RodEnhanceManager.Instance.RefreshItemInventory();
			dialogFrame.transform.Translate(0, 200, 0);
			dialogParent.GetComponent<Button>().enabled = false;
			button1.SetActive(true);
		}

		if(state == 4) {
			dialogParent.gameObject.SetActive(true);
			button2.SetActive(true);
		}

		if(state == 5) {
			dialogParent.gameObject.SetActive(true);
			npcFace.sprite = Resources.Load<Sprite>("Assets/Textures/NPC/ui_quest_7");
			playButton.SetActive(true);

			AnalyticsEventManager.Instance.SendAnalytics("Complete_tutorial", new Dictionary<string, object>() {{"Tutorial_Step", "Enhance_rod"}});
			Debug.Log("SEND ANALYTICS FINISH ENHANCE TUTORIAL");
		}

		if(state == 11) {
			gameObject.SetActive(false);
			GoToSea();
		}

		// The counter advances after the branches. Each branch above therefore reacts to the step
		// being left, and the text typed out belongs to the next entry.
		state ++;
		StartCoroutine("ShowText", dialog[state]);
		// With 13 entries, every state reachable here is at most 12, so each call clears
		// GameController._onTutorial.
		if(state <= dialog.Count - 1) {
			GameController._onTutorial = false;
		}
	}

	public void GoToSea() {
		Debug.Log("Should have go to sea");
		QuestGenerator.Instance.AddCurrentQuest(3);
		Debug.Log("ADD CURRENT QUEST FROM ENHANCE TUTORIAL TO 3");
		PlayerProgressionData.Instance._currentLocation= 1;
		PlayerProgressionData.Instance._currentSite = 2;
		GameController.SetGameScene = GameController.GameScene.OceanInGame;
		EventManager.StartLoadLevelMethod("Ocean");
	}

	/// <summary>
	/// ClickRod1 to ClickRod4 pick rodItems 0 to 3 in order. Only ClickRod1 calls OnClick, which
	/// shows button2. The others just move the highlight to the next button, ending at btnEnhance.
	/// </summary>
	public void ClickRod1() {
		rodManager.HandleonClickRodItemEvent(rodManager.rodItems[0]);
		OnClick();
	}

	public void ClickRod2() {
		rodManager.HandleonClickRodItemEvent(rodManager.rodItems[1]);
		ResetView();
		button3.SetActive(true);
	}

	public void ClickRod3() {
		rodManager.HandleonClickRodItemEvent(rodManager.rodItems[2]);
		ResetView();
		button4.SetActive(true);
	}

	public void ClickRod4() {
		rodManager.HandleonClickRodItemEvent(rodManager.rodItems[3]);
		ResetView();
		btnEnhance.SetActive(true);
	}

	/// <summary>
	/// Runs the fuse, hides the panel while it plays, and advances five seconds later; with state
	/// at 5, that call shows the Play button and reports completion.
	/// </summary>
	public void ClickEnhance() {
		RodEnhanceManager.Instance.OnButtonFusePressed();
		btnEnhance.SetActive(false);
		dialogParent.gameObject.SetActive(false);
		Invoke("OnClick", 5);
	}

	/// <summary>
	/// OnClick calls this first, so any branch that hides the panel must do so after it.
	/// </summary>
	void ResetView() {
		button1.SetActive(false);
		button2.SetActive(false);
		button3.SetActive(false);
		button4.SetActive(false);
		btnEnhance.SetActive(false);
		playButton.SetActive(false);
		dialogParent.gameObject.SetActive(true);
		AudioManager.PlaySound("sfxBack");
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
