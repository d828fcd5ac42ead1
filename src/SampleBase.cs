/*
 * Gives subclasses empty virtual hooks and a screen-to-world helper.
 */
using UnityEngine;

public class SampleBase : MonoBehaviour {

	protected virtual string GetHelpText(){
		return string.Empty;
	}

	protected virtual void Awake(){

	}

	protected virtual void Start () {
	}

	public static Vector3 GetWorldPos( Vector2 screenPos )
	{
		Ray ray = Camera.main.ScreenPointToRay( screenPos );
		// This is the distance along the ray to the z = 0 plane. A ray parallel to that plane
		// divides by zero.
		float dist = (-ray.origin.z / ray.direction.z);

		return ray.GetPoint( dist );
	}

}
