/*
 * Runs a click-through dialog. Each enable restarts at the first line. Each OnClick advances one
 * line and writes it straight into dialogBox. At the ninth entry, which is empty, the object hides
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AquariumTutorial : MonoBehaviour {
	public Text dialogBox;
	private List<string> dialog;
	private int state = 0;

	void Awake() {
		dialog = new List<string>();
		dialog.Add("Welcome to the aquarium");
		dialog.Add("This is where you store aquarium fishes you already caught");
		dialog.Add("As you can see, you have 1 fish here for now");
		dialog.Add("From the time you caught, this fish undergo a research that will be finish according to time in its head");
		dialog.Add("But you can also fasten its research by paying");
		dialog.Add("Try to fasten this fish research");
		dialog.Add("When a research finish, you'll get a reward");
		dialog.Add("Try to catch as many aquarium fishes as you could and research them here");
		dialog.Add(string.Empty);
	}

	void OnEnable() {
		state = 0;
		dialogBox.text = dialog[state];
		ResetView();
	}

	void ResetView() {
	}

	public void OnClick() {
		ResetView();

		state += 1;
		dialogBox.text = dialog[state];
		// Index 8 is the empty last entry, so the box is blanked just before the object
		// deactivates; the next enable sets state back to 0.
		if(state == 8) {
			gameObject.SetActive(false);
		}
	}
}
