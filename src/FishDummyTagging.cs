/*
 * Drives a target fish for the tagging mini-game that swims back and forth until a collider tagged
 * "Harpoon" enters its trigger. On that first hit it tells the game to check weight, shows its
 * text label, destroys the harpoon, and destroys itself three seconds later.
 */
using UnityEngine;

public class FishDummyTagging : MonoBehaviour {

	public QTA_TAGGING _qta;
	public tk2dTextMesh _text;

	private bool _isTagged;

	private float _turnCounter;
	
	private int dir = -1;
	private float _speed = 2f;

	private float _limit = 3.5f;

	void OnEnable()
	{
		// Hides the label each time the object is enabled, so it only appears after a tag.
		_text.GetComponent<Renderer>().enabled = false;
		_isTagged = false;
	}


	// Use this for initialization
	void Start () {
	
	}

	void Flip()
	{
		_limit = Random.Range(2f,10f);
		dir = dir * -1;

		Vector3 scl = transform.localScale;
		scl.x = scl.x * -1;
		transform.localScale = scl;
	}

	void OnTriggerEnter(Collider obj)
	{
		// Keeps a second harpoon from counting during the three seconds before this fish is
		// destroyed.
		if(_isTagged)
		{return;}

		if(obj.tag == "Harpoon")
		{
			_qta.CheckWeight();
			_text.GetComponent<Renderer>().enabled = true;
			_isTagged = true;
			Destroy(this.gameObject,3f);
			Destroy(obj.gameObject);
		}
	}

	// Update is called once per frame
	void Update () {


		_limit -= 1 * Time.deltaTime;
		if(_limit <= 0)
		{
			Flip();
		}
		
		if(Mathf.Abs(transform.localPosition.x) >= 3.5f)
		{
			Flip();
		}
		
		transform.localPosition += Vector3.left * dir * _speed * Time.deltaTime;
	}
}
