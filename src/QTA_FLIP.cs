/*
 * A mini-game that moves a fish sideways at a constant speed in the direction it faces. The player
 * turns it with a left or right swipe, the A or D keys, or by tilting the device. If the next step
 * would carry the fish past 2 units from centre, it stops and a warning shows. An external
 * CheckVictory call reports a win; the 5-second timer otherwise reports a loss. Both results
 * arrive through FinishQTA after half a second, and _isTimeUp makes sure only the first one fires.
 */
using UnityEngine;
using System.Collections;

/*
	Swipe_Left, Swipe_Right, Swipe_Up, Swipe_Down -> 0, 1, 2, 3	

	Swipe Left to Default Dir is -1
	Swipe Right to Default Dir is 1
*/

public class QTA_FLIP : MonoBehaviour {
	
	public Transform _timerObject;
	float _t, _timeSpeed=5;
	bool _isTimeUp;

	public Transform _gauge;	
	public Transform _fish;

	public GameObject _warning;

	Vector3 _endRot 	= new Vector3(0,0,-22);
	Vector3 _startRot 	= new Vector3(0,0,-155);	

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

	void OnStartDrag(Vector2 post){ FirstFingerPost = post; }
	void OnDragEnd(Vector2 post)
	{ 
		LastFingerPost = post;
		DeltaMove = LastFingerPost - FirstFingerPost; 
		// The threshold is 10% of the screen width or 5% of its height. Only left and right swipes
		// turn the fish; up and down swipes are ignored.
		if(Mathf.Abs(DeltaMove.x)>=Screen.width*0.1f || Mathf.Abs(DeltaMove.y)>=Screen.height*0.05f)		
		{
			if((int)CheckSwipeDirection(DeltaMove)==(int)InputType.Swipe_Left)
			{
				_dir = -1;
				Flip(_dir);
			}
			if(CheckSwipeDirection(DeltaMove)==InputType.Swipe_Right)
			{
				_dir = 1;
				Flip(_dir);
			}
		}
	}
	
	Vector2 FirstFingerPost, LastFingerPost, DeltaMove;   
	enum InputType {Swipe_Left, Swipe_Right, Swipe_Up, Swipe_Down};

	void MouseDragInput()
	{
		if(Input.GetKeyDown(KeyCode.Mouse0))		
			OnStartDrag(Input.mousePosition);		
		if(Input.GetKeyUp(KeyCode.Mouse0))		
			OnDragEnd(Input.mousePosition);		
	}

	InputType CheckSwipeDirection(Vector2 dir)
	{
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
	
	// call from virtual eyes, attached fish
	public void CheckVictory()
	{		
		if(_isTimeUp)
			return;
		_isTimeUp = true;
		StartCoroutine(FinishQTA(1));
	}

	IEnumerator FinishQTA(int result)
	{
		yield return new WaitForSeconds(0.5f);
		EventManager.EndQTAMiniGameMethod(result, 0);
		Destroy(gameObject);
	}

	void UpdateTimer()
	{
		if(_t<1.0f)
		{
			_t += 1.0f/_timeSpeed*Time.deltaTime;
			_timerObject.transform.localEulerAngles = Vector3.Lerp(_startRot, _endRot,_t);
		}
		else if(!_isTimeUp)
		{
			_isTimeUp = true;
			StartCoroutine(FinishQTA(0));
		}
	}

	int _dir=1;
	float _speed=10;

	void Flip(int dir)
	{
		// Only the sign of the x scale changes, so the fish keeps its size while facing the other
		// way.
		Vector3 s = _fish.localScale;
		if(dir<0)
			s.x = Mathf.Abs(s.x)*-1;
		else
			s.x = Mathf.Abs(s.x);
		
		_fish.localScale = s;
	}

	void ShowWarning()
	{
		_warning.SetActive(true);
	}

	void HideWarning()
	{
		_warning.SetActive(false);
	}

	// Update is called once per frame
	void Update() 
	{
		UpdateTimer();

		MouseDragInput();

		// The gauge tracks the raw tilt on x. Mathf.Round turns tilt beyond about ±0.5 into ±1, so
		// a firm tilt flips the fish toward that side only if it faces away.
		Vector3 a = Input.acceleration;

		if(Input.GetKeyDown(KeyCode.A))
		{
			_dir = -1;
			Flip(_dir);
		}
		if(Input.GetKeyDown(KeyCode.D))
		{
			_dir = 1;
			Flip(_dir);
		}

		_gauge.localPosition = new Vector3(a.x, 0, -0.2f);

		if(Mathf.Round(a.x)>=1)
		{			
			if(_dir==-1)
			{
				_dir = 1;
				Flip(_dir);
			}			
		}
		else if(Mathf.Round(a.x)<=-1)
		{
			if(_dir==1)
			{
				_dir = -1;
				Flip(_dir);
			}
		}

		Vector3 pos = _fish.localPosition;
		pos += Vector3.right*_dir*_speed*Time.deltaTime;
		
		// The new position is discarded when past ±2, so the fish waits at the edge until it is
		// turned.
		if(Mathf.Abs(pos.x)>2)
		{
			ShowWarning();			
		}
		else
		{
			_fish.localPosition = pos;	
			HideWarning();
		}
	}
}
