/*
 * Rotates this object's local z angle to show rod health as a trail that sweeps from the last
 * health share to the current one. The event handler stores the three health values and sets _t to
 * zero; Update then moves the angle over about _speed seconds until _t reaches 1.
 */
using UnityEngine;

public class RodHealthGaugeTrail : MonoBehaviour
{
	private float _lHealth;
	private float _mHealth;
	private float _cHealth;
	private float _lv; //last percentage
	private float _gv; //current percentage
	private float _lvr; //Last Value in range
	private float _gvr; //Current Value in range

	private Vector3 _RodLifeLineRot;
	private float _t = 1;
	private float _speed = 1;

	void Awake ()
	{
	}

	void OnEnable()
	{
		EventManager.onUpdateRodHealthTrailEvent += HandleonUpdateRodHealthTrailEvent;
	}
	
	void OnDisable()
	{
		EventManager.onUpdateRodHealthTrailEvent -= HandleonUpdateRodHealthTrailEvent;
	}


	void HandleonUpdateRodHealthTrailEvent (float lHealth, float cHealth, float mHealth)
	{
		_lHealth = lHealth;
		_cHealth = cHealth;
		_mHealth = mHealth;
		_t = 0;
	}

	void Update ()
	{
		if (_t < 1)
		{
			// With _speed at 1 the sweep lasts about one second; at 60 frames per second each
			// frame adds about 0.0167 to _t.
			_t += 1 / _speed * UnityEngine.Time.deltaTime;
			_lv = _lHealth / _mHealth;
			_gv = _cHealth / _mHealth;

			// Maps the health share onto 0 to 148 degrees, so 50 of 100 health gives 74.
			_lvr = Mathf.Lerp (0, 148, _lv);
			_gvr = Mathf.Lerp (0, 148, _gv);

			// Only z is replaced; x and y keep their current values.
			_RodLifeLineRot = transform.localEulerAngles;
			_RodLifeLineRot.z = Mathf.Lerp (_lvr, _gvr, _t);
			transform.localEulerAngles = _RodLifeLineRot;
		}
	}
}
