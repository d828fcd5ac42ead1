/*
 * Shows a tutorial panel the first time any QTA mini-game starts and freezes time until the player
 * presses OK. Later starts only set the time scale back to 1.
 */
using UnityEngine;

public class MiniGameTutorialManager : MonoBehaviour {

	public GameObject[] _minigameTutorialList;
	
	//panel
	public GameObject _container;
	//int to list
	
	
	int _tutorialSelect = 0;
	/// <summary>
	/// Counts OK presses; once above zero, no tutorial is shown again by this instance.
	/// </summary>
	int _tutorial_Appear_once = 0;
	
	void Awake()
	{
		_container.SetActive (false);
	}

	void OnEnable()
	{
		EventManager.onStartQTAMiniGameEvent +=HandleonStartQTAMiniGameEvent;
	}
	
	void OnDisable()
	{
		EventManager.onStartQTAMiniGameEvent -=HandleonStartQTAMiniGameEvent;
	}
	
	void EnableMiniGameTutorial(int tutorialSelect)
	{
		_tutorialSelect = tutorialSelect;
		_minigameTutorialList [tutorialSelect].SetActive (true);
		
	}
	
	void DisableMiniGameTutorial()
	{
		// Hides the panel chosen by the last EnableMiniGameTutorial call, or panel 0 if none was
		// chosen.
		_minigameTutorialList [_tutorialSelect].SetActive (false);
		
	}
	
	void HandleonStartQTAMiniGameEvent (BattleSystem.BattleMode battleType, int level)
	{
		//Only appear QTA type for the first time
		if (_tutorial_Appear_once > 0) {
			Time.timeScale = 1;
			return;
		}

		_container.SetActive (true);
		
		// Tap sequence, swipe, gauge, moving tap and rhythm map to panels 0 to 4; any other mode
		// still opens the container and pauses time with no panel shown.
		switch (battleType) {
			case BattleSystem.BattleMode.QTA_TAP_SEQUENCE:
				EnableMiniGameTutorial (0);
				break;
			case BattleSystem.BattleMode.QTA_SWIPE_SEQUENCE:
				EnableMiniGameTutorial (1);
				break;
			case BattleSystem.BattleMode.QTA_FILL_THE_GAUGE:
				EnableMiniGameTutorial (2);
				break;
			case BattleSystem.BattleMode.QTA_MOVING_TAP:
				EnableMiniGameTutorial (3);
				break;
			case BattleSystem.BattleMode.QTA_RYTHM_TAP:
				EnableMiniGameTutorial (4);
				break;
		}

		// Time scale 0 halts scaled-time updates until OnClickOK restores 1.
		Time.timeScale = 0;
	}

	public void OnClickOK()
	{
		Debug.Log ("Onclick=====================================================================================");
		DisableMiniGameTutorial();
		//Hide : SetActive False
		_container.SetActive(false);
		_tutorial_Appear_once +=1;
		
		Time.timeScale = 1;
		
		AudioManager.PlaySound ("sfxDialogClick");
		
		
	
		
	}
	
}
