using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Forces the scroll rect to _scrollPos every frame, overriding user dragging.
/// </summary>
public class TownUIScroll : MonoBehaviour {
	private bool _isMoveTo;
	public float _scrollPos;
	public float[] _scrollsPos;
	private ScrollRect _rectScroll;

	void Awake()
	{
		_rectScroll = GetComponent<ScrollRect>();
	}
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// 0 is the bottom and 1 the top of the content.
		_rectScroll.verticalNormalizedPosition = _scrollPos;
	}
}
