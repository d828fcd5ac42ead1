/*
 * A numbered tap target that pops in when enabled, punches its scale and swaps its sprite when
 * tapped, and reports its weight to whichever parent SetQTAParrent stored: a QTA_Tap_Sequence or a
 * QTA_MOVING_TAP. The parent's CheckWeight answer picks the break or shine clip; the sprite and
 * its number then fade out together and the object destroys itself.
 */
using UnityEngine;

public class QTA_Tap_Button : MonoBehaviour
{

	public tk2dSprite _button;
	public tk2dTextMesh _textButton;
	float t;
	private bool _isDestroy;
	private bool _isFadeOut;

	int _weigth = 1;

	Color cStart = new Color (1f, 1f, 1f, 1f);
	Color cEnd = new Color (1f, 1f, 1f, 0);
	private tk2dSpriteAnimator _shiningEffect;

	void Awake ()
	{
		_shiningEffect = transform.FindChild ("ShiningStart").GetComponent<tk2dSpriteAnimator> ();
	}
	
	void Start ()
	{

	}

	void OnEnable ()
	{
		_isDestroy = false;
		t = 0;

		iTween.ScaleFrom (gameObject, iTween.Hash ("x", 0f, "y", 0f, "z", 0f,
			"EasyType", iTween.EaseType.punch));

		_shiningEffect.PlayFrom ("ShiningBlinkingOnce", 0);
	}

	void OnDisable ()
	{
		
	}

	QTA_Tap_Sequence _qta;
	QTA_MOVING_TAP _qtam;
	/// <summary>
	/// The punch, sprite swap and sound run on every tap, but the weight is reported only on the
	/// first; later taps during the fade do not reach the parent.
	/// </summary>
	void OnTap ()
	{
		iTween.PunchScale (gameObject, iTween.Hash ("x", 0.2f, "y", 0.5f, "time", 0.3f,
			"oncomplete", "OnCompleteExit", "oncompletetarget", gameObject));
		// Sprite 1 shows during the 0.3 second punch; OnCompleteExit restores sprite 0 when iTween
		// finishes.
		_button.SetSprite (1);

		AudioManager.PlaySound ("sfxConfirmation");
		if (!_isFadeOut) {

			// A QTA_Tap_Sequence parent takes precedence; _qtam is used only when no sequence was
			// set.
			if (_qta == null) {
				if (_qtam.CheckWeight (_weigth) > 1) {
					_shiningEffect.PlayFrom ("ShiningBreak", 0);
				} else {
					_shiningEffect.PlayFrom ("ShiningEffect", 0);
			 }
			
			} else {
				if (_qta.CheckWeight (_weigth) > 1) {
					_shiningEffect.PlayFrom ("ShiningBreak", 0);
				} else {
					_shiningEffect.PlayFrom ("ShiningEffect", 0);
				}
			}
			t = 0;
			_isFadeOut = true;

		}
	}

	void OnCompleteExit ()
	{
		_button.SetSprite (0);
	}

	public void SetWeight (int weight)
	{
		_weigth = weight;
		// The number shown is the weight, which the parent checks against the tap order.
		_textButton.text = ""+_weigth;
	}

	public void SetWeight (int weight, Color color)
	{
		_weigth = weight;
		_button.color = color;
		_textButton.text = ""+_weigth;
	}

	public void SetQTAParrent (ref QTA_Tap_Sequence qta)
	{
		_qta = qta;
	}

	public void SetQTAParrent (ref QTA_MOVING_TAP qta)
	{
		_qtam = qta;
	}

	// Update is called once per frame
	void Update ()
	{
		// Resets the world rotation every frame, so the button stays upright under a rotated
		// parent.
		transform.eulerAngles = Vector3.zero;
			
		if (!_isFadeOut)
			return;
		
		if (_isDestroy)
			return;
		
		// The text colours are set and committed each frame, so the number fades with the sprite
		// over about 0.2 seconds.
		if (t < 1) {
			_button.color = Color.Lerp (cStart, cEnd, t);
			_textButton.color = _button.color;
			_textButton.color2 = _button.color;
			_textButton.Commit ();
			t += 5 * Time.deltaTime;
		} else {
			_button.color = cEnd;

			_textButton.color = _button.color;
			_textButton.color2 = _button.color;
			_textButton.Commit ();
			_isFadeOut = false;
			_isDestroy = true;
			Destroy (this.gameObject, 0.3f);
		}
	}
}
