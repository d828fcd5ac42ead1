/*
 * Runs a 30-second timed round in which a harpoon launcher sweeps back and forth, and bullets can
 * be spawned from its spawn point. Three CheckWeight calls end the round at once with result 1 and
 * destroy the object; the timer running out ends it with 0 after half a second.
 */
using UnityEngine;
using System.Collections;

public class QTA_TAGGING : MonoBehaviour
{
	
	public Transform _timerObject;

	private float _t;
	private bool _isTimeUp;
	private float _ht;

	public Transform _harpoonObject;

	private bool _isReleased;

	public HarpoonBullet _harpoonPrefab;
	public Transform _harpoonSpawnPos;


	/// <summary>
	/// dir 0 sweeps the harpoon toward _endRot; any other value sweeps it back toward _startRot.
	/// </summary>
	int dir;
	private float _timeSpeed = 30;
	private Vector3 _endRot = new Vector3 (0, 0, -22);
	private Vector3 _startRot = new Vector3 (0, 0, -155);

	private float _harpoonSpeed = 2;

	int _weight=3;

	void Start ()
	{
	
	}

	public void CheckVictory ()
	{
		EventManager.EndQTAMiniGameMethod (1, 0);
		Destroy (this.gameObject);
	}
	public void CheckWeight ()
	{
		_weight--;
		if (_weight <= 0) {
			CheckVictory ();
		}
	}
	
	IEnumerator FinishQTA ()
	{
		yield return new WaitForSeconds (0.5f);
		EventManager.EndQTAMiniGameMethod (0, 0);
		Destroy (this.gameObject);
	}
	
	//--------------------UPDATE-----------------//
	void UpdateTimer ()
	{
		if (_t < 1) {
			// The round timer runs for 30 seconds.
			_t += (1f / _timeSpeed) * Time.deltaTime;
			_timerObject.transform.localEulerAngles = Vector3.Lerp (_startRot, _endRot, _t);
		} else if (!_isTimeUp) {
			_isTimeUp = true;
			StartCoroutine (FinishQTA ());
		}
	}
	//--------------------UPDATE-----------------//
	void UpdateHarpoon ()
	{
		if (_isReleased)
			return;
		if (dir == 0) {
			if (_ht < 1) {
				// _ht moves by 1/2 per second, so each sweep takes two seconds; Vector3.Lerp
				// clamps, so a frame that pushes _ht past 1 or below 0 still shows the end angle.
				_ht += (1f / _harpoonSpeed) * Time.deltaTime;
				_harpoonObject.transform.localEulerAngles = Vector3.Lerp (_startRot, _endRot, _ht);
			} else {	
				dir = 1;
			}
		} else {

			if (_ht > 0) {
				_ht -= (1f / _harpoonSpeed) * Time.deltaTime;
				_harpoonObject.transform.localEulerAngles = Vector3.Lerp (_startRot, _endRot, _ht);
			} else {	
				dir = 0;
			}
		}

	}

	void HarpoonTapped ()
	{
		// The bullet copies the spawn point's world position, rotation and local scale, so it
		// starts at the launcher's current angle.
		var harpoon = _harpoonPrefab.Spawn ();
		harpoon.transform.position = _harpoonSpawnPos.position;
		harpoon.transform.eulerAngles = _harpoonSpawnPos.eulerAngles;
		harpoon.transform.localScale = _harpoonSpawnPos.localScale;
	}
	// Update is called once per frame
	void Update ()
	{
		UpdateTimer ();
		UpdateHarpoon ();
	}
}
