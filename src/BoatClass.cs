using UnityEngine;

public class BoatClass : MonoBehaviour {
	public bool _isFlip;

	// Use this for initialization
	void Start () {
		
	}

	public void SetAsIngame(){
		// Sets an absolute scale of 2, so repeated calls change nothing.
		transform.localScale = new Vector3(2,2,2);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
