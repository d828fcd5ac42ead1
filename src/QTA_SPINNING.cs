/*
 * Runs a spin mini-game. Swipes call Addpower, which adds or subtracts _force from a signed spin
 * force, and friction pulls that force back toward zero each frame. The three spinners turn in
 * proportion to the force, and the gauge drains by |force|/20 per second while refilling by 1 per
 * second, capped at 4. Draining the gauge to 0 wins with result 1; if the timer needle reaches its
 * end first, the game ends with result 0 after 0.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class QTA_SPINNING : MonoBehaviour
{
    /// <summary>
    /// Tells a QTA_SPIN_BOX which side of the spinner it sits on, which fixes the sign its swipes
    /// give to Addpower.
    /// </summary>
    public enum SPINBOX_TYPE
    {
        TOP,
        BOTTOM,
        LEFT,
        RIGHT
    }

    public Transform _timerObject;
    public Transform _spinner;
    public Transform _spinnerA;
    public Transform _spinnerB;
    public Transform _gauge;

    private float _t = 0;
    private Vector3 _endRot = new Vector3(0, 0, -22);
    private Vector3 _startRot = new Vector3(0, 0, -155);
    private float _timeSpeed = 50;
    private bool _isReachGoal;
    private float _gaugeValue = 4;
    private float _spinforce = 0;
    private float _force = 10;
    private float _friction = 10;

    public void CheckVictory()
    {
        EventManager.EndQTAMiniGameMethod(1);
        Destroy(this.gameObject);
    }

    IEnumerator FinishQTA()
    {
        yield return new WaitForSeconds(0.5f);
        EventManager.EndQTAMiniGameMethod(0);
        Destroy(this.gameObject);
    }

    public void Addpower(int dir)
    {
        // Only 1 and -1 change the force; any other value is ignored.
        if (dir == 1)
        {
            _spinforce += _force;
        }
        else if (dir == -1)
        {
            _spinforce -= _force;
        }
    }

    void UpdateTimer()
    {
        if (_t < 1)
        {
            // With _timeSpeed 50, the needle takes 50 seconds to go from _startRot to _endRot.
            _t += (1 / _timeSpeed) * Time.deltaTime;
            _timerObject.transform.localEulerAngles = Vector3.Lerp(_startRot, _endRot, _t);
        }
        else
        {
            _isReachGoal = true;
            StartCoroutine(FinishQTA());
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (_isReachGoal) return;

        UpdateTimer();

        // update spinner
        if (_spinforce > 0)
        {
            // Friction takes 10 per second off the force and clamps at zero so the sign never
            // flips; one swipe's force of 10 dies out in about one second.
            _spinforce -= _friction * Time.deltaTime;

            if (_spinforce <= 0)
            {
                _spinforce = 0;
            }
        }

        if (_spinforce < 0)
        {
            _spinforce += _friction * Time.deltaTime;

            if (_spinforce >= 0)
            {
                _spinforce = 0;
            }
        }

        // Vector3.back is negative z, so a positive force lowers _spinner's z angle while
        // _spinnerA turns the other way.
        _spinner.eulerAngles += _spinforce * 20 * Vector3.back * Time.deltaTime;
        _spinnerA.eulerAngles -= _spinforce * 18 * Vector3.back * Time.deltaTime;
        _spinnerB.eulerAngles += _spinforce * 15 * Vector3.back * Time.deltaTime;
        // The gauge falls only while |force| is above 20; for example, a force of 30 drains 1.5
        // and refills 1, a net of -0.5 per second. Two same-direction swipes (20) only hold the
        // gauge level.
        _gaugeValue -= (Mathf.Abs(_spinforce) / 20) * Time.deltaTime;
        _gaugeValue += 1 * Time.deltaTime; // gain potency

        if (_gaugeValue > 4)
        {
            _gaugeValue = 4;
        }

        if (_gaugeValue <= 0)
        {
            _gaugeValue = 0;
            _isReachGoal = true;
            CheckVictory();
        }

        _gauge.localScale = Vector3.one * _gaugeValue;

    }
}
