/*
 * Resizes the booster frame for two layouts. Option one hides the booster window and uses the
 * shorter heights; option two shows it and uses the taller ones. Both keep each frame's current
 * width.
 */
using UnityEngine;

public class FishingBoostFrameSize : MonoBehaviour {
	public RectTransform mainFrame;
	public RectTransform fillFrame;
	public RectTransform backBtn;
	public RectTransform playBtn;
	public RectTransform bottomFrame;
	public GameObject boosterWindow;

	public void ShowOptionOne()
	{
		boosterWindow.SetActive(false);
		mainFrame.sizeDelta = new Vector2(mainFrame.rect.width,823);
		fillFrame.sizeDelta = new Vector2(fillFrame.rect.width,739);
	}

	public void ShowOptionTwo()
	{
		boosterWindow.SetActive(true);
		mainFrame.sizeDelta = new Vector2(mainFrame.rect.width,1167);
		fillFrame.sizeDelta = new Vector2(fillFrame.rect.width,1078);
	}
}
