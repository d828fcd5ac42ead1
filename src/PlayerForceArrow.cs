using UnityEngine;

/// <summary>
/// Empty component with only empty Unity callbacks.
/// </summary>
public class PlayerForceArrow : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
