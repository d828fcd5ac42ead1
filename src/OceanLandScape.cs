using UnityEngine;

/// <summary>
/// Only holds a landscape reference for other code.
/// </summary>
public class OceanLandScape : MonoBehaviour {

    public Transform _landscape;

	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
