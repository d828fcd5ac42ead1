/*
 * Shows or hides four assigned coral objects together in answer to the show and hide coral events.
 */
using UnityEngine;

public class SideCoralClass : MonoBehaviour {
	public GameObject _coralLeft;
	public GameObject _coralRight;
	public GameObject _coralLeft2;
	public GameObject _coralRight2;

	void OnEnable()
	{
		// Shows the coral on each enable before subscribing, so it starts visible even if no show
		// event arrives.
		HandleonShowCoralEvent();
		EventManager.onShowCoralEvent += HandleonShowCoralEvent;
		EventManager.onHideCoralEvent += HandleonHideCoralEvent;
	}
	
	void OnDisable()
	{
		EventManager.onShowCoralEvent -= HandleonShowCoralEvent;
		EventManager.onHideCoralEvent -= HandleonHideCoralEvent;
	}
	
	void HandleonHideCoralEvent ()
	{
		_coralLeft.SetActive(false);
		_coralRight.SetActive(false);
		_coralLeft2.SetActive(false);
		_coralRight2.SetActive(false);
	}
	
	void HandleonShowCoralEvent ()
	{
		_coralLeft.SetActive(true);
		_coralRight.SetActive(true);
		_coralLeft2.SetActive(true);
		_coralRight2.SetActive(true);
	}
}
