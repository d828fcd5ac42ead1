/*
 * Runs a timed quick-time gesture. Each frame rotates _timerObject from -155 to -22 degrees over
 * five seconds. When time runs out, the failure result (0,0) is reported after half a second and
 * the object is destroyed. CheckVictory instead reports (1,0) and destroys the object at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QTA_GESTURE : MonoBehaviour {

	public Transform _timerObject;
	private float _t = 0;
	private bool _isTimeUp;
	private float _timeSpeed = 5f;
	private Vector3 _endRot = new Vector3(0, 0,- 22);
	private Vector3 _startRot = new Vector3(0, 0,- 155);


	// Use this for initialization
	void Start () {
	
	}

	public void CheckVictory()
	{
		EventManager.EndQTAMiniGameMethod(1,0);
		Destroy(gameObject);
	}

	IEnumerator FinishQTA(){
		yield return new WaitForSeconds(0.5f);
		EventManager.EndQTAMiniGameMethod(0,0);
		Destroy(gameObject);
	}

	private void UpdateTimer(){
		if(_t < 1){
			// _t grows by deltaTime/5 per frame, so it reaches 1 after five seconds.
			_t += (1f/_timeSpeed)*Time.deltaTime;
			_timerObject.transform.localEulerAngles = Vector3.Lerp(_startRot,_endRot,_t);
		}
		else if(!_isTimeUp){
			// The flag makes sure FinishQTA starts only once, even though Update keeps calling
			// this after _t reaches 1.
			_isTimeUp = true;
			StartCoroutine(FinishQTA());
		}
	}

	// Update is called once per frame
	void Update () {
		UpdateTimer();
	}
}
