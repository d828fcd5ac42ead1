/*
 * A confirmation popup whose yes and no buttons each play a sound and hide it. The handlers are
 * added on enable and removed on disable, so showing the popup again does not stack them.
 */
using UnityEngine;

public class GachaPopUpConfirmation : MonoBehaviour {

	public tk2dUIItem btnYes;
	public tk2dUIItem btnNo;

	public GachaManager manager;

	void OnEnable(){
		btnYes.OnReleaseUIItem += OnButtonYesPressed;
		btnNo.OnReleaseUIItem += OnButtonNoPressed;
	}

	void OnDisable(){
		btnYes.OnReleaseUIItem -= OnButtonYesPressed;
		btnNo.OnReleaseUIItem -= OnButtonNoPressed;
	}

	void OnButtonYesPressed(tk2dUIItem item){
		AudioManager.PlaySound("sfxPurchase");
		gameObject.SetActive(false);
	}

	void OnButtonNoPressed(tk2dUIItem item){
		AudioManager.PlaySound("sfxCancel");
		gameObject.SetActive(false);
	}
}
