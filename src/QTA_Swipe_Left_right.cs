/*
 * Runs a 50-second timer dial and ends the round with result 0 half a second after it expires,
 * unless five ReduceObject calls end it first with result 1 through CheckVictory. _isTimeUp keeps
 * the timeout coroutine from starting twice.
 */
using UnityEngine;
using System.Collections;

public class QTA_Swipe_Left_right : MonoBehaviour
{
	
	public Transform _timerObject;
	private float _timeSpeed = 50;
	private float _t;
	private bool _isTimeUp;
	
	private Vector3 _endRot = new Vector3 (0, 0, -22);
	private Vector3 _startRot = new Vector3 (0, 0, -155);

	int _weight=5;

	void Start () {
	
	}
	
	IEnumerator FinishQTA ()
	{
		yield return new WaitForSeconds (0.5f);
		EventManager.EndQTAMiniGameMethod (0, 0);
		Destroy (this.gameObject);
	}
	
	void UpdateTimer ()
	{
		if (_t < 1) {
			// _t rises by 1/50 per second, so the full swing from -155 to -22 takes 50 seconds.
			_t += (1f / _timeSpeed) * Time.deltaTime;
			_timerObject.transform.localEulerAngles = Vector3.Lerp (_startRot, _endRot, _t);
		} else if (!_isTimeUp) {
			_isTimeUp = true;
			StartCoroutine (FinishQTA ());
		}
	}

	
	public void ReduceObject ()
	{
		_weight--;
		if (_weight <= 0) {
			CheckVictory ();
		}

	}

	public void CheckVictory ()
	{
		EventManager.EndQTAMiniGameMethod (1,0);
		Destroy (this.gameObject,0.2f);
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateTimer ();
	}
}
