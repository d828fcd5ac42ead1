/*
 * Blinks the tension arrow's mesh briefly on a warning, plays a punch-scale effect, and resets at
 * battle start. The static Instance points at the most recently awakened arrow.
 */
using UnityEngine;
using System.Collections;

public class TensionArrowClass : MonoBehaviour {
	
	private MeshRenderer _mr;
	private bool _isBlinking;
	private int i = 1;
	
	private static TensionArrowClass _instance;

	public static TensionArrowClass Instance
	{
		get{return _instance;}

	}

	void Awake()
	{
		_instance=this;
		_mr = GetComponent<MeshRenderer>();
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	public void PerformPunch()
	{
		iTween.PunchScale(gameObject, iTween.Hash("x", 1.2, "y", 1.2, "time", 0.15f, "isLocal", true));
	}
	
	void Start()
	{
	}
	
	public void BeginBattle()
	{
		_mr.enabled = true;
		// Deactivating the object stops a running blink with _isBlinking still true; clearing it
		// here lets the next warning blink again.
		_isBlinking = false;
	}
	
	public void ArrowWarning()
	{
		if(!gameObject.activeInHierarchy)
			return;

		if(!_isBlinking)
		{
			// _isBlinking stops repeated warnings from starting overlapping blink runs.
			StartCoroutine(PerformBlinking());
		}
	}
	
	IEnumerator PerformBlinking()
	{
		_isBlinking = true;
		
		for(int j = 0; j < 5; j++)
		{
			if(!gameObject.activeInHierarchy)
				break;
			// i keeps its value between runs, so phases alternate: from i=1 the five steps go on,
			// off, on, off, on, and the next run starts at i=6 with off; the renderer ends enabled
			// afterwards.
			if(i % 2 == 0)
			{
				_mr.enabled = false;
			}
			else
			{
				_mr.enabled = true;
			}
			i += 1;
			yield return new WaitForSeconds(0.1f);
		}
		
		yield return new WaitForSeconds(0.1f);
		_mr.enabled = true;
		_isBlinking = false;
	}
	
	void Update()
	{
	}
}
