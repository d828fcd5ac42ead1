/*
 * Runs a three-second on-screen countdown that calls EventManager.ForceLoseFishMethod when it
 * reaches zero. The show event starts it only when the player's event progression state is above
 * zero, and the hide event stops and hides it. Update lowers the remaining time and a one-second
 * tick timer, and plays a sound and punches the text's scale on each tick. StartCoolingDown resets
 * the two dial children's rotations and resumes counting without resetting the remaining time.
 */
using UnityEngine;

public class BreakCountdownClass : MonoBehaviour
{
    public GameObject _countDown;
    public GameObject _c1, _c2;
    public tk2dTextMesh _text;
    
    private float _rot;
    private float _rotc1;
    private float _rotc2;
    private float _t;

    private Vector3 vrot;

    private float _coolDownTime = 3.0f;
    private float _coolDownPunch = 1.0f;
    
    public bool _isCountingDown = false;

    /// <summary>
    /// ShowBreakCountDown, OnEnable and Start all reset the time to 3. A value set here lasts only
    /// if counting then starts through StartCoolingDown.
    /// </summary>
    public float CoolDownTime {
        set { _coolDownTime = value; }
    }
    
    void OnEnable ()
    {
            _coolDownTime = 3.0f;
        _countDown.SetActive(false);

        EventManager.onShowBreakCountDownEvent += HandleonShowBreakCountDownEvent;
        EventManager.onHideBreakCountDownEvent += HandleonHideBreakCountDownEvent;
    }

    void OnDisable ()
    {
    
        EventManager.onShowBreakCountDownEvent -= HandleonShowBreakCountDownEvent;
        EventManager.onHideBreakCountDownEvent -= HandleonHideBreakCountDownEvent;
    }

    void Start ()
    {
                _coolDownTime = 3.0f;
        _isCountingDown = false;
        _countDown.SetActive(false);
    }


    void HandleonHideBreakCountDownEvent ()
    {
        HideBreakCountDown();
    }

    void HandleonShowBreakCountDownEvent ()
    {
        if (PlayerProgressionData.Instance.EventProgressionState > 0)
        {
            ShowBreakCountDown();
        }
    }

    void ShowBreakCountDown()
    {
        _coolDownTime = 3.0f;
        _countDown.SetActive(true);
        _isCountingDown = true;

    }
    
    void HideBreakCountDown()
    {
        _countDown.SetActive(false);
        _isCountingDown = false;
    }
    
    public void StartCoolingDown ()
    {
        _rot = 360;
        _t = 0;
        vrot = new Vector3();

        _c1.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        _c2.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
        
        _isCountingDown = true;
        Debug.Log("==============================================================================================");
    }

    
    void Update ()
    {
        if (!_isCountingDown) { return; }
            
            _coolDownTime -= 1.0f * Time.deltaTime;
            _coolDownPunch -= 1.0f * Time.deltaTime;
            
            if (_coolDownPunch <= 0f) {
                _coolDownPunch = 1.0f;
                AudioManager.PlaySound("sfxCountDownBreak");
                iTween.PunchScale(_text.gameObject,
                                  iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.5f));
            }
            // Because of Mathf.RoundToInt, 2.6 shows 3 and 2.4 shows 2, so 0 appears only during
            // the last half second.
            _text.text = string.Empty + Mathf.RoundToInt(_coolDownTime);
            
            // The countdown object stays active after expiry. Only the flag and the time are reset
            // before the forced loss.
            if (_coolDownTime <= 0) {
                _isCountingDown = false;
                _coolDownTime = 3.0f;
            Debug.Log("ForceLoseFishMethod!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                EventManager.ForceLoseFishMethod();
            }

    }
}
