/*
 * Drives a fish that swims back and forth and, once selected and then swiped upward, rises off the
 * top and is destroyed. Update polls the mouse each frame: a press stores the start point and a
 * release measures the drag. An upward swipe counts only while the selected flag set by TouchDown
 * is still on, which lasts until the one-second countdown started by TouchRelease runs out. A
 * flicked fish climbs until its local y passes 5, then lowers its container's count and destroys
 * itself. Separately, a random timer or reaching the x edge turns the fish around.
 */
using UnityEngine;


public class FIshFlickObject : MonoBehaviour {

	private enum InputType
	{
		Swipe_Left,
		Swipe_Right,
		Swipe_Up,
		Swipe_Down
	}

	public QTA_FLICK_FISH_UP _container;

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

		// The drag counts as a swipe only if it covers at least 10% of the screen width across or
		// 5% of the screen height up or down; on a 1080x1920 screen that is 108 px across or 96 px
		// vertically.
		if(Mathf.Abs(DeltaMove.x) >= Screen.width * 0.1f || Mathf.Abs(DeltaMove.y) >= Screen.height * 0.05f)
		{
			if(CheckSwipeDirection(DeltaMove) == InputType.Swipe_Up)
			{
				CheckVictory();
			}

			if(CheckSwipeDirection(DeltaMove) == InputType.Swipe_Up)
			{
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
		// When the horizontal and vertical parts are the same size, the vertical branch wins, so a
		// drag of (60, 60) reads as Swipe_Up.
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
		// Releasing does not clear the selection at once; it leaves _releaseCountDownLimit seconds
		// (1) in which an upward swipe still counts.
		_releaseCountDown = _releaseCountDownLimit;
	}
	void CheckVictory()
	{
		if(_selected)
		{
			_selected = false;
			_flicked = true;
		}
	}

	/// <summary>
	/// Picks a new wait of 2 to 10 seconds before the next automatic turn, reverses dir, and
	/// negates the x scale so the sprite faces the new way.
	/// </summary>
	void Flip()
	{
		_limit = Random.Range(2f,10f);
		dir = dir * -1;
		Vector3 scl = transform.localScale;
		scl.x = scl.x * -1;
		transform.localScale = scl;
	}


	void Update()
	{
		MouseDragInput();


		// Counts down only after a release; reaching zero drops the selection, so a later swipe no
		// longer flicks this fish.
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
			// Rises at 50 units per second, much faster than the 2 units per second sideways swim
			// below.
			transform.localPosition += Vector3.up * 50 * Time.deltaTime;


			if(transform.localPosition.y > 5)
			{
				_flicked = false;
				_container.ReduceObject();

				Destroy(this.gameObject);
			}
		}


		_limit -= 1 * Time.deltaTime;
		if(_limit <= 0)
		{
			Flip();
		}

		// Turns at |x| >= 3.5 and keeps the fish inside that band.
		if(Mathf.Abs(transform.localPosition.x) >= 3.5f)
		{
			Flip();
		}

		// dir starts at -1, so Vector3.left * -1 first moves the fish right at _speed (2) units
		// per second.
		transform.localPosition += Vector3.left * dir * _speed * Time.deltaTime;
	}

}
