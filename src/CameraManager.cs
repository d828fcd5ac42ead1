using UnityEngine;

/// <summary>
/// Holds no state; constructor and callbacks are empty.
/// </summary>
public class CameraManager : MonoBehaviour
{

    public CameraManager()
    {
    }



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
