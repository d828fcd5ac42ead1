using UnityEngine;

public class CamFolowFishingLine : MonoBehaviour {
	
	public Transform _follow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = _follow.position;
		// Keeps its own depth while tracking the followed object's x and y.
		pos.z = transform.position.z;

		transform.position = pos;
	}
}
