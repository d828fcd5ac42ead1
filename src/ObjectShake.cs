/*
 * Jitters a transform around the local position it had when enabled, by a random offset inside a
 * sphere of radius _shakeAmount each frame. The shake lasts until _shake, counted down by frame
 * time scaled by _decreaseFactor, runs out. SetShake starts or stops it.
 */
using UnityEngine;

public class ObjectShake : MonoBehaviour {
    public Transform objTransform = null;

    public bool _isShaking;

    public float _shakeAmount = 0.7f;
    public float _decreaseFactor = 1.0f;
    public float _shake;

    Vector3 originalPos;

    void Awake() {
        if (objTransform == null) {
            objTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable() {
        originalPos = objTransform.localPosition;
    }

    public void SetShake(bool isShake, float shakeAmount = 0.03f, float shakeTime = 3.0f) {
        // Stopping mid-shake returns the transform to its rest position at once. Otherwise Update
        // restores it when _shake reaches zero.
        if (_isShaking && _shake > 0 && !isShake) {
            objTransform.localPosition = originalPos;
        }
        _isShaking = isShake;
        _shakeAmount = shakeAmount;
        _shake = shakeTime;
    }

    void Update()
    {
        if (!_isShaking) return;

        if (_shake > 0)
        {
            objTransform.localPosition = originalPos + Random.insideUnitSphere * _shakeAmount;

            _shake -= Time.deltaTime * _decreaseFactor;
        }
        else
        {
            _shake = 0f;
            objTransform.localPosition = originalPos;
        }
    }
}
