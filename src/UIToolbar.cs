/*
 * A tab that re-raises its tk2d item's release as its own event carrying itself. Render swaps its
 * sprite and depth according to isSelected, which OnEnable resets to false.
 */
using System;
using UnityEngine;

public class UIToolbar : MonoBehaviour 
{
	private tk2dSlicedSprite 		sprite;
	
	public bool isSelected;
	public int myId;
	
	
	private tk2dUIItem button;
	
	public float initPos;

	public delegate void UITabHandler(UIToolbar toolBar);
	public event UITabHandler onItemPressedUpEvent;
	
	void Awake()
	{
		button = GetComponent<tk2dUIItem>();
		sprite = GetComponent<tk2dSlicedSprite>();
		
		// The object name must be "Tab" followed by an integer, such as "Tab3" for id 3; any other
		// name makes int.Parse throw in Awake.
		myId = int.Parse(name.Replace("Tab", string.Empty));
		initPos = transform.position.z;
	}

	void OnEnable()
	{
		button.OnReleaseUIItem += OnButtonPressed;
		isSelected = false;
		
	}
	
	void OnDisable()
	{
		button.OnReleaseUIItem -= OnButtonPressed;
	}

	void OnButtonPressed(tk2dUIItem item)
	{
		if(onItemPressedUpEvent != null)
		{
			onItemPressedUpEvent(this);
		}
	}
	
	public int MyId
	{
		get { return myId; }
	}
	
	public void Render()
	{
		RenderHighlight();
	}
	
	void RenderHighlight()
	{
		if(sprite == null)
		{
			return;
		}
		
		if(isSelected)
		{
			sprite.SetSprite("UI_tab");
			// Selecting moves local z by -1 on every call, while deselecting restores the z
			// captured in Awake. Two selected renders in a row leave the tab 2 units off its
			// start.
			transform.localPosition += new Vector3(0, 0, -1f);
		}
		else
		{
			sprite.SetSprite("UI_tab_02");
			transform.position = new Vector3(transform.position.x, transform.position.y, initPos);
		}
		
	}
	
}
