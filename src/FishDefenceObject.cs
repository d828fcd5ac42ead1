/*
 * Drives a fish in the rope-defence mini-game that swims left toward a fail line and must be
 * turned back by a rightward swipe. OnEnable flips it once at spawn, so it starts moving left. If
 * it reaches x <= -3, it calls ForceFail on its game. A right swipe made while it is selected
 * flips it one last time so it swims right, and it is destroyed after it passes x 5. Once flicked,
 * Flip refuses to run, so the fish cannot turn back again.
 */
using UnityEngine;

public class FishDefenceObject : MonoBehaviour {

	private enum InputType
	{
		Swipe_Left,
		Swipe_Right,
		Swipe_Up,
		Swipe_Down
	}

	public QTA_DEFENSE_THE_ROPE _qta;

	private float _turnCounter;
	private Vector2 FirstFingerPost;
	private Vector2 LastFingerPost;
	private Vector2 DeltaMove;

	private int dir = -1;
	private float _speed = 2f;
	private bool _selected;
	private float _releaseCountDown;
	private bool _flicked;

	private float _limit = 3.5f;

	private float _releaseCountDownLimit = 1f;


	private void TouchFingerInput()
	{
		if(Input.touchCount > 0)
		{
			Touch GetTouch = Input.touches[0];

			switch (GetTouch.phase)
			{
				case TouchPhase.Began:
				OnStartDrag(GetTouch.position);
				break;
				case TouchPhase.Ended:
				OnDragEnd(GetTouch.position);
				break;
			}
		}
	}

	private void OnStartDrag(Vector2 post)
	{
		FirstFingerPost = post;
	}

	private void OnDragEnd(Vector2 post)
	{
		LastFingerPost = post;
		DeltaMove = LastFingerPost - FirstFingerPost;

		// Uses the same swipe thresholds as the flick fish: 10% of the screen width across or 5%
		// of the screen height up or down.
		if(Mathf.Abs(DeltaMove.x) >= Screen.width * 0.1f || Mathf.Abs(DeltaMove.y) >= Screen.height * 0.05f)
		{
			// Only a rightward swipe acts here, because turning the fish toward the right drives
			// it away from the fail line on the left.
			if(CheckSwipeDirection(DeltaMove) == InputType.Swipe_Right)
			{
				Debug.Log("Swipe Right!!!!!!!!!!!!!");
				CheckVictory();
			}

		}


	}

	private void MouseDragInput()
	{
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			OnStartDrag(Input.mousePosition);
		}

		if(Input.GetKeyUp(KeyCode.Mouse0))
		{
			OnDragEnd(Input.mousePosition);
		}
	}


	InputType CheckSwipeDirection(Vector2 dir)
	{
		if(Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
		{
			if(dir.x > 0) //Right
			{return InputType.Swipe_Right;}
			else //Left
			{return InputType.Swipe_Left;}
		}
		else
		{
			if(dir.y > 0)
			{return InputType.Swipe_Up;}
			else
			{return InputType.Swipe_Down;}
		}

	}


	void TouchDown()
	{
		_selected = true;
	}

	void TouchRelease()
	{
		_releaseCountDown = _releaseCountDownLimit;
	}
	void CheckVictory()
	{
		if(_selected)
		{
			_selected = false;
			// Flip must run before _flicked is set, because Flip returns early once _flicked is
			// true; this order makes this the fish's last turn.
			Flip();
			_flicked = true;
		}
	}

	void Flip()
	{
		// Once flicked, the fish keeps its rightward heading so it can reach the x > 5 removal
		// point.
		if(_flicked)
		{return;}
		_limit = Random.Range(2f,10f);
		dir = dir * -1;
		Vector3 scl = transform.localScale;
		scl.x = scl.x * -1;
		transform.localScale = scl;
	}

	void OnEnable()
	{
		// dir starts at -1, so this first flip makes it 1 and Vector3.left * 1 moves the fish
		// left, toward the fail line.
		Flip();
	}


	void Update()
	{
		MouseDragInput();


		if(_releaseCountDown > 0f)
		{
			_releaseCountDown -= 1 * Time.deltaTime;
			if(_releaseCountDown <= 0f)
			{
				Debug.Log("Released");
				_selected = false;
			}
		}

		if(_flicked)
		{
			if(transform.localPosition.x > 5)
			{
				_flicked = false;
				Destroy(this.gameObject);
			}
		}


		// This check runs every frame the fish stays past -3; QTA_DEFENSE_THE_ROPE's _finishing
		// flag lets only the first FinishQTA go on to end the game.
		if(transform.localPosition.x <= -3)
		{
			_qta.ForceFail();
		}

		transform.localPosition += Vector3.left * dir * _speed * Time.deltaTime;
	}

}
