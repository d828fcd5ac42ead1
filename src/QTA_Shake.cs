/*
 * Runs a shake mini-game on the accelerometer. ShakeDetector compares each reading with a slowly
 * moving average and opens a 0.6-second window when the y deviation spikes past peakLevel. When
 * the window closes it reports one shake, and Update adds _gaugeForce to the gauge. Filling the
 * gauge to _gaugeMaxValue (100) wins with result 1. If the 50-second timer runs out first, the
 * game ends with result 0 after 0.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class QTA_Shake : MonoBehaviour
{
    public Transform _timerObject;
    public Transform _gauge;

    private float _t = 0;
    private Vector3 _endRot = new Vector3(0, 0, -22);
    private Vector3 _startRot = new Vector3(0, 0, -155);
    private float _timeSpeed = 50;
    private bool _isReachGoal;
    private float _gaugeValue = 0;
    private float _gaugeMaxValue = 100;
    public float _gaugeForce = 50;
    private Vector3 _endGauge = new Vector3(4.35f,0,0);
    private Vector3 _startGauge = new Vector3(0,0,0);

    // variable tracking
    public float avrgTime = 0.5f;
    public float peakLevel = 0.6f;
    public float endCountTime = 0.6f;
    private Vector3 avrgAcc = Vector3.zero;
    int countPos = 0;
    int countNeg = 0;
    int lastPeak = 0;
    int firstPeak = 0;
    bool counting = false;
    float timer = 0;

    // variable output
    public int shakeDir;
    public int shakeCount;

    bool ShakeDetector()
    {
        Vector3 accelerator = Input.acceleration;

        // The average is a low-pass filter: with avrgTime 0.5 it moves about 0.008 of the gap per
        // frame at 60 fps, so delAcc is mostly the sudden part of the motion.
        avrgAcc = Vector3.Lerp(avrgAcc, accelerator,  avrgTime* Time.deltaTime);
        Vector3 delAcc = accelerator - avrgAcc;

        int peak = 0;

        // The y deviation beyond +0.6 or below -0.6, with the default peakLevel, counts as a
        // positive or negative peak; anything in between is 0.
        if (delAcc.y > peakLevel)
            peak = 1;
        if (delAcc.y < -peakLevel)
            peak = -1;

        // Only a change of peak state counts, so holding a spike over several frames gives one
        // peak.
        bool changed = peak != lastPeak;

        lastPeak = peak;

        // Peaks are tallied only while no window is open, so each window starts on one peak and
        // further peaks inside it are not added.
        if (changed && peak != 0 && !counting)
        {
            timer = 0;

            if (peak > 0)
                countPos++;
            else
                countNeg++;

            if (!counting)
            {
                counting = true;

                firstPeak = peak;
            }
        }

        if (counting)
        {
            timer += 1 * Time.deltaTime;

            // When the window has run endCountTime, the detector publishes the first peak's sign
            // and the larger count, clears the counts and returns true once for that window.
            if (timer >= endCountTime)
            {
                counting = false;
                timer = 0;

                shakeDir = firstPeak;
                if (countPos > countNeg)
                    shakeCount = countPos;
                else
                    shakeCount = countNeg;

                

                countPos = 0;
                countNeg = 0;

                return true;
            }
        }

        return false;
    
    }

    #region Basic

    void OnEnable()
    {
        _gaugeValue = 0;
        // A lerp factor of 0 places the gauge bar at its empty start position.
        _gauge.localPosition = Vector3.Lerp(_startGauge, _endGauge, 0);
    }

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

    void UpdateTimer()
    {
        if (_t < 1)
        {
            _t += (1 / _timeSpeed) * Time.deltaTime;
            _timerObject.transform.localEulerAngles = Vector3.Lerp(_startRot, _endRot, _t);
        }
        else
        {
            _isReachGoal = true;
            StartCoroutine(FinishQTA());
        }
    }

    void UpdateGauge()
    {       
        if (_gaugeValue >= _gaugeMaxValue)
        {
            _gaugeValue = _gaugeMaxValue;
            _isReachGoal = true;
            CheckVictory();
        }

        // The bar moves along x in proportion to fill; for example, a gauge of 50 gives perc 0.5
        // and x 2.175.
        float perc = _gaugeValue / _gaugeMaxValue;
        _gauge.localPosition = Vector3.Lerp(_startGauge, _endGauge,perc);
    }

    // Update is called once per frame
    void Update()
    {
        if (_isReachGoal) return;

        UpdateTimer();
        // This second check stops a timed-out game from also reaching the gauge check and winning
        // in the same frame.
        if (_isReachGoal) return;

        // The gauge is checked before this frame's shake is added, so a shake that fills it wins
        // on the next frame.
        UpdateGauge();

        if (ShakeDetector())
        {
            // With the default force of 50, two detected shakes fill the gauge of 100.
            _gaugeValue += _gaugeForce;
        }

        if (counting)
        {
        }
    }

    #endregion
}
