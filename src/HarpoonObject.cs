/*
 * Moves a projectile along a gravity arc in steps counted per frame, not per second. SetVelocity
 * gives the starting velocity and schedules destruction after three seconds, and each Update
 * lowers the vertical velocity by g.
 */
using UnityEngine;

public class HarpoonObject : MonoBehaviour {

	private float _ux,_uy;
	private float g = -0.02f;
	
	public void SetVelocity(float xf, float yf)
	{
		_ux = xf;
		_uy = yf;

		Destroy(this.gameObject,3f);
	}
	
	void Update()
	{
		
		float ux_2 = _ux;
		float uy_2 = _uy + g;
		// Moves by the average of the old and new vertical velocity; with _uy = 1 the object rises
		// 0.99 this frame and the next velocity is 0.98.
		float _halfUY = _uy + (g/2);
		
		Vector3 p = transform.localPosition;
		Vector3 a = transform.localEulerAngles;
		
		p.x += ux_2;
		p.y += _halfUY;
		
		_uy = uy_2;
		
		// Turns the object to face its current direction of travel.
		a.z = Mathf.Atan2(_uy, _ux) * 180/Mathf.PI;
		
		transform.localPosition = p;
		transform.localEulerAngles = a;
		
	}
	
}
