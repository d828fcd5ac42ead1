/*
 * Fades a sprite's alpha between 0 and 1 with coroutines that each step a progress value from 0 to
 * 1, waiting 0.01 s between steps. ShowText and HideText fade in and out without deactivating the
 * object. Each flash variant fades in, runs a game step at full brightness, fades out and then
 * deactivates the object, so the object must be reactivated before another flash. Overlapping
 * calls each write the sprite colour in turn.
 */
using UnityEngine;
using System.Collections;

public class FlashEffect : MonoBehaviour {

	Color _color;
	Color _colorHide = new Color(1, 1, 1, 0);
	Color _colorShow = new Color(1, 1, 1, 1);

	tk2dSprite _sprite;

	bool _isFadeOut;
	bool _isFadeIn;
	bool _isFlashingIn;

	void Awake () {
		_sprite = GetComponent<tk2dSprite>();

		// The sprite starts transparent, so HideText called before any show returns at once.
		_sprite.color = _colorHide;
	}

	void OnEnable () {
        
	}

	void Start () {
	
	}

	public void ShowText() {
		// Clearing _isFadeOut makes a running FadeOut end at its next step, so a show wins over a
		// hide in progress.
		if (_isFadeOut) {
			_isFadeOut = false;
		}

		StartCoroutine(FadeIn());
	}

	public void HideText() {

		// This is an exact colour match: the fade is skipped only when the sprite is already fully
		// hidden, and a partial alpha still fades.
		if (_sprite.color == _colorHide) {
			return;
		}

		StartCoroutine(FadeOut());
	}

	public void ShowFlashing(bool normalFlash = false)
	{
		StartCoroutine(Flashing(normalFlash));
	}

	public void ShowFlashingRopeBreak()
	{
		StartCoroutine(FlashingEndFishing());
	}

	public void ShowFlashingVictory()
	{
		StartCoroutine(FlashingEndVictory());
	}

	public void ShowFlashingEndResult()
	{
		StartCoroutine(FlashingEndVictory(false));
	}

	public void StartQuickFlash(float flash = 0)
	{
		StartCoroutine(Quick_Flashing(flash));
	}

	IEnumerator Quick_Flashing(float flash = 0)
	{
		GetComponent<Renderer>().enabled = true;

		_isFlashingIn = true;
		
		// Progress rises by 5 times the frame time per step, about 0.083 at 60 fps, so each
		// direction takes about 12 steps. `flash` is the hold time in seconds at full white
		// between the two fades.
		float ftime = 0f;
		while (ftime < 1f) {
			ftime += 5f * Time.deltaTime;

			_color = Color.Lerp (_colorHide, _colorShow, ftime);
			_sprite.color = _color;

			yield return new WaitForSeconds (0.01f);
		}
		
		ftime = 0f;
		yield return new WaitForSeconds(flash);

		while (ftime < 1f) {
			ftime += 5f * Time.deltaTime;
			
			_color = Color.Lerp (_colorShow, _colorHide, ftime);
			_sprite.color = _color;
			
			yield return new WaitForSeconds (0.01f);
		}
		
		_isFlashingIn = false;
		
		yield return new WaitForSeconds (0.01f);
		// Deactivating stops every coroutine still running on this object, including any ShowText
		// or HideText fade.
		gameObject.SetActive(false);

	}

	IEnumerator Flashing(bool normalFlash = false)
	{
		GetComponent<Renderer>().enabled = true;

		_isFlashingIn = true;
		
		float ftime = 0f;
		while (ftime < 1f) {
			ftime += 1f * Time.deltaTime;
			
			_color = Color.Lerp (_colorHide, _colorShow, ftime);
			_sprite.color = _color;
			
			yield return new WaitForSeconds (0.01f);
		}
		
		ftime = 0f;
		// While the screen is fully white, the line is shown, _target is moved out of view, and
		// the camera jumps to the target fish with its texture set, so the switch is not seen. It
		// then holds for one second.
		if (!normalFlash) {
			//Wait to see 1:1 action 
			LineClass.Instance.ShowLine();
			
			BattleSystem.Instance._target.transform.position = new Vector3(0, -150, -9);
			InGameCameraClass.Instance.MoveCameraIntoAbsolutePosition(FishManager.FishTarget.GetComponent<Fish>()._fish.position);
			FishManager.FishTarget.SetTexture();
			EventManager.HideCoralMethod();
			
			yield return new WaitForSeconds(1.0f);
		}

		while (ftime < 1f) {
			ftime += 1f * Time.deltaTime;
			
			_color = Color.Lerp (_colorShow, _colorHide, ftime);
			_sprite.color = _color;
			
			yield return new WaitForSeconds (0.01f);
		}

		_isFlashingIn = false;

		yield return new WaitForSeconds (0.01f);

		gameObject.SetActive(false);
	}

	IEnumerator FlashingEndVictory(bool moveCam = true)
	{
		EventManager.HideBattleUIMethod();
		
		GetComponent<Renderer>().enabled = true;

		_isFlashingIn = true;
		
		float ftime = 0f;
		
		while (ftime < 1f) {
			ftime += 1f * Time.deltaTime;
			
			_color = Color.Lerp (_colorHide, _colorShow, ftime);
			_sprite.color = _color;
			
			yield return new WaitForSeconds (0.01f);
		}
		
		ftime = 0f;
		// With moveCam false, used by ShowFlashingEndResult, the UI switch and camera move are
		// skipped, leaving a plain flash after the battle UI is hidden.
		if (moveCam)
		{
			EventManager.HideExplorationUIMethod();
			EventManager.HideBattleUIMethod();
			EventManager.ShowInGameFishingResultEffectMethod();
			EventManager.ShowFishingResultMethod(FishManager.FishResult.Success);
			
			InGameCameraClass.Instance.MoveCameraIntoResultPosition(new Vector3(0, 11.5f, -100));
		}

		while (ftime < 1f) {
			ftime += 1f * Time.deltaTime;
			
			_color = Color.Lerp (_colorShow, _colorHide, ftime);
			_sprite.color = _color;
			
			yield return new WaitForSeconds (0.01f);
		}
		
		_isFlashingIn = false;
		
		yield return new WaitForSeconds (0.01f);
		
		gameObject.SetActive(false);
	}
	
	IEnumerator FlashingEndFishing()
	{
		GetComponent<Renderer>().enabled = true;

		_isFlashingIn = true;
		
		float ftime = 0f;
		while (ftime < 1f) {
			ftime += 1f * Time.deltaTime;
			
			_color = Color.Lerp (_colorHide, _colorShow, ftime);
			_sprite.color = _color;
			
			yield return new WaitForSeconds (0.01f);
		}
		
		ftime = 0f;
		// The line is hidden at peak brightness, so its removal is masked by the flash.
		LineClass.Instance.HideLine();

		while (ftime < 1f) {
			ftime += 1f * Time.deltaTime;
			
			_color = Color.Lerp (_colorShow, _colorHide, ftime);
			_sprite.color = _color;
			
			yield return new WaitForSeconds (0.01f);
		}

		_isFlashingIn = false;

		yield return new WaitForSeconds (0.01f);
		gameObject.SetActive(false);
	}

	IEnumerator FadeIn() {

		_isFadeIn = true;
		
		float ftime = 0f;
		while (ftime < 1f) {
			ftime += 5f * Time.deltaTime;
			
			_color = Color.Lerp (_colorHide, _colorShow, ftime);
			_sprite.color = _color;
			
			yield return new WaitForSeconds (0.01f);
		}
		
		_isFadeIn = false;

		yield return new WaitForSeconds (0.01f);
	}

	IEnumerator FadeOut() {

		_isFadeOut = true;

		float ftime = 0f;
		while (ftime < 1f) {
			// This fade runs at 1 per second of frame time, five times slower than FadeIn.
			ftime += 1f * Time.deltaTime;
			
			_color = Color.Lerp (_colorShow, _colorHide, ftime);
			_sprite.color = _color;

			// If ShowText cleared the flag mid-fade, the loop ends at once and the FadeIn started
			// by ShowText takes over the colour.
			if (!_isFadeOut) {
				ftime = 1f;
				_color = _colorShow;
			}

			yield return new WaitForSeconds (0.01f);
		}

		_isFadeOut = false;

		yield return new WaitForSeconds (0.01f);
	}
}
