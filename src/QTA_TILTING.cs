/*
 * Moves a fish sideways at 10 units per second while the player steers it with device tilt or the
 * A and D keys, over a five-second timer that then reports result 0. The gauge follows the raw
 * horizontal acceleration, and the fish stops with a warning shown whenever its next step would
 * leave the -2 to 2 range.
 */
using UnityEngine;
using System.Collections;

public class QTA_TILTING : MonoBehaviour
{
	public Transform _timerObject;

	private float _t;
	private bool _isTimeUp;

	public Transform _gauge;
	public Transform _fish;
	public GameObject _warning;
	int _dir = 1;

	float _speed = 10;

	float _timeSpeed = 5;
	private Vector3 _endRot = new Vector3 (0, 0, -22);
	private Vector3 _startRot = new Vector3 (0, 0, -155);

	public void CheckVictory ()
	{
		StartCoroutine (FinishQTA ());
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
			_t += (1f / _timeSpeed) * Time.deltaTime;
			_timerObject.transform.localEulerAngles = Vector3.Lerp (_startRot, _endRot, _t);
		} else if (!_isTimeUp) {
			_isTimeUp = true;
			StartCoroutine (FinishQTA ());
		}
	}

	/// <summary>
	/// Only the sign of the x scale changes, so the fish keeps its size and faces left for a
	/// negative dir.
	/// </summary>
	void Flip (int dir)
	{
		Vector3 s = _fish.localScale;

		if (dir < 0) { 
			s.x = Mathf.Abs (s.x) * -1;
		} else {
			s.x = Mathf.Abs (s.x);
		}
		_fish.localScale = s;
	}

	void ShowWarning ()
	{
		_warning.SetActive (true);
	}

	void HideWarning ()
	{
		_warning.SetActive (false);
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateTimer ();
		Vector3 a = Input.acceleration;

		if (Input.GetKeyDown (KeyCode.A)) {
			
			_dir = -1;
			Flip (_dir);
		}
		if (Input.GetKeyDown (KeyCode.D)) {
			
			_dir = 1;
			Flip (_dir);
		}
		_gauge.localPosition = new Vector3 (a.x, 0, -0.2f);
			
		// The tilt must pass 0.5 g either way; e.g. a.x of 0.6 rounds to 1 and turns the fish
		// right, while 0.4 rounds to 0 and keeps its course.
		if (Mathf.Round (a.x) >= 1) {
			if (_dir == -1) {
				_dir = 1;
				Flip (_dir);
			}
		} else if (Mathf.Round (a.x) <= -1) {
			if (_dir == 1) {
				_dir = -1;
				Flip (_dir);
			}
		} 
		Vector3 _fx=_fish.localPosition;
		_fx += Vector3.right * _dir * _speed * Time.deltaTime;
		// The fish is held in place rather than clamped, so it stays near the edge until its
		// direction changes.
		if(Mathf.Abs(_fx.x) > 2){
			ShowWarning();}
		else{
			_fish.localPosition = _fx;
			HideWarning();}
	}
}
