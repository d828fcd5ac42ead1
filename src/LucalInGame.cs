/*
 * Plays, on the Animator of the child named "Lukas", whichever state name the Lucas animation
 * event carries; the handler is attached only while this object is enabled.
 */
using UnityEngine;



public class LucalInGame : MonoBehaviour {


	private Animator _anim;

	void Awake()
	{
		_anim = transform.FindChild ("Lukas").GetComponent<Animator> ();
	}
	void OnEnable()
	{
		EventManager.onChangeLucasAnimationEvent +=HandleonChangeLucasAnimationEvent;
	}
	
	void OnDisable()
	{
		EventManager.onChangeLucasAnimationEvent -=HandleonChangeLucasAnimationEvent;
	}
	// Use this for initialization
	void Start () {
	
	}

	void HandleonChangeLucasAnimationEvent (string AnimationName)
	{
		_anim.Play (AnimationName);
	}

	void Update () {
	
	}
}
