/*
 * Builds a random row of three to five directional markers and times the player while they enter
 * the matching swipes in order from keyboard or touch. GeneratePattern sizes the arrays and
 * centres the row, then PerformGenerateSwipePattern spawns the markers and only afterwards opens
 * input. CheckInput and CheckWeight advance _weight, ending the round with 1 when all markers
 * match and with 0 through ForceFailure on a wrong swipe, a skipped marker or a timeout.
 */
using UnityEngine;
using System.Collections;

public class QTA_Swipe_Sequence : MonoBehaviour
{
	private InputType _currentSwipe;
	public QTAClass _qtaClass;

	public Transform _container;
	public QTA_Swipe_Button _swipePrefab;
	private QTA_Swipe_Button[] _swipeButtons;
	private InputType[] _swipePatterns;

	public Transform _timerObject;
	private int[] _patterns;
	private int _selectedPattern;
	/// <summary>
	/// _weight counts completed markers and is also the index of the next expected marker;
	/// _weightGoal is the marker count.
	/// </summary>
	private int _weight;
	private int _weightGoal;

	float _sensitivity = 12f;
	/// <summary>
	/// Both arrays are indexed by the random direction 0 to 3, which SetDirection maps to left,
	/// right, up and down.
	/// </summary>
	float[] _direction = {-90f,90f,180f,0};
	Vector3[] _animDirection = {new Vector3(10,0,0),
								new Vector3(-10,0,0),
								new Vector3(0,-10,0),
								new Vector3(0,10,0)};
	float _timeSpeed = 0.2f;
	private float _t;

	/// <summary>
	/// This dial swings from -22 to -155, the reverse of the other timers here.
	/// </summary>
	private Vector3 _startRot = new Vector3 (0, 0, -22);
	private Vector3 _endRot = new Vector3 (0, 0, -155);

	private bool _isCanSwipe;
	private Vector2 FirstFingerPost;
	private Vector2 LastFingerPost;
	private Vector2 DeltaMove;

	private enum InputType	 {
		Swipe_Left = 0,
		Swipe_Right,
		Swipe_Up,
		Swipe_Down
	}

	private bool _isDestroy;
	/// <summary>
	/// Passed by ref to each spawned marker's SetQTAParrent.
	/// </summary>
	private QTA_Swipe_Sequence _instance;
	
	void Awake ()
	{
		_instance = this;
	}

	void OnEnable ()
	{
		_isCanSwipe = false;
		_weight = 0;

	}

	void OnDisable ()
	{

	}

	void Start ()
	{
		GeneratePattern();
	}

	InputType SetDirection (int dir)
	{
		switch (dir) {
		case 0:
			return InputType.Swipe_Left;
		case 1:
			return InputType.Swipe_Right;
		case 2:
			return InputType.Swipe_Up;
		case 3:
			return InputType.Swipe_Down;
		default:
			// Values outside 0 to 3 fall back to Swipe_Down.
			return InputType.Swipe_Down;
		}

	}


	public void GeneratePattern ()
	{
		int Difficulity = _qtaClass.getDifficulity;

		// The dial runs for 3.5 to 5.5 seconds; e.g. 1/4.4 makes it last 4.4 seconds.
		_timeSpeed = 1 / Random.Range(3.5f,5.5f);

		_container.localPosition = new Vector3 (0, 0, 20);

		float _distance = 0;

				// The int Random.Range excludes its upper bound, giving three to five markers.
				int rnd = Random.Range (3,6);
				

			_swipeButtons = new QTA_Swipe_Button[rnd];
			_swipePatterns = new InputType[rnd];

		_weightGoal=rnd;
		// _distance ends as (rnd - 1) * 1.4; for four markers that is 4.2, so the container moves
		// left 2.1 to centre the row.
		for (int i =0; i < rnd; i++) {
			_distance = i * 1.4f;

		}

		_container.localPosition = new Vector3 (_container.localPosition.x - (_distance / 2), 0, 20);
		StartCoroutine (PerformGenerateSwipePattern (rnd));
	}

	IEnumerator PerformGenerateSwipePattern (int rnd)
	{

		for (int i =0; i < rnd; i++) {

			QTA_Swipe_Button sBtn = Instantiate (_swipePrefab) as QTA_Swipe_Button;
			var direction = Random.Range (0, 4);
			sBtn.SetQTAParrent (ref _instance);
			sBtn.transform.parent = _container;
			sBtn.transform.localPosition = new Vector3 (i * 1.4f, 0, 0);
			sBtn.transform.localEulerAngles = new Vector3 (0, 0, _direction [direction]);

			// The button weight is its one-based position in the order.
			sBtn.SetWeight(i + 1);

			// Up and down markers slide in vertically from y of 10 or -10; left and right markers
			// slide in horizontally from x of 10 or -10.
			if (direction > 1) {
				iTween.MoveFrom (sBtn.gameObject, iTween.Hash
				("x", i * 1.4f, "y", _animDirection [direction].y, "z", 0f, "time", 0.3f,
				 "islocal", true,
				 "EasyType", iTween.EaseType.easeInQuad));
			} else {
				
				iTween.MoveFrom (sBtn.gameObject, iTween.Hash
				("x", _animDirection [direction].x, "y", _animDirection [direction].y, "z", 0f, "time", 0.3f,
				 "islocal", true,
				 "EasyType", iTween.EaseType.easeInQuad));
			}

		
			
			_swipeButtons [i] = sBtn;
			_swipePatterns [i] = SetDirection (direction);
			// Spawning waits 0.3 seconds per marker, so a five-marker row opens input after about
			// 1.5 seconds.
			yield return new WaitForSeconds (0.3f);
		}
		yield return new WaitForSeconds (0.001f);
		_isCanSwipe = true;
	}

	/// <summary>
	/// Called from a marker's OnTap with its one-based weight. A result of 1 is the next marker;
	/// above 1 a marker was skipped and the round fails, e.g. _weight 2 with tapped 4 gives 2; 0 or
	/// less passes and sets _weight to the tapped value.
	/// </summary>
	public int CheckWeight (int weight)
	{
		Debug.Log ("current weight " + _weight + " tapped weight " + weight);
		int result = weight - _weight;
		if ( result > 1) {
			Debug.Log ("Wrong Sequnce " + result);
			ForceFailure ();
			AudioManager.PlaySound ("sfxRopeBreak");
			return result;
		} else {
			Debug.Log ("right Sequence" + result);
			AudioManager.PlaySound ("sfxConfirm");
			_weight = weight;
			CheckVictory ();
			return 1;
		}

	}

	/// <summary>
	/// Jumps the dial to its end, breaks every marker still pending, reports 0 and schedules
	/// destruction in 0.5 seconds; _isDestroy stops Update from calling this again.
	/// </summary>
	void ForceFailure ()
	{
		_t = 1;
		for (int i=_weight; i <  _swipeButtons.Length; i++) {
			if (_swipeButtons [i] != null)
				_swipeButtons [i].SetFailure ();
		}

		_timerObject.transform.localEulerAngles = Vector3.Lerp (_startRot, _endRot, _t);

		EventManager.StartComplimentEffectMethod (0,false);
		Destroy (this.gameObject, 0.5f);

		EventManager.StartQuickFlashEffectMethod (0);
		EventManager.EndQTAMiniGameMethod (0, 0);

		_isDestroy = true;
	}

	void CheckVictory ()
	{
		if (_weight == _weightGoal) {
			Destroy (this.gameObject, 0.5f);
			EventManager.StartComplimentEffectMethod (2,false);
				
			EventManager.StartQuickFlashEffectMethod (0);
			EventManager.EndQTAMiniGameMethod (1,0);

			_isDestroy = true;
		}

	}
	//-------------------UPDATES----------------++
	void Keyboard ()
	{
		if (Input.GetKeyDown (KeyCode.A)
		    || Input.GetKeyDown (KeyCode.LeftArrow)) {
			CheckInput (InputType.Swipe_Left);
		}
		if (Input.GetKeyDown (KeyCode.D)
		    || Input.GetKeyDown (KeyCode.RightArrow)) {
			CheckInput (InputType.Swipe_Right);
		}
		if (Input.GetKeyDown (KeyCode.S)
		    || Input.GetKeyDown (KeyCode.DownArrow)) {
			CheckInput (InputType.Swipe_Down);
		}
		if (Input.GetKeyDown (KeyCode.W)
		    || Input.GetKeyDown (KeyCode.UpArrow)) {
			CheckInput (InputType.Swipe_Up);
		}



	}
	//--------------------UPDATES-------------_//

	void CheckInput (InputType input)
	{
		if (!_isCanSwipe)
			return;
		// A matching direction marks that marker successful and advances; any other direction
		// fails the whole round.
		if (_swipePatterns [_weight] 
		    == input) {
			_swipeButtons [_weight].SetSuccess ();
			_weight++;
			AudioManager.PlaySound ("sfxConfirm");
			CheckVictory ();
		} else {
			ForceFailure ();
		}
	}
	//--------------------UPDATES-------------_//
	void MouseDragInput ()
	{
		if (Input.GetKeyDown (KeyCode.Mouse0)) {
			Debug.Log ("Mouse Down");
			OnStartDrag (Input.mousePosition);
		}

		if (Input.GetKeyUp (KeyCode.Mouse0)) {
			Debug.Log ("Mouse Up");
			OnDragEnd (Input.mousePosition);
		}
		
	}


	/// <summary>
	/// Only the first touch is read, measured from its Began position to its Ended position.
	/// </summary>
	void TouchFingerInput ()
	{
		if (Input.touchCount > 0) {

			Touch mTouch = Input.touches [0];

			switch (mTouch.phase) {
			case TouchPhase.Began:
				OnStartDrag (mTouch.position);
				break;

			case TouchPhase.Ended:
				OnDragEnd (mTouch.position);

				break;

			default:
				break;
			}


		} 
	}

	void OnStartDrag (Vector2 post)
	{
		FirstFingerPost = post;
	}

	void OnDragEnd (Vector2 post)
	{
		LastFingerPost = post;
		DeltaMove = LastFingerPost - FirstFingerPost;

		// A drag counts only if it spans 10% of screen width or 5% of screen height; on a 1080 by
		// 1920 screen that is 108 or 96 pixels.
		if (Mathf.Abs (DeltaMove.x) >= (Screen.width * 0.1f) ||
				Mathf.Abs (DeltaMove.y) >= (Screen.height * 0.05f)) {
			CheckInput (CheckSwipeDirection (DeltaMove));
		}
	}

	InputType CheckSwipeDirection (Vector2 dir)
	{

		// A tie, such as an exact diagonal, is treated as vertical.
		if (Mathf.Abs (dir.x) > (Mathf.Abs (dir.y))) {
			if (dir.x > 0) {
				return InputType.Swipe_Right;
			} else {
				return InputType.Swipe_Left;
			}
		} else {
			if (dir.y > 0) {
				return InputType.Swipe_Up;
			} else {
				return InputType.Swipe_Down;
			}
		}
			
	}
	//------------------UPDATE------------
	void Update ()
	{
		if (_isDestroy)
			return;
		if (!_isCanSwipe)
			return;
		
		// Input is polled only while the timer runs; the frame the dial reaches 1 fails the round.
		if (_t < 1) {
			_t += _timeSpeed * Time.deltaTime;

			_timerObject.transform.localEulerAngles = Vector3.Lerp (_startRot, _endRot, _t);
			Keyboard ();
			TouchFingerInput ();
		} else {
			ForceFailure ();
		}
	}
}
