/*
 * Darkens the screen edges with four sliced sprites. Start makes them fully transparent and
 * inactive, ShowDarkerEffect activates them and fades them to opaque black, and HideEffect clears
 * and deactivates them again. The static Instance is the last object whose Awake ran, so callers
 * can use it only after that point. ShowEffect only activates the frames and keeps their current
 * colour, so after Start or HideEffect they stay invisible unless a fade follows.
 */
using UnityEngine;
using System.Collections;

public class CinematicFrameEffect : MonoBehaviour {

	public tk2dSlicedSprite _topFrame;
	public tk2dSlicedSprite _bottomFrame;
	public tk2dSlicedSprite _leftFrame;
	public tk2dSlicedSprite _rightFrame;

	static CinematicFrameEffect _instance;
	public static CinematicFrameEffect Instance
	{
		get {
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	void Start() {
		_topFrame.color = new Color(0, 0, 0, 0);
		_bottomFrame.color = new Color(0, 0, 0, 0);
		_leftFrame.color = new Color(0, 0, 0, 0);
		_rightFrame.color = new Color(0, 0, 0, 0);

		_topFrame.gameObject.SetActive(false);
		_bottomFrame.gameObject.SetActive(false);
		_leftFrame.gameObject.SetActive(false);
		_rightFrame.gameObject.SetActive(false);
	}

	public void ShowDarkerEffect() {
		_topFrame.gameObject.SetActive(true);
		_bottomFrame.gameObject.SetActive(true);
		_leftFrame.gameObject.SetActive(true);
		_rightFrame.gameObject.SetActive(true);

		// Sets the y offsets: top and left to -1, bottom and right to +1. The x offset is reset to
		// 0, and z is kept so the draw order is unchanged.
		_topFrame.transform.localPosition = new Vector3(0, -1, _topFrame.transform.localPosition.z);
		_bottomFrame.transform.localPosition = new Vector3(0, 1, _bottomFrame.transform.localPosition.z);
		_leftFrame.transform.localPosition = new Vector3(0, -1, _leftFrame.transform.localPosition.z);
		_rightFrame.transform.localPosition = new Vector3(0, 1, _rightFrame.transform.localPosition.z);

		StartCoroutine(FadeInEffect());
	}

	public void ShowEffect()
	{
		_topFrame.gameObject.SetActive(true);
		_bottomFrame.gameObject.SetActive(true);
		_leftFrame.gameObject.SetActive(true);
		_rightFrame.gameObject.SetActive(true);
	}

	public void HideEffect()
	{
		_topFrame.color = new Color(0f, 0f, 0f, 0f);
		_bottomFrame.color = new Color(0f, 0f, 0f, 0f);
		_leftFrame.color = new Color(0f, 0f, 0f, 0f);
		_rightFrame.color = new Color(0f, 0f, 0f, 0f);

		_topFrame.gameObject.SetActive(false);
		_bottomFrame.gameObject.SetActive(false);
		_leftFrame.gameObject.SetActive(false);
		_rightFrame.gameObject.SetActive(false);
	}

	public void ShowReleaseAlert()
	{
	}
	
	IEnumerator FadeInEffect() {
		// Alpha rises by twice the last frame's time on each step, but each step waits 0.03 s,
		// which spans several frames. At 60 fps that is about 0.033 per step, so the fade takes
		// about 30 steps, roughly one second.
		float alp = 0f;
		while (alp < 1f) {
			alp += 2f * Time.deltaTime;
			_topFrame.color = new Color(0, 0, 0, alp);
			_bottomFrame.color = new Color(0, 0, 0, alp);
			_leftFrame.color = new Color(0, 0, 0, alp);
			_rightFrame.color = new Color(0, 0, 0, alp);

			yield return new WaitForSeconds(0.03f);
		}

		// The last increment can push alp past 1, so the colour is set to exactly opaque at the
		// end.
		_topFrame.color = new Color(0, 0, 0, 1);
		_bottomFrame.color = new Color(0, 0, 0, 1);
		_leftFrame.color = new Color(0, 0, 0, 1);
		_rightFrame.color = new Color(0, 0, 0, 1);

		
		yield return new WaitForSeconds(0.01f);
	}

	void Update () {
	}
}
