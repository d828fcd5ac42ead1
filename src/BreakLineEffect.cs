/*
 * Shows a short break effect through a scene-wide Instance. ShowEffect waits a tenth of a second,
 * shows the text and shine renderers, and shakes this object with iTween. It then hides both
 * renderers one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BreakLineEffect : MonoBehaviour
{
	public GameObject _breakText;
	public GameObject _shining;
	public Transform _breakPos;
	private static BreakLineEffect _instance;
	
	public static BreakLineEffect Instance
	{
		get
		{
			return _instance;
		}
	}
	
	void Awake()
	{
		// Whichever instance runs Awake last becomes Instance.
		_instance = this;
	}
	
	private void Start()
	{
		HideEffect();
	}
	
	public void ShowEffect()
	{
		StartCoroutine(PerformShowEffect());
	}
	
	IEnumerator PerformShowEffect()
	{
		yield return new WaitForSeconds(0.1f);
		_breakText.GetComponent<Renderer>().enabled = true;
		_shining.GetComponent<Renderer>().enabled = true;
		iTween.ShakePosition(gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
		yield return new WaitForSeconds(1f);
		HideEffect();
	}
	
	public void HideEffect()
	{
		_breakText.GetComponent<Renderer>().enabled = false;
		_shining.GetComponent<Renderer>().enabled = false;
	}
	
	void Update()
	{
		// Moves the effect to _breakPos every frame, so it stays on that anchor wherever the
		// anchor goes.
		transform.position = _breakPos.position;
	}
}
