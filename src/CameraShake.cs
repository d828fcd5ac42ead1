/*
 * Shakes the camera by offsetting its local position from the spot recorded in OnEnable.
 * SetCameraShake arms a shake with a radius and a duration. Update then jitters inside that radius
 * until the timer runs out, and afterwards restores the recorded position.
 */
using System;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public Transform camTransform;
	public bool _isShaking;
	public float _shakeAmount = 0.7f;
	public float _decreaseFactor = 1f;
	public float _shake;
	private Vector3 originalPos;
	private static CameraShake _instance;
	
	public static CameraShake Instance
	{
		get
		{
			return _instance;
		}
	}
	
	void Awake()
	{
		_instance = this;
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}
	
	public void StopCameraShake()
	{
		_isShaking = false;
	}
	
	public void SetCameraShake(bool isShake, float shakeAmount = 0.03f, float shakeTime = 3f)
	{
		_isShaking = isShake;
		_shakeAmount = shakeAmount;
		_shake = shakeTime;
	}
	
	void Update()
	{
		if (!_isShaking)
		{
			return;
		}
		// The timer drops by deltaTime times _decreaseFactor each frame. For example, shakeTime 3
		// with factor 1 lasts about three seconds, and factor 2 halves that.
		if (_shake > 0f)
		{
			camTransform.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * _shakeAmount;
			_shake -= Time.deltaTime * _decreaseFactor;
		}
		else
		{
			_shake = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
