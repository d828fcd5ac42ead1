/*
 * Moves a projectile forward along its own z rotation at _speed world units per second and
 * destroys it three seconds after it is enabled.
 */
using UnityEngine;

public class HarpoonBullet : MonoBehaviour {

public float _speed = 200;

void OnEnable()
{
	Destroy(this.gameObject,3f);
}

void Update()
{
	Vector3 pos = transform.position;

	// Converts degrees to radians; at z = 90 the cosine is 0 and the sine is 1, so the shot
	// travels straight up.
	pos.x += _speed * Mathf.Cos(transform.eulerAngles.z/180 * Mathf.PI) * Time.deltaTime;
	pos.y += _speed * Mathf.Sin(transform.eulerAngles.z/180 * Mathf.PI) * Time.deltaTime;

	transform.position = pos;
}

}
