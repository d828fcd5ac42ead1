/*
 * Walks the player through equipping a rod. One second after enabling, OnClick moves to step 1 and
 * highlights a rod button. Picking the rod reveals the equip button. Equipping advances to step 2,
 * which offers a back button and clears GameController._onTutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipTutorial : MonoBehaviour {
	public Text dialogBox;
	public GameObject dialogParent;
	public GameObject btnRod1;
	public RodInventoryManager rodInvent;
	public GameObject btnEquip;
	public GameObject backButton;
	private List<string> dialog;
	private int state;

	void Awake() {
		dialog = new List<string>();
		dialog.Add(string.Empty);
		dialog.Add("Select this rod and then equip");
		dialog.Add("Go back to fishing");
	}

	void OnEnable() {
		state = 0;
		// OnClick increments before it reads the list, so the empty entry at index 0 is never
		// shown.
		Invoke("OnClick", 1);
	}

	void ResetView() {
		dialogParent.SetActive(true);
		btnRod1.SetActive(false);
		btnEquip.SetActive(false);
		backButton.SetActive(false);
	}

	public void OnClick() {
		ResetView();
		state += 1;

		if(state == 1) {
			btnRod1.SetActive(true);
			dialogParent.GetComponent<Button>().enabled = false;
		}

		if(state == 2) {
			backButton.SetActive(true);
		}

		StartCoroutine("ShowText", dialog[state]);
		if(state >= dialog.Count - 1) {
			GameController._onTutorial = false;
		}
	}

	/// <summary>
	/// Selects the second entry, rodItems[1], then moves the highlight to the equip button.
	/// </summary>
	public void OnClickRod1() {
		rodInvent.HandleonClickRodItemEvent(rodInvent.rodItems[1]);
		ResetView();
		btnEquip.SetActive(true);
	}

	/// <summary>
	/// Equips first, then advances to step 2, and only then reports completion.
	/// </summary>
	public void OnEquipClick() {
		rodInvent.OnButtonEquipPressed();
		OnClick();

		AnalyticsEventManager.Instance.SendAnalytics("Complete_tutorial", new Dictionary<string, object>() {{"Tutorial_Step", "Equip Tutorial"}});
	}

	public void OnBackBtnClick() {
		Debug.Log("Go back to sea");
		gameObject.SetActive(false);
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
