/*
 * A tapping mini-game: TabButton adds 90 to a gauge, while Update drains it at 250 per second.
 * Reaching _maxGauge of 1000 triggers Success, and letting the 7-second timer run out triggers
 * Failed. Both report through EventManager and destroy the object after half a second. _isDestroy
 * stops further taps and updates. The normalized gauge _g drives the scale and rotation of the
 * circle, gauge and shine visuals.
 */
using UnityEngine;

/*
	QTA : Fill The Gauge by Tapping Button until 100% in Time.
*/

public class QTA_Fill_The_Gauge : MonoBehaviour 
{
	private int[] _patterns;
	private int _selectedPattern;
	private int _weight, _weightGoal;
    float _t, _g, _gauge;
	bool _isDestroy;
	QTA_Fill_The_Gauge _instance;

	public Transform _timerObject;
	public Transform _gaugeObject;
	public Transform _textTap;
	public tk2dSpriteAnimator _shiningEffect;
	public tk2dSprite _button;
	public tk2dClippedSprite _buttonGauge;
	public tk2dClippedSprite _circleGauge;

	bool _tapped;

	float _maxGauge = 1000;
	float _gaugeForce = 1f;
	float _gaugeResistance = 250;	

	float _timeSpeed = 0.2f;
	Vector3 _startRot 	= new Vector3(0,0,-22);
	Vector3 _endRot 	= new Vector3(0,0,-155);

	Vector3 _startGRot 	= new Vector3(0,0,22);
	Vector3 _endGRot 	= new Vector3(0,0,160);

	Vector3 _startSize 	= new Vector3(2f,2f,0);
	Vector3 _endSize 	= new Vector3(2.5f,2.5f,0);

	Vector3 _startGSize = new Vector3(0.35f, 0.35f, 0);
	Vector3 _endGSize 	= new Vector3(1.0f, 1.0f, 0);

	float _sensitivity = 12.0f;

	void Awake()
	{
		_instance = this;
		// This overrides the field's initial value and sets the timer to roughly 1/7 per second,
		// giving a 7-second dial.
		_timeSpeed 	= 0.14285715f;
	}

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
		
	}

	// Use this for initialization
	void Start () 
	{
		
	}

	void ButtonDown()
	{
	}

	void ButtonUp()
	{
	}

	void TabButton()
	{
		if(_isDestroy)		
			return;		
		
		_shiningEffect.PlayFrom("ShiningBlinkingOnce",0);
		// Draining at 250 per second means about 2.8 taps per second only hold the gauge steady;
		// filling it needs a faster rate.
		_gauge+=90.0f;
		
		// Each tap shrinks the tap text to 0.3. Update grows it back at 6 per second, so it
		// reaches full size in about 0.12 seconds.
		_textTap.localScale = new Vector3(0.3f,0.3f,1);

		if(_gauge<=100)
		{
			_gauge = 100;
		}
		_tapped=true;
	}

	// update scale and rotation of the gauge.
	void UpdateGauge()
	{
		_circleGauge.transform.localScale = Vector3.Lerp(_startGSize, _endGSize, _g);
		_gaugeObject.transform.localEulerAngles = Vector3.Slerp(_startGRot, _endGRot, _g);
		_shiningEffect.transform.localScale = Vector3.Lerp(_startSize, _endSize, _g);
	}

	void Failed()
	{
		EventManager.StartComplimentEffectMethod(0, false);
		Destroy(gameObject, 0.5f);
		EventManager.StartQuickFlashEffectMethod(0);
		EventManager.EndQTAMiniGameMethod(0, 0);
		_isDestroy	= true;
	}

	void Success()
	{
		Destroy(gameObject, 0.5f);
		EventManager.StartComplimentEffectMethod(2, false);
		EventManager.StartQuickFlashEffectMethod(0);
		EventManager.EndQTAMiniGameMethod(1, 0);
		_isDestroy=true;
	}

    void Update()
    {
		if(_isDestroy) return;


		// The gauge can drain below zero. The clamping Lerp and Slerp keep the visuals at their
		// start state.
		if(_gaugeForce>0)
			_gauge -= _gaugeResistance*Time.deltaTime;

		// check max gauge, call victory.
		if(_gauge > _maxGauge)
		{			
			_gauge = _maxGauge;
			_isDestroy=true;

			_shiningEffect.transform.localPosition 	= new Vector3(0, 0, -0.5f);
			_shiningEffect.transform.localScale 	= new Vector3(4f,4f,2);
			_shiningEffect.PlayFrom("ShiningEffect", 0);
			_textTap.localScale = new Vector3(1f,1f,1);
			Success();
		}

		// scaling tapTap
		Vector3 a;
		Vector3 currA = _textTap.localScale;

		if(currA.x <1.0f)
		{
			a = _textTap.localScale;
			a.x = a.y += 6.0f*Time.deltaTime;
			_textTap.localScale = a;
			
		}
		else
		{
			_textTap.localScale = new Vector3(1,1,1);			
		}

		// update gauge
		_g = _gauge/_maxGauge;
		if(_t<1.0f)
		{
			_t += _timeSpeed*Time.deltaTime;
			_timerObject.transform.localEulerAngles = Vector3.Lerp(_startRot, _endRot,_t);
			UpdateGauge();
		}
		else		
		{
			Failed();
		}
    }
}
