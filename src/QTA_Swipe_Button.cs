/*
 * A swipe-sequence marker that pops in with a scale punch and a blink clip when enabled, then
 * fades out and destroys itself once SetSuccess, SetFailure or OnTap starts the fade. OnTap
 * reports this marker's weight to the QTA_Swipe_Sequence stored by SetQTAParrent and picks the
 * break or shine clip from its answer.
 */
using UnityEngine;

public class QTA_Swipe_Button : MonoBehaviour
{
	public tk2dSprite _button;
	private tk2dSpriteAnimator _shiningEffect;
	private QTA_Swipe_Sequence _qta;

	float t;
	private bool _isDestroy;
	private bool _isFadeOut;

	int _weigth = 1;

	Color cStart = new Color (1f, 1f, 1f, 1f);
	Color cEnd = new Color (1f, 1f, 1f, 0);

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

	public void SetSuccess ()
	{
				_shiningEffect.PlayFrom ("ShiningEffect", 0);
				t = 0;
				_isFadeOut = true;


	}

	public void SetFailure ()
	{
				_shiningEffect.PlayFrom ("ShiningBreak", 0);
				t = 0;
				_isFadeOut = true;
	}

	/// <summary>
	/// Ignored while fading, so a marker reports its weight at most once; a CheckWeight result
	/// above 1 means a step was skipped.
	/// </summary>
	void OnTap ()
	{
		if (!_isFadeOut) {
			if (_qta.CheckWeight (_weigth) > 1) {
				_shiningEffect.PlayFrom ("ShiningBreak", 0);
			} else {
				_shiningEffect.PlayFrom ("ShiningEffect", 0);
			}
			t = 0;
			_isFadeOut = true;
		}
	}

	public void SetWeight (int weight)
	{
		_weigth = weight;
	}

	public void SetWeight (int weight,Color color)
	{
		_weigth = weight;
		_button.color = color;
	}

	public void SetQTAParrent (ref QTA_Swipe_Sequence qta)
	{
		_qta = qta;
	}

	// Update is called once per frame
	void Update ()
	{
	
		if (!_isFadeOut)
			return;

		if (_isDestroy)
			return;
		// t rises 5 per second, so the alpha fade takes about 0.2 seconds; the flags then make
		// later frames return early, so the delayed Destroy is queued once.
		if (t < 1) {
			_button.color = Color.Lerp (cStart, cEnd, t);
			t += 5 * Time.deltaTime;
		} else {
			_button.color = cEnd;
			_isFadeOut = false;
			_isDestroy = true;
			Destroy (this.gameObject, 0.3f);
		}
	}
}
