/*
 * Plays a sprite animation at a given world position, rotated randomly about z and placed one unit
 * lower in z than that point. The static Instance refers to the last object that ran Awake.
 */
using UnityEngine;

public class CriticalHitEffect : MonoBehaviour {
	tk2dSpriteAnimator _anim;

	static CriticalHitEffect _instance;
	public static CriticalHitEffect Instance
	{
		get {
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;

		_anim = GetComponent<tk2dSpriteAnimator>();
	}

	void Start() {
	}

	public void ShowEffect(Vector3 pos) {
		transform.eulerAngles = new Vector3(1, 1, Random.Range(0f, 360f));
		transform.position = new Vector3(pos.x, pos.y, pos.z - 1);

		_anim.Play();
	}

	void Update () {
	}
}
