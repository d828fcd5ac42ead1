/*
 * Plays the Rod_LevelUp_Animation state on this object's Animator whenever EventManager raises the
 * rod level-up animation event, listening only while enabled.
 */
using UnityEngine;

public class RodLevelUp : MonoBehaviour
{
	private Animator _anim;

	void Awake ()
	{
		_anim = GetComponent<Animator> ();
	}

	void OnEnable ()
	{
		EventManager.onShowLevelUpAnimationUIRodLevelUpEvent += 
			new EventManager.ShowLevelUpAnimationUIRodLevelUp (HandleonShowLevelUpAnimationUIRodLevelUpEvent);
	}

	void OnDisable ()
	{
		// Removing a new delegate instance works because delegates compare equal when their target
		// and method match.
		EventManager.onShowLevelUpAnimationUIRodLevelUpEvent -= 
			new EventManager.ShowLevelUpAnimationUIRodLevelUp (HandleonShowLevelUpAnimationUIRodLevelUpEvent);
	}

	void HandleonShowLevelUpAnimationUIRodLevelUpEvent ()
	{
		_anim.Play ("Rod_LevelUp_Animation");
	}
}
