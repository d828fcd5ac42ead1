/*
 * Moves the object back and forth along local x. It reverses and mirrors its x scale when its
 * countdown expires or when |x| reaches 3.5. A Harpoon-tagged trigger hit calls _qta.CheckWeight
 * and destroys the object.
 */
using UnityEngine;

public class fishDummyClass : MonoBehaviour {

	public QTA_HARPOON _qta;
	private int dir = -1;
	private float _speed = 2.0f, _limit = 3.5f,_turnCounter;
	// Use this for initialization
	void Start () {
	
	}

	void Flip()
	{
		// Each flip sets a new random countdown from 2 to 10 seconds.
		_limit = Random.Range(2.0f,10f);
		dir = dir * -1;
		Vector3 newScale = transform.localScale;
		newScale.x *= -1;
		transform.localScale = newScale;
	}

	void OnTriggerEnter(Collider obj)
	{
		if(obj.tag == "Harpoon")
		{
			_qta.CheckWeight();
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		_limit -= 1 * Time.deltaTime;
		if(_limit <= 0)
		{
			Flip();
		}

		if( Mathf.Abs( transform.localPosition.x) >= 3.5f)
		{
			Flip();
		}

		// dir starts at -1, and Vector3.left times -1 points to +x, so the object first moves
		// toward +x at 2 units per second.
		transform.localPosition += Vector3.left * dir * _speed * Time.deltaTime;
	}
}
