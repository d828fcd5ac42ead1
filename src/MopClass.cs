/*
 * Moves this object to the touch or mouse position with z held at -5, and reports through IsActive
 * whether the left mouse button is held.
 */
using UnityEngine;

public class MopClass : MonoBehaviour {

	public Camera _camera;
	private MeshRenderer _mr;
	private bool _isActive;
	
	void Awake()
	{
		_mr = GetComponent<MeshRenderer>();
		_mr.enabled = false;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	public bool IsActive()
	{
		return 	_isActive;
	}

	// Update is called once per frame
	void Update () {
		//Touch
		if (Input.touchCount > 0)
        {
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {

			Transform t = this.gameObject.transform;
			Vector3 pos = Input.GetTouch (0).position;
			t.position = new Vector3 (pos.x,pos.y,-5);

			t.localPosition = new Vector3 (t.localPosition.x,t.localPosition.y,-5);

			}
		}
		//PC
        
		if (Input.GetMouseButton(0))
        {

			Transform t = this.gameObject.transform;
			// Mouse positions go through the camera into world space; z is then forced to -5 both
			// in world and local space.
			Vector3 pos = _camera.ScreenToWorldPoint(Input.mousePosition);
			t.position = new Vector3 (pos.x,pos.y,-5);
			
			
			t.localPosition = new Vector3 (t.localPosition.x,t.localPosition.y,-5);
			
		}

		//------
		
		
		if (Input.GetMouseButtonDown (0)) 
		{
			_isActive = true;
		}
		// Releasing hides the renderer and clears the active flag; pressing sets it again.
		if (Input.GetMouseButtonUp(0))
        {
			_mr.enabled = false;
            _isActive = false;
        }
        
	}
}
