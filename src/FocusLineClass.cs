/*
 * Drives four focus-line sprites. A blink coroutine toggles them between opaque and transparent
 * every 0.05 s while _isFocus is true, and clearing _isFocus is what stops it. ShowFocusEffect
 * also shrinks the object from scale 2 to 1.5, then stops the blink, fades the sprites out and
 * deactivates the object. ShowBlinkingWowEffect blinks at a fixed 1.5 scale until
 * hideBlinkingWowEffect is called. StartFocus only reactivates and resets the sprites and starts
 * no coroutine.
 */
using UnityEngine;
using System.Collections;

public class FocusLineClass : MonoBehaviour {

	static FocusLineClass _instance;
	public static FocusLineClass Instance
	{
		get {
			return _instance;
		}
	}

	
	Color _color;
	Color _colorHide = new Color(1, 1, 1, 0);
	Color _colorShow = new Color(1, 1, 1, 1);

	float _focusSpeed = 1.5f;

	public bool _isFocus;

	public tk2dSprite _focus1;
	public tk2dSprite _focus2;
	public tk2dSprite _focus3;
	public tk2dSprite _focus4;


	void Awake()
	{
		_instance = this;
	}

	void OnEnable () {
        
	}
	void OnDisable()
	{
	}

	void Start () {
	
	}

	public void ShowFocusEffect() {
		this._isFocus = true;

		_focus1.color = _colorShow;
		_focus2.color = _colorShow;
		_focus3.color = _colorShow;
		_focus4.color = _colorShow;

		StartCoroutine(BlinkingEffect());

		transform.localScale = new Vector3(2, 2, 1);
		StartCoroutine(ScaleDown());
	}

	public void hideBlinkingWowEffect()
	{
		_isFocus = false;
		
		gameObject.SetActive(false);
	}

	public void ShowBlinkingWowEffect()
	{
		this._isFocus = true;
		
		_focus1.color = _colorShow;
		_focus2.color = _colorShow;
		_focus3.color = _colorShow;
		_focus4.color = _colorShow;
		
		transform.localScale = new Vector3(1.5f, 1.5f, 1);

		StartCoroutine(BlinkingEffect());
	}

	IEnumerator ScaleDown() {
		// Scale drops by 1.5 times the frame time per step, with 0.1 s between steps. At 60 fps
		// that is 0.025 per step, so going from 2 to 1.5 takes about 20 steps, or at least two
		// seconds.
		while (this.transform.localScale.x > 1.5f) {
			this.transform.localScale -= new Vector3(_focusSpeed * Time.deltaTime, _focusSpeed * Time.deltaTime, 0f);

			yield return new WaitForSeconds(0.1f);
		}

		// Clearing the flag ends the blink before the fade starts, so the two coroutines do not
		// fight over the colour.
		_isFocus = false;
		StartCoroutine(FadeOut());
	}

	IEnumerator BlinkingEffect()
	{
		int i = 0;
		_isFocus = true;
		while (_isFocus)
		{
			if (i % 2 == 0)
			{
				_focus1.color = _colorShow;
				_focus2.color = _colorShow;
				_focus3.color = _colorShow;
				_focus4.color = _colorShow;
			}
			else
			{
				_focus1.color = _colorHide;
				_focus2.color = _colorHide;
				_focus3.color = _colorHide;
				_focus4.color = _colorHide;
			}
			
			i++;

			yield return new WaitForSeconds(0.05f);
		}
	}

	IEnumerator FadeOut() {

		float ftime = 0f;
		while (ftime < 1f) {
			ftime += 5f * Time.deltaTime;
			
			_color = Color.Lerp (_colorShow, _colorHide, ftime);
			_focus1.color = _color;
			_focus2.color = _color;
			_focus3.color = _color;
			_focus4.color = _color;

			yield return new WaitForSeconds (0.01f);
		}

		yield return new WaitForSeconds (0.01f);
		gameObject.SetActive(false);
	}

	public void ResetFocus()
	{
		// StartCoroutine cannot run on an inactive object, so the fade is skipped when the object
		// is already hidden.
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(FadeOut());
		}
	}

	public void StartFocus()
	{
		gameObject.SetActive(true);
		
		_isFocus = true;
		
		_focus1.color = _colorShow;
		_focus2.color = _colorShow;
		_focus3.color = _colorShow;
		_focus4.color = _colorShow;
		
		transform.localScale = new Vector3(2, 2, 1);
	}


	void Update () {
		if (!_isFocus) return;
	}
}
