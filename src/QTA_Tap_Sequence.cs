/*
 * Picks a random tap-pattern prefab, places it under _container and has it generate numbered
 * buttons, then runs a timer dial for 2.5 to 3.5 seconds. Buttons report through CheckWeight:
 * tapping without skipping a number until _weight reaches _selectedPattern wins, while a skip or a
 * timeout loses. EndQTA reports the result with the seconds left and schedules destruction.
 */
using UnityEngine;
using System.Collections;

public class QTA_Tap_Sequence : MonoBehaviour
{
	public QTAClass _qtaClass;
	public QTA_Tap_Sequence_Pattern[] _patterns;
	public Transform _timerObject;
	private QTA_Tap_Sequence_Pattern _pattern;

	public Transform _container;

	private int _selectedPattern;
	private int _weight;

	float _timeSpeed = 0.2f;
	public float _t;
	public float _timerSecond=0.2f;

	private Vector3 _endRot = new Vector3 (0, 0, -22);
	private Vector3 _startRot = new Vector3 (0, 0, -155);

	private bool _isDestroy;
	private QTA_Tap_Sequence _instance;
	


	void Awake ()
	{
		_instance = this;
	}

	void OnEnable ()
	{
		_weight = 0;
		
	}
	
	void OnDisable ()
	{
		
	}
	
	void Start ()
	{
		GeneratePattern ();
	}

	public void GeneratePattern ()
	{
		int Difficulity = _qtaClass.getDifficulity;
		// Only indexes 1 to 3 are drawn, so _patterns needs at least four entries; the win count
		// is rnd + 1, e.g. rnd 2 picks _patterns[2] and expects weight 3.
		int rnd = Random.Range (1, 4);
		_selectedPattern = rnd +1;

		_timerSecond = Random.Range (2.5f, 3.5f);
		_timeSpeed = 1 / _timerSecond;
		_pattern = Instantiate (_patterns [rnd]) as QTA_Tap_Sequence_Pattern;
		_pattern.SetQTAParrent (ref _instance);
		_pattern.transform.parent = _container;
		_pattern.transform.localPosition = new Vector3 (0, 0, 0);
		_pattern.GenerateButtons ();
	}

	//check descedent weight
	public int CheckWeight (int weight)
	{
		if (_isDestroy)
			return 0;
		// e.g. with _weight 1, tapping 2 gives 1 and advances, and tapping 3 gives 2 and fails;
		// once _isDestroy is set every tap returns 0.
		int result = weight - _weight;
		if (result > 1) {
			ForceFailure ();
			return result;
		} else {
			_weight = weight;
			CheckVictory ();
			return 1;
		}
	}

	void ForceFailure ()
	{
		_t = 1;
		_timerObject.transform.localEulerAngles = Vector3.Lerp (_startRot, _endRot, _t);
		EventManager.StartComplimentEffectMethod (0,false);
		EndQTA (0);

	}

	void CheckVictory ()
	{
		if (_weight ==(_selectedPattern)) {
			_isDestroy = true;
			EventManager.StartComplimentEffectMethod (1,false);
			// The win is reported after 0.5 seconds; _isDestroy stops Update meanwhile, so the
			// timer cannot also end the round with 0.
			StartCoroutine (PerformEndQTA (1));
		}
	}

	IEnumerator PerformEndQTA (int result)
	{
		yield return new WaitForSeconds (0.5f);
		EndQTA (result);
	}

	
	void EndQTA (int result=0)
	{
		Destroy (this.gameObject,0.5f);
		// e.g. _timerSecond 3 with _t 0.4 leaves 3 - 1.2 = 1.8 seconds; ForceFailure sets _t to 1
		// first, leaving 0.
		float _timeLeft = _timerSecond- (_timerSecond * _t);
		Debug.Log("SISA WAKTU QTA = "+_timeLeft+" timer second "+_timerSecond+" t = "+_t);
		EventManager.StartQuickFlashEffectMethod (0);
		EventManager.EndQTAMiniGameMethod (result,_timeLeft);
		_isDestroy = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_isDestroy)
			return;
			
		
		if (_t < 1) {
			_t += _timeSpeed * Time.deltaTime;

			_timerObject.transform.localEulerAngles = Vector3.Lerp (_startRot, _endRot, _t);
		} else {
			EndQTA (0);
		}

	}
}
