/*
 * Runs the timed hook prompt. Enabling it resets a two-second countdown, subscribes to the press
 * and give-up events and reports FISH_HOOKED, and Update slides the mask down as time passes. A
 * tap while active raises the press, battle-transition and compliment events. Timing out or the
 * fish giving up raises the release event instead. Each path clears _isActive and hides the
 * object, and hiding it unsubscribes the handlers.
 */
using UnityEngine;

public class HookButton : MonoBehaviour {

    public Transform _mask;

    float _t;

    public bool _isActive;

    void OnEnable()
    {
        _t = 0;
        _isActive = true;

        EventManager.onHookButtonPressedEvent += HandleonHookButtonPressedEvent;
        EventManager.onFishGiveUpChasingHookEvent += HandleonFishGiveUpChasingHookEvent;

        EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.FISH_HOOKED);
    }

    void OnDisable()
    {
        EventManager.onHookButtonPressedEvent -= HandleonHookButtonPressedEvent;
        EventManager.onFishGiveUpChasingHookEvent -= HandleonFishGiveUpChasingHookEvent;
    }

    void HandleonFishGiveUpChasingHookEvent ()
    {
        FishGiveUp();
    }

    void HandleonHookButtonPressedEvent ()
    {
        _isActive = false;
        gameObject.SetActive(false);
    }

    void FishGiveUp ()
    {
        _isActive = false;
        gameObject.SetActive(false);

        EventManager.HookButtonReleasedMethod();
    }

    float _time = 2f;

    Vector3 _startQTA = new Vector3( 0, 1, -0.1f );
    Vector3 _endQTA = new Vector3( 0, -1, -0.1f );

    /// <summary>
    /// _isActive stops a second tap, or a tap after timeout, from raising the events again.
    /// </summary>
    public void HookTabbed()
    {
        if (_isActive)
        {
            EventManager.HookButtonPressedMethod();
            EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.START_BATTLE_TRANSITION);
            EventManager.ShowComplimentInGameMethod(GameController.GAME_COMPLIMENT.HOOK_IT);
            _isActive = false;
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (!_isActive)
            return;
        if (_t < 1)
        {
            // With _time at 2, t reaches 1 after two seconds, about 120 frames at 60 fps, while
            // the mask moves from y 1 to y -1.
            _t += (1f / _time) * Time.deltaTime;
            _mask.localPosition = Vector3.Lerp( _startQTA, _endQTA, _t);
            if (_t >= 1)
            {
                _isActive = false;
                gameObject.SetActive(false);
                EventManager.HookButtonReleasedMethod();
            }
        }
    }
}
