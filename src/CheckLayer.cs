using UnityEngine;

public class CheckLayer : MonoBehaviour {
	public string _name;
	public tk2dUICamera _ui_cam;
	public tk2dCamera _cam;
	public int intLayer;

	// Use this for initialization
	void Start () {
		if(_ui_cam){
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the UI camera mask every frame so it shows in the inspector; _ui_cam must be
		// assigned.
		intLayer = _ui_cam.FilteredMask.value;
	}
}
