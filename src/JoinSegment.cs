/*
 * Each frame moves a DistanceJoint2D's connected anchor to the world x and y of another transform,
 * so the joint follows it.
 */
using UnityEngine;

public class JoinSegment : MonoBehaviour {

	public Transform _joint;

	private DistanceJoint2D _dj;
	
	
	void Awake()
	{
		_dj = GetComponent<DistanceJoint2D>();
	}
	void Start () {
	}



	void Update () {
		Vector2 anchor = _dj.connectedAnchor;
		anchor.x = _joint.position.x;
		anchor.y = _joint.position.y;

		_dj.connectedAnchor = anchor;
	}
}
