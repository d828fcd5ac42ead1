/*
 * Runs the gacha menu screen. While enabled it listens for scene changes; on entering the gacha
 * scene it shows its frame and plays the come-in animation, and on any other scene it hides the
 * frame. On entry it also locks the free gacha early in progression and starts a tutorial after
 * specific quests complete, saving the tutorial count through Easy Save. Back and Escape play the
 * exit animation, and OnCompleteExit then moves to Town and runs any pending event check.
 */
using UnityEngine;

public class UIGacha : MonoBehaviour {
	private GameObject _container;
	private Animator animasi;
    public GameObject goldGachaTutorial;
    public GameObject dailyGachaTutorial;
    public GameObject lockedFreeGacha;
    public int _nGachaTutorial;
    private bool gachaFinish;

	void Awake ()
	{
		animasi = GetComponent<Animator> ();

		_container = transform.FindChild ("FrameTemplate").gameObject;
		// The frame starts hidden and is shown only when the gacha scene is entered.
		_container.SetActive (false);
	}
	
	void OnEnable () {
		EventManager.onChangeGameSceneEvent += HandleonChangeSceneEvent;
        goldGachaTutorial.SetActive(false);
        dailyGachaTutorial.SetActive(false);
        gachaFinish = false;
    }

	void OnDisable ()
	{
		EventManager.onChangeGameSceneEvent -= HandleonChangeSceneEvent;


	}
	
	void Update () {

		// Outside the gacha scene the frame is forced hidden every frame. Escape is ignored while
		// input is off or any tutorial runs.
		if (GameController._currentGameScene != GameController.GameScene.Menu_Gacha)
		{
			_container.SetActive(false);
			return;
		}

		if (!GameController._isInputEnable)
		    return;

        if (GameController._onTutorial)
        {
            return;
        }

        if (Input.GetKeyDown (KeyCode.Escape))
		{
			OnClickBtnBack();
		}
		
	}

    void SaveTutorial()
    {
        // The count of tutorials shown and the cleared last quest, kept across sessions.
        ES2.Save<int>(_nGachaTutorial, "Save_nGachaTutorial");
        ES2.Save<int>(QuestGenerator.Instance._lastQuestSelect, "Save_lastQuestSelect");
    }

    void LoadTutorial()
    {
        if (ES2.Exists("Save_nGachaTutorial"))
        {
            _nGachaTutorial = ES2.Load<int>("Save_nGachaTutorial");
        }
        else
        {
            _nGachaTutorial = 0;
        }
    }


	void HandleonChangeSceneEvent (GameController.GameScene gameScene)
	{
		switch (gameScene) {
		case GameController.GameScene.Menu_Gacha :

			_container.SetActive(true);
            // The count is loaded before the checks below, so an increment continues from the
            // saved value.
            LoadTutorial();


            animasi.Play ("UIComeIn");

            Debug.Log("QuestGenerator.Instance._lastQuestSelect  " + QuestGenerator.Instance._lastQuestSelect  );
            Debug.Log("QuestGenerator.Instance.GetQuestComplete(11)" + QuestGenerator.Instance.GetQuestComplete(11));

            // The free gacha stays locked up to and including progression state 13.
            if (PlayerProgressionData.Instance.EventProgressionState <= 13)
            {
                lockedFreeGacha.SetActive(true);
            }
            else
            {
                lockedFreeGacha.SetActive(false);
            }

                      

            Debug.Log("_lastQuestSelect " + QuestGenerator.Instance._lastQuestSelect);
            Debug.Log("QuestGenerator.Instance.GetQuestComplete(" + QuestGenerator.Instance.GetQuestComplete(11));

            // Each tutorial fires only right after its quest: _lastQuestSelect is reset to 0 and
            // saved, so the same quest does not trigger it again. At most one of the three checks
            // succeeds per entry. Quest 17 also unlocks the free gacha and shows the daily
            // tutorial instead of the gold one.
            if (QuestGenerator.Instance._lastQuestSelect == 11 && QuestGenerator.Instance.GetQuestComplete(11))
            {
                QuestGenerator.Instance._lastQuestSelect = 0;
                goldGachaTutorial.SetActive(true);
                _nGachaTutorial++;
                GameController._onTutorial = true;
                SaveTutorial();
            }

            if (QuestGenerator.Instance._lastQuestSelect == 14 && QuestGenerator.Instance.GetQuestComplete(14))
            {
                QuestGenerator.Instance._lastQuestSelect = 0;
                goldGachaTutorial.SetActive(true);
                _nGachaTutorial++;
                GameController._onTutorial = true;
                SaveTutorial();
            }

            if (QuestGenerator.Instance._lastQuestSelect == 17 && QuestGenerator.Instance.GetQuestComplete(17))
            {
                lockedFreeGacha.SetActive(false);
                QuestGenerator.Instance._lastQuestSelect = 0;
                dailyGachaTutorial.SetActive(true);
                _nGachaTutorial++;
                GameController._onTutorial = true;
                SaveTutorial();
            }



            break;
            
		default:
			_container.SetActive(false);
			break;
		}
	}
	
	public void OnClickBtnBack()
	{
		if (GameController._currentGameScene != GameController.GameScene.Menu_Gacha)
			return;
        // Back is blocked while the gold tutorial panel is open, so neither the button nor Escape
        // can leave the screen.
        if (goldGachaTutorial.gameObject.activeSelf)
        {
            return;
        }

		AudioManager.PlaySound ("sfxBack");
		animasi.Play ("UIComeOut");
	}
	
	void OnCompleteExit ()
	{
		Debug.Log ("UI GACHA EXIT TO TOWN");
		EventManager.ChangeGameSceneMethod (GameController.GameScene.Town);
		
		_container.SetActive (false);
		animasi.Play ("UIIdle");

        // A nonzero quest success value triggers one event check and is then reset to 0, so the
        // check does not repeat on the next exit.
        if (PlayerProgressionData.Instance.QuestSuccess != 0)
        {
            CommonEventManager.Instance.CheckEvent();
            PlayerProgressionData.Instance.SetQuestSuccess(0);
        }
	}



}
