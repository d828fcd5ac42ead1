/*
 * A mini-game where the player alternates A and D presses to push a tension marker along a gauge
 * into a randomly placed goal zone, then swipes up or presses W while inside that zone to win
 * before the dial timer runs out. StartQTA(diff) must be called first to load the difficulty
 * settings. Each frame Update reads input, advances the timer and integrates force into tension.
 * _fForce, _tension, _isTapRestored and _restoreCounter are shared by the tap handlers and
 * UpdateFillGauge. The game ends through FinishQTA, which reports 1 for a win and 0 for time-up.
 */
using UnityEngine;
using System.Collections;

/*
	SWIPE_LEFT, SWIPE_RIGHT, SWIPE_UP, SWIPE_DOWN = 0,1,2,3
*/

public class QTA_DoubleTap_n_Swipe : MonoBehaviour {

	public QTAClass _qtaClass;
	public Transform _timerObject;
	float _t, _timeSpeed=5;
	bool _isDestroyed;
	bool _isFinished;
	int _result;
		
	Vector3 _endRot 	= new Vector3(0,0,-22);
	Vector3 _startRot 	= new Vector3(0,0,-155);

	int 	_dificullity;
	/// <summary>
	/// Each row is one difficulty, chosen by StartQTA's diff: goal position minimum and maximum as
	/// a gauge fraction, goal bar width, maximum tension, and timer length in seconds. For example,
	/// row 1 places the goal between 50% and 80%, uses width 1.0, caps tension at 800 and gives 6
	/// seconds.
	/// </summary>
	float[][] _level 	= {new float[]{0.5f, 0.8f, 2.0f, 500, 5 },
						   new float[]{0.5f, 0.8f, 1.0f, 800, 6 },
						   new float[]{0.7f, 0.8f, 0.5f, 1200, 7 },
							};

	public float _fForce;
	public float _tension;
	public float _pForce 		= 120;
	public float _maxFForce 	= 100;
	public float _minFForce 	= -100;
	public float _maxTension 	= 1000;

	public Transform _tensionGauge;
	
	Vector3 _startGauge 	= new Vector3(0,0,0);
	Vector3 _endGauge 		= new Vector3(4.35f,0,0);

	bool _isTapRestored;
	float _h;

	/// <summary>
	/// After each accepted press, _restoreCounter counts down 0.3 seconds; at zero the force is
	/// reset and decay begins. The initial 0.2 starts that decay soon after the game begins, even
	/// with no press.
	/// </summary>
	float _restoreCounter=0.2f, _restoreCounterTime=0.3f;

	enum InputType
	{
		Swipe_Left, Swipe_Right, Swipe_Up, Swipe_Down
	}

	/// <summary>
	/// 0 means only B (the D key) is accepted next, and 1 means only A. Presses out of turn are
	/// ignored, so the keys must alternate, starting with D.
	/// </summary>
	int _tapSequence;

	public tk2dSprite _arrowSwipe;	// will use only for Swipe up.
	float _goalPos;
	float _goalWidth;

	Vector3 _startGaugeGoal = new Vector3(0,	0,  -1.1f);
	Vector3 _endGaugeGoal 	= new Vector3(4.35f,0,	-1.1f);
	public Transform _goalObject;
	public Transform _goalBar;
	public tk2dSpriteAnimator _goalAnim;
	bool _isEnterGoal;

	public tk2dSprite _buttonA;
	public tk2dSprite _buttonB;
	public tk2dSpriteAnimator _buttonASpark;
	public tk2dSpriteAnimator _buttonBSpark;
	public tk2dTextMesh _buttonAtext;
	public tk2dTextMesh _buttonBtext;

	public tk2dSprite _buttonASwipe;
	public tk2dSprite _buttonBSwipe;

	void Start()
	{
		
	}

	void ResetQTA()
	{
		_isDestroyed = false;	
		_isFinished = false;
	}

	/// <summary>
	/// Resets the finished flags, hides the swipe hints and loads the difficulty row. A diff
	/// outside 0 to 2 throws an index-out-of-range exception.
	/// </summary>
	public void StartQTA(int diff)
	{
		ResetQTA();
		UpdateButtonPush();

		_arrowSwipe.GetComponent<Renderer>().enabled=false;
		_buttonASwipe.GetComponent<Renderer>().enabled=false;
		_buttonBSwipe.GetComponent<Renderer>().enabled=false;

		_dificullity	= diff;
		_goalPos		= UnityEngine.Random.Range(_level[_dificullity][0], _level[_dificullity][1]);
		_goalWidth		= _level[_dificullity][2];
		_maxTension 	= _level[_dificullity][3];
		_timeSpeed 		= _level[_dificullity][4];

		_goalObject.localPosition = Vector3.Lerp(_startGauge, _endGauge, _goalPos);

		BoxCollider box = _goalBar.GetComponent<BoxCollider>();
		box.enabled = false;
		box.enabled = true;
		box.size = new Vector3(box.size.x, box.size.y, 0.2f);

		_goalBar.localScale = new Vector3(_goalWidth, 1, 1);
	}

	public void EnterGoal()
	{
		_buttonASwipe.GetComponent<Renderer>().enabled=true;
		_buttonBSwipe.GetComponent<Renderer>().enabled=true;

		_isEnterGoal = true;
	}

	public void ExitGoal()
	{
		_arrowSwipe.GetComponent<Renderer>().enabled=false;
		
		_buttonASwipe.GetComponent<Renderer>().enabled=false;
		_buttonBSwipe.GetComponent<Renderer>().enabled=false;

		_isEnterGoal = false;
	}

	void TapA()
	{
		if(_tapSequence==1)
		{
			_tapSequence=0;
			PushPlayerForce();
		}	
	}

	void TapB()
	{
		if(_tapSequence==0)
		{
			_tapSequence=1;
			PushPlayerForce();
		}	
	}

	void PushPlayerForce()
	{
		// With the default fields, a press from zero force raises it to 50, adds 120 to get 170,
		// and is clamped to 100. So each accepted press sets the force to the cap.
		if(_fForce<=0)
			_fForce=50;

		_fForce += _pForce;
		_isTapRestored 	= false;
		_restoreCounter = _restoreCounterTime;

		if(_fForce>=_maxFForce)
			_fForce = _maxFForce;

		if(_fForce<=_minFForce)
			_fForce = _minFForce;

		UpdateFillGauge();
		UpdateButtonPush();
	}

	void UpdateButtonPush()
	{
		float status1 = 0.5f;
		float status2 = 0.5f;

		// The greyed, shrunk button is the one just pressed or not yet allowed, and the white one
		// is the key to press next.
		if(_tapSequence==0)
		{
			_buttonA.color = new Color(status1, status1, status1 ,1);
			_buttonB.color = new Color(1,1,1,1);

			_buttonAtext.color = new Color(status1, status1, status1 ,1);
			_buttonBtext.color = new Color(1,1,1,1);

			_buttonASpark.Play();
			
			_buttonAtext.scale = new Vector3(0.3f,0.3f,0.3f);
			_buttonBtext.scale = new Vector3(status2,status2,status2);
		}
		else
		{
			_buttonB.color = new Color(status1, status1, status1 ,1);
			_buttonA.color = new Color(1,1,1,1);

			_buttonBtext.color = new Color(status1, status1, status1 ,1);
			_buttonAtext.color = new Color(1,1,1,1);

			_buttonBSpark.Play();

			_buttonBtext.scale = new Vector3(0.3f,0.3f,0.3f);
			_buttonAtext.scale = new Vector3(status2,status2,status2);
		}
	}

	void ReleaseTap()
	{
	}

	#region VIRTUAL PAD

	void CheckVictory()
	{
		if(_isFinished)
			return;

		if(_isEnterGoal)
		{
			_isFinished=true;
			_goalAnim.Play();
			StartCoroutine(FinishQTA(1));
		}
	}

	/// <summary>
	/// Victory reports 1 and time-up 0 through this coroutine. The half-second delay lets the
	/// goal animation play before the object is destroyed.
	/// </summary>
	IEnumerator FinishQTA(int result)
	{
		yield return new WaitForSeconds(0.5f);
		EventManager.EndQTAMiniGameMethod(result, 0);
		Destroy(gameObject);
	}

	void TouchFingerInput()
	{
		if(Input.touchCount > 0)
		{
	        Touch touch= Input.touches[0];
	        switch(touch.phase)
	        {
	            case TouchPhase.Began:
					OnStartDrag(touch.position);
	                break;
	            case TouchPhase.Ended:
					OnDragEnd(touch.position);
	                break;
			}
        }
	}

	void OnStartDrag(Vector2 post)
	{ 
		FirstFingerPost = post; 
	}

	void OnDragEnd(Vector2 post)
	{ 
		LastFingerPost = post;
		DeltaMove = LastFingerPost - FirstFingerPost; 
		// A drag counts only if it covers 10% of the screen width or 5% of its height; on a
		// 1920x1080 screen that is 192 or 54 pixels. Only an upward swipe wins.
		if(Mathf.Abs(DeltaMove.x)>=Screen.width*0.1f || Mathf.Abs(DeltaMove.y)>=Screen.height*0.05f)		
		{
			if((int)CheckSwipeDirection(DeltaMove)==(int)InputType.Swipe_Up)
				CheckVictory();
		}
	}
	
	Vector2 FirstFingerPost, LastFingerPost, DeltaMove;   // Finger  Position

	void MouseDragInput()
	{
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			Debug.Log("Mouse Down");
			OnStartDrag(Input.mousePosition);
		}
		if(Input.GetKeyUp(KeyCode.Mouse0))
		{
			Debug.Log("Mouse Up");
			OnDragEnd(Input.mousePosition);
		}
	}

	InputType CheckSwipeDirection(Vector2 dir)
	{
		// When both axes are equal, the vertical branch wins.
		if(Mathf.Abs(dir.x)>Mathf.Abs(dir.y))
		{
			if(dir.x>0)
				return InputType.Swipe_Right;
			else
				return InputType.Swipe_Left;
		}
		else
		{
			if(dir.y>0)
				return InputType.Swipe_Up;
			else
				return InputType.Swipe_Down;
		}
	}

	#endregion

	void UpdateTimer()
	{
		if(_t<1.0f)
		{
			// _t reaches 1 after _timeSpeed seconds. Setting _isFinished makes Update return
			// early, so FinishQTA(0) starts only once.
			_t += 1.0f/_timeSpeed*Time.deltaTime;
			_timerObject.transform.localEulerAngles = Vector3.Lerp(_startRot, _endRot,_t);
		}
		else
		{
			_isFinished = true;
			StartCoroutine(FinishQTA(0));
		}
	}

	void UpdateFillGauge()
	{
		if(_isTapRestored)
		{
			// Force drains at 1000 per second outside the goal and at 200 per second inside it,
			// which keeps the marker in the zone longer. It bottoms out at _minFForce, so tension
			// can fall back.
			if(_fForce>_minFForce)
			{
				if(_isEnterGoal)
					_fForce -= 200.0f*Time.deltaTime;
				else
					_fForce -= 1000.0f*Time.deltaTime;
			}
		}

		if(_fForce<=_minFForce)
			_fForce = _minFForce;

		// At force 100 with a maximum tension of 800, the gauge fills in 8 seconds of steady
		// pressing.
		_tension += _fForce*Time.deltaTime;

		if(_tension<=0)
		{
			_tension=0;	
		}
		else if(_tension>=_maxTension)
		{			
			_tension=_maxTension;				
		}

		_h = _tension/_maxTension;
		_tensionGauge.localPosition = Vector3.Lerp(_startGauge, _endGauge, _h);

		// only tap once time will down the tension after 0.3sec delay.
		if(_restoreCounter>0.0f)
		{
			_restoreCounter -=1.0f*Time.deltaTime;
			if(_restoreCounter <=0.0f)
			{
				_fForce = 0;
				_isTapRestored = true;
			}			
		}
	}

	// Update is called once per frame
	void Update() 
	{
		// Once the game is finished, this return freezes input, the timer and the gauge while the
		// finishing delay runs.
		if(_isFinished) return;

		if(Input.GetKeyDown(KeyCode.A))
			TapA();
		if(Input.GetKeyUp(KeyCode.A))
			ReleaseTap();

		if(Input.GetKeyDown(KeyCode.D))
			TapB();
		if(Input.GetKeyUp(KeyCode.D))
			ReleaseTap();

		if(Input.GetKeyDown(KeyCode.W))
			CheckVictory();		

		MouseDragInput();

		UpdateTimer();
		UpdateFillGauge();		
	}

}
