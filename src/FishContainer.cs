using UnityEngine;

/// <summary>
/// Only exposes the public _boss reference, and Start and Update are empty.
/// </summary>
public class FishContainer : MonoBehaviour {

    public GameObject _boss;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
