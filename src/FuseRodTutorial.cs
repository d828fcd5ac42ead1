/*
 * Scripts the fuse-rod tutorial as numbered steps. OnEnable shows the first line at once. Each
 * OnClick advances state, writes that step's line directly and may hide the panel to reveal a
 * single button. Dialog taps, the window and rod buttons, FinishAnimation and one-shot timers all
 * advance through OnClick.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FuseRodTutorial : MonoBehaviour {
	public Text dialogBox;
	public Transform dialogParent;
	public GameObject changeWindowBtn;
	public GameObject showRod;
	public GameObject btnRod1;
	public GameObject btnFuse;
	public RodsInventoryShow rodManager;
	private List<string> dialog;
	private int state;


	void Awake() {
		dialog = new List<string>();
		dialog.Add("Beside enhance, there's also another thing you could do in workshop");
		dialog.Add("Click this button to move into fuse window");
		dialog.Add(string.Empty);
		dialog.Add("Here you can fuse 2 rods you have to get a new rod of higher class");
		dialog.Add("But the rods you fuse need to be in the same class, and already on their max level");
		dialog.Add("Otherwise, they won't appear here");
		dialog.Add("You also can't fuse your equipped rod");
		dialog.Add("Here's an example");
		dialog.Add(string.Empty);
		dialog.Add(string.Empty);
		dialog.Add("Now try to fuse these two rods");
		dialog.Add(string.Empty);
		dialog.Add(string.Empty);
		dialog.Add("Then press this button to fuse");
		dialog.Add("Now you've already got a new rod, with a class higher than the two you sacrificed");
		dialog.Add("Just enhance your rod to get to max level so you can fuse it");
		dialog.Add(string.Empty);
	}

	void OnEnable() {
		state = 0;
		dialogBox.text = dialog[state];
		ResetView();
	}

	public void OnClick() {
		ResetView();
		state += 1;
		dialogBox.text = dialog[state];

		// Step 2 has no text; the panel hides and the change-window button stands in for it, and
		// ClickChangeWindow moves on to step 3.
		if(state == 2) {
			changeWindowBtn.SetActive(true);
			dialogParent.gameObject.SetActive(false);
		}

		// Steps 8 and 9 each advance themselves after 1.7 seconds, so both empty entries pass
		// without input; step 10 then refreshes the fusion inventory.
		if(state == 8) {
			dialogParent.gameObject.SetActive(false);
			Invoke("OnClick", 1.7f);
		}

		if(state == 9) {
			dialogParent.gameObject.SetActive(false);
			Invoke("OnClick", 1.7f);
		}

		if(state == 10) {
			RodFusionManager.Instance.RefreshItemInventory();
		}

		// The workshop switches to its fuse state before the rod button appears. Steps 11 and 12
		// each show btnRod1, and OnClickRod1 selects rodItems[1] and advances.
		if(state == 11) {
			workshopController.Instance._currentState = workshopController.WorkshopState.Fuse;
			btnRod1.SetActive(true);
			dialogParent.gameObject.SetActive(false);
		}

		if(state == 12) {
			btnRod1.SetActive(true);
			dialogParent.gameObject.SetActive(false);
		}

		if(state == 14) {
			btnFuse.SetActive(true);
			dialogParent.gameObject.SetActive(false);
		}

		// Index 16 is the last entry and is empty; the object deactivates, and the next enable
		// restarts at 0.
		if(state == 16) {
			gameObject.SetActive(false);
		}
	}

	void ResetView() {
		dialogParent.gameObject.SetActive(true);
		changeWindowBtn.SetActive(false);
		showRod.SetActive(false);
		btnRod1.SetActive(false);
		btnFuse.SetActive(false);
	}

	public void ClickChangeWindow() {
		OnClick();
	}

	public void FinishAnimation() {
		OnClick();
	}

	public void OnClickRod1() {
		rodManager.HandleonClickRodItemEvent(rodManager.rodItems[1]);
		OnClick();
	}

	/// <summary>
	/// Does not advance by itself; the next step comes from FinishAnimation or another OnClick.
	/// </summary>
	public void OnClickFuse() {
		RodFusionManager.Instance.OnButtonFusePressed();
		btnFuse.SetActive(false);
	}
}
