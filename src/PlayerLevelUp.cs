/*
 * Plays the level-up animation state on this object's Animator when EventManager raises its
 * level-up event.
 */
using UnityEngine;

public class PlayerLevelUp : MonoBehaviour {

    Animator _anim;

    void Awake()
    {
        _anim = GetComponent<Animator>();
    }

    void OnEnable()
    {
        EventManager.onPlayPlayerLevelUpAnimationEvent += HandleonPlayPlayerLevelUpAnimationEvent;
    }
    void OnDisable()
    {
        // Unsubscribing here stops the static event from calling a disabled object.
        EventManager.onPlayPlayerLevelUpAnimationEvent -= HandleonPlayPlayerLevelUpAnimationEvent;
    }

    void HandleonPlayPlayerLevelUpAnimationEvent()
    {
        _anim.Play("UI_PLAYER_LEVELUP_APPEAR");
    }
}
