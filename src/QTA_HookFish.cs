/*
 * Runs a timing mini-game in which a gauge turns toward lower angles each frame, faster and
 * faster, and a single tap scores the angle it was stopped at. StartQTA resets the gauge to 340
 * degrees and subscribes UpdateGauge to OnUpdateGauge, which Update invokes only while it is
 * non-null. A tap (TapQTA) or the gauge reaching 203 degrees (UpdateGauge) unsubscribes it, sets
 * _isDestroyed and starts PerformQTAResult. PerformQTAResult passes the result (0, 1 or 2) to the
 * battle system and then destroys the object. Both Start and the battle-start event for
 * QTA_HOOK_FISH begin a round through StartQTA.
 */
using UnityEngine;
using System.Collections;

public class QTA_HookFish : MonoBehaviour
{
    /// <summary>
    /// The delegate works as an on/off switch for the gauge: TapQTA checks it for null to tell a
    /// running round from a stopped one.
    /// </summary>
    private delegate void DUpdateGauge();
    private DUpdateGauge OnUpdateGauge;

    public Transform _gauge;
    public tk2dSpriteAnimator _shiningEffect;
    public tk2dSpriteAnimator _shiningEffectLoop;
    public GameObject _go;

    public tk2dSprite _buttonBase;
    public tk2dSprite _buttonHook;

    /// <summary>
    /// These base values are copied into the private working fields by ResetQTA, so every round
    /// starts from the same speed even though UpdateGauge raises the working values each frame.
    /// </summary>
    public float _rotSpeedBase = 10.0f;
    public float _rotAccBase = 10.0f;
    public float _rotBoostBase = 2;

    private float _rotSpeed = 10.0f;
    private float _rotAcc = 10.0f;
    private float _rotBoost = 2.0f;
    /// <summary>
    /// Holds the z angle last written by UpdateGauge; TapQTA scores against it.
    /// </summary>
    public float _rot;

    private bool _isDestroyed;
    private int _result;

    void Awake()
    {
    }

    void OnEnable()
    {
        // The handler is attached only while the component is enabled and removed again in
        // OnDisable.
        EventManager.onStartQTAMiniGameEvent += HandleonStartQTAMiniGameEvent;
    }

    void OnDisable()
    {
        EventManager.onStartQTAMiniGameEvent -= HandleonStartQTAMiniGameEvent;
    }

    // Use this for initialization
    void Start()
    {
        StartQTA();
    }

    void HandleonStartQTAMiniGameEvent(BattleSystem.BattleMode battleType, int level)
    {
        // Only the QTA_HOOK_FISH mode starts this game; the level argument is not used.
        switch (battleType)
        {
            case BattleSystem.BattleMode.QTA_HOOK_FISH:
                {
                    StartQTA();

                    break;
                }
            default:
                break;

        }
    }

    void StartQTA()
    {
        ResetQTA();

        InGameCameraClass.Instance.ZoomCameraTo(1.5f, 0.5f);
        CameraFollowClass.Instance._smoothTime = 0.1f;
        AudioManager.PlaySound("sfxSwitchEmotion");

        // Subscribing turns the gauge on, since Update calls OnUpdateGauge only while it is
        // non-null.
        OnUpdateGauge += UpdateGauge;
        _shiningEffectLoop.Play();
    }

    void ResetQTA()
    {
        _isDestroyed = false;

        _rotSpeed = _rotSpeedBase;
        _rotAcc = _rotAccBase;
        _rotBoost = _rotBoostBase;

        // The gauge starts at 340 degrees and UpdateGauge turns it down toward the 203-degree fail
        // mark.
        _gauge.localEulerAngles = new Vector3(0, 0, 340);

        _shiningEffectLoop.GetComponent<Renderer>().enabled = true;
        _shiningEffect.PlayFrom("ShiningBlinkingOnce", 0);
    }

    /// <summary>
    /// The 1.2-second wait lets the break or success effects play before the battle resumes; the
    /// object is then removed 0.2 seconds later.
    /// </summary>
    IEnumerator PerformQTAResult(int result)
    {
        yield return new WaitForSeconds(1.2f);
        BattleSystem.Instance.EngageBattle(result);
        Destroy(this.gameObject, 0.2f);
    }

    void TapDown()
    {
        // When the punch tween finishes, iTween sends OnCompleteExit to this object, which picks
        // the resting button sprite from _result.
        iTween.PunchScale(_buttonBase.gameObject, iTween.Hash("x", 0.2f, "y", 0.5f, "time", 0.3f,
                                               "oncomplete", "OnCompleteExit", "oncompletetarget", this.gameObject));
        _buttonHook.SetSprite(4);
        _buttonBase.SetSprite(1);
    }

    void OnCompleteExit()
    {
        // A failed result (0) leaves the button on sprite 5; results 1 and 2 go back to sprite 0.
        if (_result == 0)
        {
            _buttonBase.SetSprite(5);
        }
        else
        {
            _buttonBase.SetSprite(0);
        }

        _buttonHook.SetSprite(6);
    }

    void TapRelease()
    {

        _buttonHook.SetSprite(6);
    }

    void TapQTA()
    {
        // win area
        if (_isDestroyed) return;

        TapDown();

        if (OnUpdateGauge != null)
        {
            // The two ranges join into 25 to 330 degrees, so a tap anywhere in that band fails
            // with result 0; for example, a tap at _rot 200 lands here.
            if ((_rot >= 25 && _rot <= 260) || (_rot >= 260 && _rot <= 330))
            {
                OnUpdateGauge -= UpdateGauge;
                _shiningEffectLoop.Stop();
                _shiningEffectLoop.GetComponent<Renderer>().enabled = false;

                _isDestroyed = true;
                _shiningEffect.PlayFrom("ShiningBreak", 0);
                _buttonBase.SetSprite(5);

                AudioManager.PlaySound("sfxPullAttack3");

                _result = 0;
                EventManager.StartComplimentEffectMethod(_result, false);
                StartCoroutine(PerformQTAResult(_result));
            }
            else
            {
                // Outside the fail band, an angle within 10 degrees of 0/360 scores 2 and the rest
                // scores 1; for example, _rot 335 gives 1 and _rot 355 gives 2.
                if ((_rot >= 0 && _rot <= 10) || (_rot >= 350 && _rot <= 360))
                    _result = 2;
                else
                    _result = 1;

                OnUpdateGauge -= UpdateGauge;
                _shiningEffectLoop.Stop();
                _shiningEffectLoop.GetComponent<Renderer>().enabled = false;

                _isDestroyed = true;
                _shiningEffect.PlayFrom("ShiningEffect", 0);
                AudioManager.PlaySound("sfxPullAttack3");
                AudioManager.PlaySound("sfxQTA_Success");
                EventManager.StartComplimentEffectMethod(_result, false);
                StartCoroutine(PerformQTAResult(_result));
            }
        }
        // restart
        else
        {
            // A tap while no gauge update is subscribed, and the round is not marked finished,
            // starts a new round.
            StartQTA();
        }
    }

    void UpdateGauge()
    {
        Vector3 rot = _gauge.eulerAngles;
        // The step uses _rotSpeed + _rotAcc degrees per second, and every term grows each frame:
        // _rotAcc by _rotBoost, _rotSpeed by 2 and _rotBoost by 5 per second. With the defaults
        // the gauge starts at 20 degrees per second.
        rot.z -= (_rotSpeed + _rotAcc) * Time.deltaTime;
        _rot = rot.z;
        _rotAcc += _rotBoost * Time.deltaTime;
        _rotSpeed += 2 * Time.deltaTime;
        _rotBoost += 5 * Time.deltaTime;

        // The angle is written back only after the speeds are updated, so _rot and the gauge show
        // the same value this frame.
        _gauge.eulerAngles = rot;

        // Reaching 203 without a tap is a fail. _isDestroyed is set here, so a later tap is
        // ignored.
        if (_gauge.localEulerAngles.z <= 203)
        {
            OnUpdateGauge -= UpdateGauge;
            _isDestroyed = true;
            _shiningEffect.PlayFrom("ShiningBreak", 0);
            _shiningEffectLoop.Stop();
            _shiningEffectLoop.GetComponent<Renderer>().enabled = false;
            _result = 0;

            EventManager.StartComplimentEffectMethod(_result, false);

            // On a timeout the button goes back to sprite 0, unlike a failed tap, which shows
            // sprite 5.
            _buttonBase.SetSprite(0);

            StartCoroutine(PerformQTAResult(_result));
        }
    }

    void Update()
    {
        if (OnUpdateGauge != null)
        {
            OnUpdateGauge();
        }
    }
}
