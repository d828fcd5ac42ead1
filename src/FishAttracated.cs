using UnityEngine;

/// <summary>
/// Placeholder behaviour whose Start and Update do nothing.
/// </summary>
public class FishAttracated : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
