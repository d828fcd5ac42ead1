/*
 * Fades a tk2d text mesh's colour. ShowTextCompliment sets the text with a red tint for a miss or
 * an amber one otherwise, then fades in, holds for 1.6 s, fades out and deactivates the object.
 * ShowText and HideText fade without deactivating. The tint replaces _colorHide and _colorShow, so
 * later fades use it too.
 */
using UnityEngine;
using System.Collections;

public class TextEffect : MonoBehaviour {

	Color _color;
	Color _colorHide = new Color(1, 1, 1, 0);
	Color _colorShow = new Color(1, 1, 1, 1);

	tk2dTextMesh _text;

	bool _isFadeOut;
	bool _isFadeIn;

	void Awake () {
		_text = GetComponent<tk2dTextMesh>();

		_text.color = _colorHide;
	}

	void Start () {
	
	}

	public void ShowTextCompliment(string stext, bool _isMiss = false) {
		if(_isMiss) {
			_colorHide = new Color(1, 0f, 0f, 0);
			_colorShow = new Color(1, 0f, 0f, 1);			
		}
		else {
			_colorHide = new Color(1, 0.8f, 0f, 0);
			_colorShow = new Color(1, 0.8f, 0f, 1);
		}

		// Does nothing when no text mesh was found on this object.
		if ((bool)_text) {

			_text.text = stext;
			_text.Commit();

			StartCoroutine(PerformComplimentEffect());
		}
	}

	public void ShowText() {
		if (_isFadeOut) {
			_isFadeOut = false;
		}

		StartCoroutine(FadeIn());
	}

	public void HideText() {

		// This compares against the current _colorHide, which ShowTextCompliment may have changed
		// to a tinted value.
		if (_text.color == _colorHide) {
			return;
		}

		StartCoroutine(FadeOut());
	}

	IEnumerator PerformComplimentEffect() {

		_isFadeIn = true;
		float ftime = 0f;

		Vector3 startPos = this.transform.localPosition;
		Vector3 centerPos = this.transform.localPosition + new Vector3(0, 1f, -0.05f);
		Vector3 endPos = this.transform.localPosition + new Vector3(0, 3f, -0.05f);
		
		while (ftime < 1f) {
			// The fade-in runs at 5 and the fade-out at 8 times the frame time per step: at 60
			// fps, about 12 steps in and 8 out, each waiting at least 0.01 s.
			ftime += 5f * Time.deltaTime;
			
			_color = Color.Lerp (_colorHide, _colorShow, ftime);
			_text.color = _color;
			
			yield return new WaitForSeconds (0.01f);
		}
		
		yield return new WaitForSeconds (1.6f);
		
		ftime = 0f;
		
		while (ftime < 1f) {
			ftime += 8f * Time.deltaTime;
			
			_color = Color.Lerp (_colorShow, _colorHide, ftime);
			_text.color = _color;

			yield return new WaitForSeconds (0.01f);
		}
		
		_isFadeIn = false;
		
		transform.localPosition = startPos;
		
		yield return new WaitForSeconds (0.01f);

		gameObject.SetActive(false);
	}

	IEnumerator FadeIn() {
		
		_isFadeIn = true;
		
		float ftime = 0f;
		while (ftime < 1f) {
			ftime += 8f * Time.deltaTime;
			
			_color = Color.Lerp (_colorHide, _colorShow, ftime);
			_text.color = _color;
			
			yield return new WaitForSeconds (0.01f);
		}
		
		_isFadeIn = false;
		
		yield return new WaitForSeconds (0.01f);
	}
	
	IEnumerator FadeOut() {
		
		_isFadeOut = true;
		
		float ftime = 0f;
		while (ftime < 1f) {
			ftime += 1f * Time.deltaTime;
			
			_color = Color.Lerp (_colorShow, _colorHide, ftime);
			_text.color = _color;
			
			// If ShowText clears the flag mid-fade, this loop ends and ShowText's fade-in takes
			// over.
			if (!_isFadeOut) {
				ftime = 1f;
				_color = _colorShow;
			}
			
			yield return new WaitForSeconds (0.01f);
		}
		
		_isFadeOut = false;

		yield return new WaitForSeconds (0.01f);
	}

	void Update () {
	}
}
