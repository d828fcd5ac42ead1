/*
 * Each frame, sets the 2D distance joint's connected anchor to the parent floater's world x and y,
 * and its own anchor to this object's local x and y.
 */
using UnityEngine;

public class fishBaitDummy : MonoBehaviour {
	private Transform _floater;
	private DistanceJoint2D _dj;
	private Vector3 _vel = Vector3.zero;

	// Use this for initialization
	void Awake () {
		_floater = transform.parent;
		_dj = GetComponent<DistanceJoint2D>();
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 anchor = new Vector2(_floater.transform.position.x, _floater.transform.position.y);
		Vector2 target = new Vector2(transform.localPosition.x, transform.localPosition.y);
		_dj.connectedAnchor = anchor;
		_dj.anchor =target;
		
	}
}
