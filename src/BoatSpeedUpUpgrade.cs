/*
 * Confirmation dialog for the boat speed-up upgrade. Yes spends pearls, plays a purchase sound,
 * has BoatManager apply the speed-up and then closes the dialog. No plays a cancel sound and
 * closes it. Closing deactivates the object, which also unhooks both button listeners.
 */
using UnityEngine;

public class BoatSpeedUpUpgrade : MonoBehaviour 
{
	public tk2dUIItem buttonYes;
	public tk2dUIItem buttonNo;

	void OnEnable()
	{
		// Handlers are attached on each enable and removed in OnDisable, so reopening the dialog
		// does not stack duplicate subscriptions.
		buttonYes.OnReleaseUIItem += OnButtonYesPressed;
		buttonNo.OnReleaseUIItem += OnButtonNoPressed;
		RenderButton();
	}

	void OnDisable()
	{
		buttonYes.OnReleaseUIItem -= OnButtonYesPressed;
		buttonNo.OnReleaseUIItem -= OnButtonNoPressed;
	}

	private void OnButtonYesPressed(tk2dUIItem item)
	{
		// Clicked button Yes: the 10 pearls that the upgrade button shows pay for it
		if (PlayerProgressionData.Instance.PlayerPearl < 10)
			return;
		PlayerProgressionData.Instance.AddPlayerPearl(-10, "Speed Up Boat Upgrade");
		AudioManager.PlaySound("sfxPurchase");
		BoatManager.Instance.OnSpeedUpUpgrade();
		gameObject.SetActive(false);
	}

	private void OnButtonNoPressed(tk2dUIItem item)
	{
		// Clicked button No
		AudioManager.PlaySound("sfxCancel");
		gameObject.SetActive(false);
	}

	private void RenderButton()
	{

	}
}
