/*
 * Flashes a mesh renderer on and off at a fixed interval, and plays a poke sound each time it
 * turns on when _isHook is set. _isEnabled gates Update: ShowBlink and HideBlink flip it along
 * with the renderer, OnEnable sets it, and a hook-button press clears it without touching the
 * renderer.
 */
using UnityEngine;

public class BlinkingObject : MonoBehaviour
{
    public bool _isBlinking = false;
    public bool _isEnabled = false;
    public bool _isHook = false;
    public float _blinkDuration = .5f;
    private float _blinkTimeCountdown = 0.5f;

    private MeshRenderer _mr;
    
    void Awake ()
    {
        _mr = this.GetComponent<MeshRenderer>();
        _mr.enabled = false;
    }

    void OnEnable()
    {
        _isEnabled = true;
        EventManager.onHookButtonPressedEvent += HandleonHookButtonPressedEvent;
    }
    
    void OnDisable()
    {
        EventManager.onHookButtonPressedEvent -= HandleonHookButtonPressedEvent;
    }

    void HandleonHookButtonPressedEvent ()
    {
        _isEnabled = false;
    }
    
    public void ShowBlink ()
    {
        // OnEnable already sets _isEnabled, so this call returns without showing anything until
        // HideBlink or a hook press clears the flag.
        if (_isEnabled) { return; }

        _isEnabled = true;
        _mr.enabled = true;
    }
    
    public void HideBlink ()
    {
        if (!_isEnabled) { return; }

        _isEnabled = false;
        _mr.enabled = false;
    }
    
    void Update ()
    {
        if (!_isEnabled) {return; }
        // _isBlinking marks the visible phase. With a 0.5 s duration, the renderer stays off for
        // 0.5 s, then on for 0.5 s, and repeats.
        if (_isBlinking){
            _blinkTimeCountdown -= 1f * Time.deltaTime;
            if (_blinkTimeCountdown <= 0){
                _blinkTimeCountdown = _blinkDuration;
                _isBlinking = false;
                _mr.enabled = false;
            }
        } else {
             _blinkTimeCountdown -= 1f * Time.deltaTime;
            if (_blinkTimeCountdown <= 0){
                _blinkTimeCountdown = _blinkDuration;
                _isBlinking = true;
                _mr.enabled = true;

                if (_isHook) {AudioManager.PlaySound("sfxPoke");}
            }
        }      
    }
}
