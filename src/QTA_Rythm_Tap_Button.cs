/*
 * Drives one rhythm button. After _delay it pops in and grows its ring from zero to scale 15,
 * waits _delay again, and then Update shrinks the ring back to zero over _time seconds. The last
 * tenth of that shrink is the green zone. A tap inside the green zone fades the button out and
 * destroys it; a tap outside it, or letting the ring close, marks the button as failed in red.
 * Each of these outcomes calls _qta.CheckWeight at most once, because _isPressed, _isFail and
 * _isSuccess block repeats.
 */
using UnityEngine;
using System.Collections;

public class QTA_Rythm_Tap_Button : MonoBehaviour
{
    public tk2dSprite _button;
    public tk2dTextMesh _textButton;
    private tk2dSpriteAnimator _shiningEffect;
    public QTA_Rythm_Tap _qta;

    public Transform _rythmCircle;

    private int _weigth = 1;
    private Color cStart = new Color(1, 1, 1, 1);
    private Color cEnd = new Color(1, 1, 1, 0);
    private float _t = 0;
    private bool _isDestroy;
    private bool _isFadeOut;
    private int _result;
    private Vector3 _startScale = new Vector3(15, 15, 15);
    private Vector3 _endScale = new Vector3(0, 0, 0);
    private bool _isGreenZone;
    private bool _isFail;
    private bool _isSuccess;
    private bool _isPressed;
    private float _rt;

    public float _time = 5;
    private bool _startQTA;
    public float _delay;

    void Awake()
    {
        // Awake needs a child named "ShiningStart" that carries a tk2dSpriteAnimator.
        _shiningEffect = transform.FindChild("ShiningStart").GetComponent<tk2dSpriteAnimator>();
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        _button.color = new Color(1, 1, 1, 1);
        _isDestroy = false;
        _isGreenZone = false;
        _t = 0;

        // The delay coroutine restarts on every enable, so the ring timing begins anew each time
        // the button is shown.
        StartCoroutine(PerformDelay());
    }

    IEnumerator PerformDelay()
    {
        yield return new WaitForSeconds(_delay);
        iTween.EaseType _easeType = iTween.EaseType.punch;
        iTween.ScaleFrom(this.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "EasyType", _easeType));
        _shiningEffect.PlayFrom("ShiningBlinkingOnce", 0);

        float tf = 0;
        // With tf rising by 2 per second, the ring takes about half a second to grow; the tiny
        // wait just resumes the loop on a later frame.
        while (tf < 1)
        {
            tf += 2 * Time.deltaTime;
            _rythmCircle.localScale = Vector3.Lerp(_endScale, _startScale, tf);
            yield return new WaitForSeconds(0.001f);
        }

        yield return new WaitForSeconds(_delay);

        // Update shrinks the ring only once this flag is set, after the second delay.
        _startQTA = true;
    }

    void OnDisable()
    {

    }

    void OnTap()
    {
        if (_isPressed) return;

        _isPressed = true;

        iTween.PunchScale(this.gameObject, iTween.Hash("x", 0.2f, "y", 0.5f, "time", 0.3f,
                                               "oncomplete", "OnCompleteExit", "oncompletetarget", this.gameObject));
        _button.SetSprite(1);

        // If _isFadeOut is already set, a success has been counted, so a further tap changes only
        // the sprite.
        if (!_isFadeOut)
        {
            if (_isGreenZone)
            {
                _shiningEffect.PlayFrom("ShiningBreak", 0);
                _t = 0;
                _isFadeOut = true;
                _qta.CheckWeight();
                _isSuccess = true;
            }
            else
            {
                _shiningEffect.PlayFrom("ShiningEffect", 0);
                _isFail = true;
                // Forcing _rt to 1 collapses the ring to zero; after that, _isFail makes Update
                // return at once.
                _rt = 1;
                _rythmCircle.localScale = Vector3.Lerp(_startScale, _endScale, _rt);
                _button.color = new Color(0.8f, 0, 0, 1);
                _button.SetSprite("ui_minigame_button_04");

                _qta.CheckWeight();
            }
        }
    }

    void OnCompleteExit()
    {
        if (_isFail)
        {
            _button.SetSprite("ui_minigame_button_04");
        }
        else
        {
            _button.SetSprite(0);
        }
    }

    public void SetWeight(int weight)
    {
        _weigth = weight;
        _textButton.text = "" + _weigth;
    }

    public void SetWeight(int weight, Color color)
    {
        _weigth = weight;
        _button.color = color;
        _textButton.text = "" + _weigth;
    }

    public void SetQTAParrent(ref QTA_Rythm_Tap qta)
    {
        _qta = qta;
    }

    // Update is called once per frame
    void Update()
    {
        if (_isFail) return;

        if (_startQTA && _rt < 1)
        {
            // For example, with _time 5 _rt grows 0.2 per second, turns green at 0.9 after 4.5
            // seconds and closes at 1 after 5 seconds.
            _rt += (1 / _time) * Time.deltaTime;
            _rythmCircle.localScale = Vector3.Lerp(_startScale, _endScale, _rt);

            if (_rt >= 0.9f && !_isGreenZone)
            {
                _isGreenZone = true;
                _button.color = new Color(0.8f, 1, 0, 1);
            }

            // The ring closed during the green zone without a successful tap, so the button counts
            // as missed and blocks any later tap through _isPressed.
            if (_rt >= 1 && _isGreenZone && !_isSuccess)
            {
                _isGreenZone = false;
                _isPressed = true;
                _shiningEffect.PlayFrom("ShiningEffect", 0);

                _isFail = true;
                _rt = 1;                
                _button.color = new Color(0.8f, 0, 0, 1);
                _button.SetSprite("ui_minigame_button_04");
                _qta.CheckWeight();
            }

            
        }

        Debug.Log("z" + this.transform.eulerAngles.z);
        // Resetting the world rotation every frame keeps the button upright while its parent
        // turns.
        this.transform.eulerAngles = Vector3.zero;

        // The fade below runs only after a successful tap.
        if (!_isFadeOut) return;
        if (_isDestroy) return;

        if (_t < 1)
        {
            _button.color = Color.Lerp(cStart, cEnd, _t);
            _textButton.color = _button.color;
            _textButton.color2 = _button.color;
            _textButton.Commit();
            // At 5 per second the fade lasts about 0.2 seconds, and the object is then destroyed
            // 0.3 seconds later.
            _t += 5 * Time.deltaTime;
        }
        else
        {
            _button.color = cEnd;
            _textButton.color = _button.color;
            _textButton.color2 = _button.color;
            _textButton.Commit();
            _isFadeOut = false;

            _isDestroy = true;
            Destroy(this.gameObject, 0.3f);
        }
    }
}
