/*
 * Public methods here play the poke sound or hand the gesture object back for reuse.
 */
using UnityEngine;

public class TouchGestureAnimation : MonoBehaviour {
	public GestureObject _gestureObject;

	public void PlayPoke()
	{
		AudioManager.PlaySound("sfxPoke");
	}

	public void PlayThumbUp()
	{

	}

	public void RecycleObject()
	{
		_gestureObject.RecycleGestureObject();
	}
}
