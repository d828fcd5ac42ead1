/*
 * Hides a named child object while battle mode is active and shows it again afterward, driven by
 * two static EventManager events.
 */
using UnityEngine;

public class BackgroundFish : MonoBehaviour {

	GameObject _fish;
	public string _name = "Fish";

	// Use this for initialization
	void Awake () {
	
		_fish = transform.FindChild (_name).gameObject;
	}

	/// <summary>
	/// Subscribing on enable and removing on disable stops the handlers from firing while this
	/// object is inactive.
	/// </summary>
	void OnEnable()
	{
		EventManager.onUpdateEnterBattleModeEvent += HandleonUpdateEnterBattleModeEvent;
		EventManager.onUpdateExitBattleModeEvent += HandleonUpdateExitBattleModeEvent;
	}

	void OnDisable ()
	{
		EventManager.onUpdateEnterBattleModeEvent -= HandleonUpdateEnterBattleModeEvent;
		EventManager.onUpdateExitBattleModeEvent -= HandleonUpdateExitBattleModeEvent;
	}

	private void HandleonUpdateExitBattleModeEvent ()
	{
		_fish.SetActive (true);
	}

	private void HandleonUpdateEnterBattleModeEvent ()
	{
		_fish.SetActive (false);
	}
}
