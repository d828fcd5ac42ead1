using UnityEngine;

/// <summary>
/// Empty component with no fields or behaviour; it can sit on an object without affecting it.
/// </summary>
public class Stats : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
