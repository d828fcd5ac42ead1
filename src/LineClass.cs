/*
 * Draws the fishing line with a LineRenderer from _startLine to the fish-attached transform. Every
 * frame, Update enables and repositions the line while BattleSystem._isBattleMode is set, and
 * hides it otherwise. Because of this, ShowLine and HideLine are overridden on the next frame, and
 * only their colour changes last. SetLineColor turns a tension-like value into the line and glow
 * colour.
 */
using UnityEngine;

public class LineClass : MonoBehaviour
{
	public Transform _startLine;
	public Transform _endLine;
	public Transform _lineOnFish;
	public Transform _lineOnCamera;
	private LineRenderer _lr;

	private Color _color;

	private static LineClass _instance;
	public static LineClass Instance { get { return _instance; } }

	private void Awake ()
	{
		_instance = this;

		_lr = GetComponent<LineRenderer>();
	}

	private void OnEnable ()
	{

	}

	
	private void Start ()
	{
		_lr.SetPosition(0,_startLine.position);
		// 255/255 is 1, so this is opaque white.
		Color color = new Color(255.0f/255.0f,255.0f/255.0f,255.0f/255.0f,255.0f/255.0f);
		_color = color;
		_lr.enabled = false;
		_lr.GetComponent<Renderer>().material.SetColor("_GlowColor",_color);

	}

	public void ShowLine ()
	{	
		_lr.enabled = true;

		Color color = new Color(255.0f/255.0f,255.0f/255.0f,255.0f/255.0f,255.0f/255.0f);
		_color = color;
		_lr.GetComponent<Renderer>().material.SetColor("_GlowColor",_color);
	}

	public void HideLine ()
	{
		_lr.enabled = false;	
	}
	
	/// <summary>
	/// The value is shifted by 0.5 before it is tested. An input of 0 becomes 0.5 and gives white;
	/// 0.6 becomes 1.1, passes 0.97 and lerps white to red at t = 1.2, which Color.Lerp clamps to
	/// pure red; -0.45 becomes 0.05 and lerps yellow to white at t = 0.1.
	/// </summary>
	public void SetLineColor (float range = 0.5f)
	{
		_color = Color.Lerp(new Color(1.0f,1.0f,0.0f,1.0f),new Color(1.0f,0.0f,0.0f,1.0f),range);
		range += 0.5f;

		if(range < 0.07f)
		{
			_color = Color.Lerp(new Color(1.0f,1.0f,0.0f,1.0f),new Color(1.0f,1.0f,1.0f,1.0f),range * 2.0f);
		}
		else if(range > 0.97f)
		{
			_color = Color.Lerp(new Color(1.0f,1.0f,1.0f,1.0f),new Color(1.0f,0.0f,0.0f,1.0f),(range - 0.5f) * 2.0f);
		}
		else
		{
			_color = new Color(1.0f , 1.0f , 1.0f , 1.0f);
		}

		_lr.SetColors(_color,_color);
		_lr.GetComponent<Renderer>().material.SetColor("_GlowColor",_color);

	}
	
	private void Update ()
	{
		
		// In battle, both ends are set again every frame, so the line follows the fish and the
		// rod.
		if(BattleSystem._isBattleMode)
		{
			_endLine = _lineOnFish;
			_lr.enabled = true;
			_lr.SetPosition(1,_endLine.position);
			_lr.SetPosition(0,_startLine.position);
		}
		else
		{
			_lr.enabled = false;
		}
	}
}
