/*
 * Pulses a sliced sprite's tint between a start and an end colour. Entering the tension ring
 * switches to a green pair at a slow pace, and exiting it toward blue or red switches to a yellow
 * pair at a fast pace. The handler only swaps colours and speed, and Update drives the pulse each
 * frame from _t.
 */
using UnityEngine;

public class BattleGauge : MonoBehaviour
{
    private tk2dSlicedSprite _sprite;
    /// <summary>
    /// Update divides by this value, so a larger value slows the pulse. At 0.1, _t moves 10 units
    /// per second until the first event arrives.
    /// </summary>
    private float _fadeSpeed = 0.1f;
    private Color _colorEnter = new Color(0, 1f, 0, 1f);
    private Color _colorExit = new Color(1f, 1f, 0, 1f);
    private Color _colorEndEnter = new Color(0, 1f, 0, 0.5f);
    private Color _colorEndExit = new Color(1f, 1f, 0, 0.0f);

    private bool _isEnter = false;
    private int _dir = 1;
    private float _t = 0;
    private Color _color;
    private Color _colorEnd;

    void Awake ()
    {
        _sprite = GetComponent<tk2dSlicedSprite>();
        _color = _colorExit;
        _colorEnd = _colorEndExit;
    }

    void OnEnable ()
    {
        EventManager.onUserEventActionEvent += HandleonUserEventActionEvent;
    }

    void OnDisable ()
    {
        EventManager.onUserEventActionEvent -= HandleonUserEventActionEvent;
    }

    void HandleonUserEventActionEvent (EventManager.EVENT_ACTION action)
    {
        switch (action)
        {
            case EventManager.EVENT_ACTION.ENTER_TENSION_RING:
                _fadeSpeed = 0.8f;
                _color = _colorEnter;
                _colorEnd = _colorEndEnter;
                _isEnter = true;
                
                break;
            case EventManager.EVENT_ACTION.EXIT_TENSION_RING_BLUE:
            case EventManager.EVENT_ACTION.EXIT_TENSION_RING_RED:
                _fadeSpeed = 0.05f;
                _color = _colorExit;
                _colorEnd = _colorEndExit;
                _isEnter = false;
                break;
        }
    }
    
    void Update ()
    {
        _t += _dir / _fadeSpeed * Time.deltaTime;
        // Color.Lerp clamps _t to 0..1, so the start colour holds while _t swings through -1..0.
        // At speed 0.8, one 4-unit round trip lasts 3.2 seconds.
        _sprite.color = Color.Lerp(_color, _colorEnd, _t);

        if (_t >= 1) {
            _dir = -1;
        } else if (_t <= -1) {
            _dir = 1;
        }
    }
}
