/*
 * Runs a small swipe challenge on a gauge marker placed at a random x between -1.5 and 1.5. While
 * the marker overlaps an object tagged TensionBlock, particles emit and an arrow shows the side
 * stored in _pos. A swipe or key press toward that side calls ResetPosition, which picks a new
 * side and place and hides the arrows. Update polls the keyboard and the first touch each frame.
 */
using UnityEngine;

public class TenstionBonusDamageGauge : MonoBehaviour {
	public ParticleSystem _ps;
	public tk2dSprite _leftSwipe;
	public tk2dSprite _rightSwipe;

	private int _pos; //0 = left, 1 = right
	/// <summary>
	/// True only between entering and leaving a TensionBlock trigger; swipes and key presses
	/// outside that window are ignored.
	/// </summary>
	private bool _isEnterGoal;
	
	#region INPUT SYSTEM (PLEASE DON'T TOUCH)
	private Vector2 FirstFingerPost;
	private Vector2 LastFingerPost;
	private Vector2 DeltaMove;

	private enum InputType{Swipe_Left=0,Swipe_Right,Swipe_Up,Swipe_Down}
	#endregion

	void OnEnable()
	{
		ResetPosition();
	}

	// Use this for initialization
	void Start () {
		ResetPosition();
	}
	
	void OnTriggerEnter(Collider obj) 
	{
		if(obj.tag == "TensionBlock")
		{
			_ps.enableEmission=true;
			_isEnterGoal=true;
			ShowArrowSwipe();
		}
	}

	void OnTriggerExit(Collider obj) 
	{
		if(obj.tag == "TensionBlock")
		{
			_ps.enableEmission=false;
			_isEnterGoal=false;
			HideArrowSwipe();
		}
	}

	void HideArrowSwipe()
	{
		_rightSwipe.GetComponent<Renderer>().enabled=false;
		_leftSwipe.GetComponent<Renderer>().enabled=false;
	}

	void ShowArrowSwipe()
	{
	
		if(_pos==1)
		{
			_rightSwipe.GetComponent<Renderer>().enabled=true;
			_leftSwipe.GetComponent<Renderer>().enabled=false;
		}
		else
		{
			_rightSwipe.GetComponent<Renderer>().enabled=false;
			_leftSwipe.GetComponent<Renderer>().enabled=true;
		}
	}

	void ResetPosition()
	{
		_ps.enableEmission=false;
		// Random.Range with int bounds excludes the upper bound, so _pos is 0 or 1.
		_pos = Random.Range(0,2);
		HideArrowSwipe();

		transform.localPosition = new Vector3(Random.Range(-1.5f,1.5f),0.01f,-0.11f);
	}

	void TouchFingerInput ()
	{
		
		if (Input.touchCount > 0)
		{
			Touch t = Input.touches[0];
			switch (t.phase)
			{
			case TouchPhase.Began:
				OnStartDrag (t.position);	/* the finger is now touching the device */ break;
			case TouchPhase.Ended:
				OnDragEnd (t.position);	/* the finger is now released */
				break;
			default:break;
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

		// A release counts as a swipe only when the finger moved at least a tenth of the screen
		// width sideways or a twentieth of its height vertically. On a 1080 by 1920 screen that is
		// 108 or 96 pixels.
		if(Mathf.Abs(DeltaMove.x) >= Screen.width * 0.1f || Mathf.Abs(DeltaMove.y) >= Screen.height * 0.05f)
		{
			if(_isEnterGoal)
			{
				// Only left and right swipes are scored; up and down results match neither check.
				if(CheckSwipeDirection(DeltaMove)==InputType.Swipe_Left)
				{
					CheckVictory(0);
				}
				if(CheckSwipeDirection(DeltaMove)==InputType.Swipe_Right)
				{
					CheckVictory(1);
				}
			}
		}
	}

	void CheckVictory(int val)
	{
		// A swipe toward the wrong side does nothing, so the marker stays put for another try.
		if(val==_pos)
		{
			ResetPosition();
		}
	}

	void MouseDragInput ()
	{
		if (Input.GetKeyDown(KeyCode.Mouse0))
		{
			Debug.Log ("Mouse Down");
			OnStartDrag ( (Vector2)Input.mousePosition);		/* run when we first start touching */
		}
		if (Input.GetKeyUp(KeyCode.Mouse0))
		{
			Debug.Log ("Mouse Up");
			/* the finger is now released */
			OnDragEnd ( (Vector2)Input.mousePosition);
		}
	}

	InputType CheckSwipeDirection(Vector2 dir)
	{
		// When x and y are equal in size the vertical branch is taken, so an exact diagonal counts
		// as up or down.
		if(Mathf.Abs(dir.x)>Mathf.Abs(dir.y))
		{
			//Horizontal //Check Left or Right
			if(dir.x>0)
			{
				//Right
				return InputType.Swipe_Right;
			}
			//Left
			return InputType.Swipe_Left;
		}

		//Vertical //Check Top or Down
		if(dir.y>0)
		{
			//Up
			return InputType.Swipe_Up;
		}
		//Down
		return InputType.Swipe_Down;
	}

	void Keyboard()
	{
		if(!_isEnterGoal)
		{
			return;
		}

		if(Input.GetKeyDown(KeyCode.A)||Input.GetKeyDown(KeyCode.LeftArrow))
		{
			CheckVictory(0);
		}
		
		if(Input.GetKeyDown(KeyCode.D)||Input.GetKeyDown(KeyCode.RightArrow))
		{
			CheckVictory(1);
		}
	}

	void Update () {
		Keyboard();
		TouchFingerInput();
	}
}
