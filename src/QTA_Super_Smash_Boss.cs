/*
 * Counts down a 12-second timer by swinging _timerObject's z rotation from -155 to -22 and ends
 * the round through EventManager.EndQTAMiniGameMethod, with result 1 after three ReduceWeight
 * calls or 0 when the swing completes. _isReachGoal stops the timer and further weight calls, so
 * FinishQTA starts only once.
 */
using UnityEngine;
using System.Collections;

public class QTA_Super_Smash_Boss : MonoBehaviour
{
	public Transform _timerObject;
	private float _timeSpeed = 12;
	private float _t;

	private bool _isFinished;

	private Vector3 _endRot = new Vector3(0, 0, -22);
	private Vector3 _startRot = new Vector3(0, 0, -155);

	private QTA_SmashButton _buttonPrefab;
	private QTA_SmashButton[] _buttons;

	private int _weight = 3;
	private bool _isReachGoal;

	void Start ()
	{

	}

	void CheckVictory ()
	{

	}

	IEnumerator FinishQTA (int result)
	{
		yield return new WaitForSeconds(0.5f);
		EventManager.EndQTAMiniGameMethod (result, 0);
		Destroy (this.gameObject);
	}

	void UpdateTimer ()
	{
		if (_t < 1) {
			// _t rises by 1/12 per second; at 6 seconds it is 0.5 and the dial sits halfway, at
			// -88.5.
			_t += (1f / _timeSpeed) * Time.deltaTime;
			_timerObject.transform.localEulerAngles = Vector3.Lerp (_startRot, _endRot, _t);
		} else {	
			_isReachGoal = true;
			StartCoroutine (FinishQTA (0));
		}
	}

	public void ReduceWeight ()
	{
		if (_isReachGoal)
			return;
		_weight--;
		if (_weight <= 0) {
			_isReachGoal = true;
			// Reaching the goal reports a win (1) after the 0.5 second delay; the timeout reports 0.
			StartCoroutine (FinishQTA (1));
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (_isReachGoal)
			return;
		UpdateTimer ();
	}
}
