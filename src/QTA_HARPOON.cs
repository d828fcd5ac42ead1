/*
 * A harpoon mini-game with a 10-second dial timer. A pool of harpoon objects is created on Awake.
 * Holding charges a power value shown as a bar, and OnRelease fires a pooled harpoon at the spawn
 * point with velocity scaled from that power. A CheckWeight call from a hit reduces the weight to
 * zero and reports a win through CheckVictory, which cancels the pending failure. The timer or
 * HarpoonTapped starts FinishQTA, which reports a loss after half a second.
 */
using UnityEngine;
using System.Collections;

public class QTA_HARPOON : MonoBehaviour {
	
	public Transform _timerObject;
	float _t, _timeSpeed=10;
	bool _isTimeUp;

	float _ht, _harpoonSpeed=1;
	public HarpoonObject _harpoonObject;
	public Transform _harpoonSpawnPos;
	bool _isReleased;
	public Transform _gauge;

	Vector3 _endRot 	= new Vector3(0,0,-22);
	Vector3 _startRot 	= new Vector3(0,0,-155);

	int _weight=1;	
	int dir;

	void Awake()
	{
		// Creating _harpoonObject Pool
    	ObjectPoolExtensions.CreatePool(_harpoonObject);
	}

	// Use this for initialization
	void Start () 
	{
		
	}

	// call from virtual eyes.
	public void CheckVictory()
	{
		// victory
		StopAllCoroutines();
		EventManager.EndQTAMiniGameMethod(1, 0);
		// A win stops a pending failure; the object is destroyed 0.2 seconds later.
		Destroy(gameObject,0.2f);
	}

	IEnumerator FinishQTA()
	{
		yield return new WaitForSeconds(0.5f);
		EventManager.EndQTAMiniGameMethod(0, 0);
		Destroy(gameObject);
	}

	void UpdateTimer()
	{
		if(_t<1.0f)
		{
			_t += 1.0f/_timeSpeed*Time.deltaTime;
			_timerObject.transform.localEulerAngles = Vector3.Lerp(_startRot, _endRot,_t);
		}
		else if(!_isTimeUp)
		{
			_isTimeUp = true;
			StartCoroutine(FinishQTA());
		}
	}

	void UpdateHarpoon()
	{
		if(_isReleased) return;

		// The harpoon swings between the two dial angles, taking 1 second each way, until it is
		// released.
		if(dir==0)
		{
			if(_ht<1.0f)
			{
				_ht += 1.0f/_harpoonSpeed*Time.deltaTime;
				_harpoonObject.transform.localEulerAngles = Vector3.Lerp(_startRot, _endRot,_ht);
			}
			else
				dir=1;
		}
		else
		{
			if(_ht>0)
			{
				_ht -= 1.0f/_harpoonSpeed*Time.deltaTime;
				_harpoonObject.transform.localEulerAngles = Vector3.Lerp(_startRot, _endRot,_ht);
			}
			else
				dir=0;
		}
	}

	void HarpoonTapped()
	{
		_isReleased = true;
		StartCoroutine(FinishQTA());
	}

	public void CheckWeight()
	{
		// The zero guard keeps later hits from reporting a second win.
		if(_weight==0) return;
		_weight--;

		if(_weight<=0)
		{
			CheckVictory();
		}
	}

	float _power;
	float _addPower;
	float _powerMax=150;

	Vector3 _endPower 	= new Vector3(6.2f, 0,0);
	Vector3 _startPower = new Vector3(0, 0,0);
	bool _isHold;

	void OnHold()
	{
		_isHold = true;
		// A fresh hold starts at 20 power. The rate (200 + _addPower) grows by 100 per second each
		// second, so the 150 cap arrives in well under a second.
		if(_power<=0)
		{
			
			_power=20;
			_addPower = 50;
		}

	}

	void OnRelease()
	{
		_isHold = false;
		HarpoonObject h = ObjectPoolExtensions.Spawn(_harpoonObject);
		h.transform.position = _harpoonSpawnPos.position;
		h.transform.eulerAngles = _harpoonSpawnPos.eulerAngles;
		
		// Dividing by 1000 maps the 0 to 150 range to a velocity of 0 to 0.15.
		float power = _power/1000;

		h.SetVelocity(power, 0.4f);
	}

	// Update is called once per frame
	void Update() 
	{
		UpdateTimer();		
		
		if(_isHold)
		{
			if(_power<=_powerMax)
			{
				_addPower += 100*Time.deltaTime;

				_power += (200+_addPower) *Time.deltaTime;

				if( _power >= _powerMax)
				{
					_power = _powerMax;
					_addPower = _powerMax;
				}
			}
		}
		else
		{
			// Released power and its growth term both drain at 500 per second and stop at zero.
			if(_power>=0)
			{
				_addPower -= 500*Time.deltaTime;
				_power -= 500*Time.deltaTime;

				if(_addPower<=0)
					_addPower = 0;
				if(_power<=0)
					_power = 0;
			}
		}

		float h = _power/_powerMax;
		_gauge.localPosition = Vector3.Lerp(_startPower, _endPower, h);
	}
}
