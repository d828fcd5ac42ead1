/*
 * Singleton hook marker that stays hidden until SetTarget. SetTarget pops the hook in with a sound
 * and a scale tween. After that, Update keeps the hook above the target fish each frame, clamped
 * horizontally between -7 and 7.
 */
using UnityEngine;

public class HookClass : MonoBehaviour
{

	private Fish _target;
	public tk2dTextMesh _textReq;
	public tk2dSprite _hookSprite;
	public GameObject _hook;
	private static HookClass _instance;
	public static HookClass Instance { get { return _instance; } }

	/// <summary>
	/// Height of the hook above the fish; SetTarget replaces it with the target's vertical scale.
	/// </summary>
	private float _yOffset = 1.5f;

	private void Awake ()
	{
		_instance = this;
	}
	
	private void Start ()
	{
		HideHook();
	}

	public void HideHook ()
	{
		gameObject.SetActive(false);
	}
	public void ShowHook ()
	{	
		gameObject.SetActive(true);
		AudioManager.PlaySound("sfxSwitch");
		// Resetting the scale first means the tween always grows from 0.1 to full size, even if an
		// earlier pop was cut short.
		_hook.transform.localScale = new Vector3(1,1,1);
		iTween.ScaleFrom(_hook,iTween.Hash("x",0.1f,"y",0.1f,"easetype",iTween.EaseType.easeInBounce,"time",0.2f));	
	}

	public void SetTarget (Fish target)
	{
		ShowHook();
		
		_target = target;
		_hookSprite.SetSprite("button_green_hook");
		_yOffset = target.transform.localScale.y;
	}
	
	private void Update ()
	{
		if(_target == null)
			return;
		
		// Clamps x to the -7..7 range and fixes z at -5; a fish at x = 9 puts the hook at x = 7.
		if(_target.transform.position.x > 7)
		{
			transform.position = new Vector3(7f, _target.transform.position.y + _yOffset, -5f);
		}
		else if(_target.transform.position.x < -7)
		{
			transform.position = new Vector3(-7f, _target.transform.position.y + _yOffset, -5f);
		}
		else
		{
			transform.position = new Vector3(_target.transform.position.x, _target.transform.position.y + _yOffset, -5f);
		}
	}
}
