/*
 * Turns game events into an in-game compliment banner. While enabled, it listens to two
 * EventManager events and maps user actions to compliment kinds. Each kind plays an Animator state
 * and a sound on a child object named "Compliment". That child is hidden in Awake and shown
 * whenever a compliment is handled.
 */
using UnityEngine;

public class ComplimentIngameEffect : MonoBehaviour {

    GameObject _compliment;
    Animator _anim;
    void Awake () 
    {
        // Unity runs Awake before OnEnable, so both cached references are set before any event
        // handler can fire.
        _anim = GetComponent<Animator>();
        // Needs a child named "Compliment" on this transform; without it, reading .gameObject
        // throws here.
        _compliment = transform.FindChild("Compliment").gameObject;
        _compliment.SetActive(false);
	}
	
    void OnEnable()
    {
        EventManager.onShowComplimentInGameEvent += HandleonShowComplimentInGameEvent;
        EventManager.onUserEventActionEvent += HandleonUserEventActionEvent;
    }
    void OnDisable()
    {
         // Mirrors OnEnable, so a disabled or destroyed object no longer receives the static event
         // callbacks.
         EventManager.onShowComplimentInGameEvent -= HandleonShowComplimentInGameEvent;
        EventManager.onUserEventActionEvent -= HandleonUserEventActionEvent;
    }

    void HandleonUserEventActionEvent(EventManager.EVENT_ACTION action)
    {
        // Break and loss zones both give CAUTION. Tension-ring, hooked and unlisted actions show
        // nothing.
        switch (action)
        {
            case EventManager.EVENT_ACTION.ENTER_BREAK_ZONE:
                HandleonShowComplimentInGameEvent(GameController.GAME_COMPLIMENT.CAUTION);
                break;
            case EventManager.EVENT_ACTION.ENTER_LOSS_ZONE:
                HandleonShowComplimentInGameEvent(GameController.GAME_COMPLIMENT.CAUTION);
                break;
            case EventManager.EVENT_ACTION.ENTER_TENSION_RING:
                break;
            case EventManager.EVENT_ACTION.FISH_CATCHED:
                HandleonShowComplimentInGameEvent(GameController.GAME_COMPLIMENT.GOOD_JOB);
                break;
            case EventManager.EVENT_ACTION.CRITICAL_HIT:
                HandleonShowComplimentInGameEvent(GameController.GAME_COMPLIMENT.NICELY_DONE);
                break;
            case EventManager.EVENT_ACTION.FISH_HOOKED:
                break;
        }
    }
   


    void HandleonShowComplimentInGameEvent(GameController.GAME_COMPLIMENT type)
    {

        // The child is activated before the switch. PULL_UP, WATCH_OUT and unlisted kinds
        // therefore show it and play only a sound, or nothing at all, without starting a new
        // animation state.
        _compliment.SetActive(true);
        switch (type)
        {
            case GameController.GAME_COMPLIMENT.CAUTION:
                _anim.Play("UI_COMPLIMENT_CAUTION");
                AudioManager.PlaySound("FT_CAUTION");
                break;
            case GameController.GAME_COMPLIMENT.GOOD_CATCH:
                _anim.Play("UI_COMPLIMENT_GOOD_CATCH");
                // GOOD_CATCH reuses the GOOD_JOB sound.
                AudioManager.PlaySound("FT_GOOD_JOB");
                break;
            case GameController.GAME_COMPLIMENT.GOOD_MOVE:
                _anim.Play("UI_COMPLIMENT_GOOD_MOVE");
                AudioManager.PlaySound("FT_GOOD_MOVE");
                break;
            case GameController.GAME_COMPLIMENT.PULL_UP:
                AudioManager.PlaySound("FT_PULL");
                break;
            case GameController.GAME_COMPLIMENT.HOOK_IT:
                _anim.Play("UI_COMPLIMENT_HOOK_IT");
                AudioManager.PlaySound("FT_HOOKED");
                break;
            case GameController.GAME_COMPLIMENT.KEEP_IT_UP:
                _anim.Play("UI_COMPLIMENT_KEEP_IT_UP");
                AudioManager.PlaySound("FT_KEEP_IT_UP");
                break;
            case GameController.GAME_COMPLIMENT.NICELY_DONE:
                _anim.Play("UI_COMPLIMENT_NICELY_DONE");
                AudioManager.PlaySound("FT_NICELY_DONE");
                break;
            case GameController.GAME_COMPLIMENT.GOOD_JOB:
                _anim.Play("UI_COMPLIMENT_GOOD_JOB");
                AudioManager.PlaySound("FT_GOOD_JOB");
                break;
            case GameController.GAME_COMPLIMENT.WATCH_OUT:
                AudioManager.PlaySound("FT_WATCH_OUT");
                break;
        }
    }
}
