/*
 * Drives a jellyfish that is worn away by a mop. Its health of 0.5 drains at one unit per second
 * while an active mop collider stays inside its trigger, so about half a second of contact clears
 * it. At zero health it lowers its container's count and destroys itself.
 */
using UnityEngine;

public class JellyFishPrefab : MonoBehaviour {

	public QTA_Swipe_Left_right _container;

	private bool _selected;
	private float _releaseCountDown;
	private float _health = 0.5f;
	private float _releaseCountDownLimit = 1f;
	// Use this for initialization
	void Start () {
	
	}

	void TouchDown()
	{
		_selected = true;
	}

	void TouchRelease()
	{
		_selected = false;
	}
	
	void OnTriggerStay(Collider obj)
	{
		// The tag is checked first, so GetComponent<MopClass> is only called on objects tagged
		// "Mop".
		if(obj.tag == "Mop" && obj.GetComponent<MopClass>().IsActive())
		{
			_health -= 1 * Time.deltaTime;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(_health<=0)
		{
			_selected = false;
			_container.ReduceObject();
			
			Destroy(this.gameObject);
		}


	}
}
