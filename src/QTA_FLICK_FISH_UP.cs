/*
 * Runs a countdown dial that takes 50 seconds to sweep. Each external ReduceObject call removes
 * one of five units of weight; reaching zero reports a win and destroys the object at once. If the
 * timer ends first, a loss is reported half a second later.
 */
using UnityEngine;
using System.Collections;

public class QTA_FLICK_FISH_UP : MonoBehaviour {

	public Transform _timerObject;
	float _t, _timeSpeed=50;
	bool _isTimeUp;

	Vector3 _endRot 	= new Vector3(0,0,-22);
	Vector3 _startRot 	= new Vector3(0,0,-155);

	int _weight = 5;

	// Use this for initialization
	void Start () 
	{
		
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

	public void ReduceObject()
	{
		_weight--;
		if(_weight<=0)
		{
			// victory.
            EventManager.EndQTAMiniGameMethod(1, 0);
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateTimer();
	}
}
