/*
 * Shows the pause panel when the game scene becomes Pause and hides it on any other scene.
 * Entering pause freezes time and arms a short cooldown, during which a second pause is ignored
 * and Escape does not close the panel. Leaving through back or Escape, or through back-to-town,
 * sets timeScale to 1 and returns to GameController's previous scene. Back-to-town is disabled
 * while a battle is running.
 */
using UnityEngine;
using System.Collections;
using Quest;
using UnityEngine.UI;

public class UIPause : MonoBehaviour 
{
	
	private GameObject _container;
	public GameObject _debugButton;

    public Button _backToTownButton;

    /// <summary>
    /// Cooldown in seconds; it starts at 0.3, so Escape is ignored for the first 0.3 s after load.
    /// </summary>
    private float _pauseRestore = 0.3f;

    void Awake()
    {
		_container = transform.FindChild("FrameTemplate").gameObject;	
		_container.SetActive(false);
    }
    
    void OnEnable()
    {
	    EventManager.onChangeGameSceneEvent += HandleonChangeSceneEvent;
    }

    void OnDisable()
    {
		EventManager.onChangeGameSceneEvent -= HandleonChangeSceneEvent;
	}

    void Update()
    {
        
        // While paused, timeScale is 0, so deltaTime is 0 and this countdown stalls. The real-time
        // PerformRestoreBackButton coroutine clears it instead.
        if(_pauseRestore > 0)
        {
            _pauseRestore -= 1 * Time.deltaTime;

            if (_pauseRestore <= 0)
            {
                _pauseRestore = 0;
            }
        }
        


        if (!GameController._isInputEnable ) return;
		
		if(Input.GetKeyDown(KeyCode.Escape) && GameController.GameScene.Pause == GameController._currentGameScene && _pauseRestore <= 0)
		{
			OnClickBtnBack();			
		}
		
		// Hides the panel every frame outside Pause, in addition to the scene-change handler.
		if(GameController._currentGameScene != GameController.GameScene.Pause)
		{
			_container.SetActive(false);
		}
    }

    public IEnumerator PerformRestoreBackButton(float time)
    {
        float start = Time.realtimeSinceStartup;

        // realtimeSinceStartup ignores timeScale, so this wait still finishes while the game is
        // frozen.
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
        _pauseRestore = 0;
    }


    void Start()
    {
		if(GameController._debugMode)
		{
			_debugButton.SetActive(true);
		}
		else
		{
			_debugButton.SetActive(false);
		}
	}

    void HandleonChangeSceneEvent(GameController.GameScene gameScene)
    {
		switch(gameScene)
        {
			case GameController.GameScene.Pause:
            {
	            // A pause request arriving during the cooldown is dropped entirely: time is not
	            // frozen and the panel does not open.
	            if(_pauseRestore > 0)
	            {
	                return;
	            }

                _pauseRestore = 0.3f;

                StartCoroutine(PerformRestoreBackButton(0.5f));

				Time.timeScale = 0;
					
				_container.SetActive(true);


                

                if (BattleSystem._isBattleMode)
                {
                    _backToTownButton.interactable = false;
                }
                else
                {
                    _backToTownButton.interactable = true;
                }


                

			}
            break;

			default:
            {
				_container.SetActive( false );
			}
            break;
        }
    }

    public void OnClickBtnBack()
    {
        // Time is unfrozen before the scene check, so the call restores timeScale even outside
        // Pause.
        Time.timeScale = 1;


		if(GameController._currentGameScene != GameController.GameScene.Pause) return;
		
		AudioManager.PlaySound ("sfxBack");
		OnCompleteExit();
    }
	
    public void OnClickBackToTown()
    {
        

        // During battle the button does nothing, not even play a sound.
        if (BattleSystem._isBattleMode)
        {
            return;
        }


        AudioManager.PlaySound("sfxSwitch");
        

        
        Time.timeScale = 1;
        
        EventManager.ChangeGameSceneMethod(GameController._previousGameScene);
		
		_container.SetActive(false);

	   	
		EventManager.PopUpEventActionMethod(EventManager.EVENT_POPUP.BACK_TO_TOWN_HOME_BUTTON);
	}

    void OnCompleteExit()
    {

		
        EventManager.ChangeGameSceneMethod(GameController._previousGameScene);

        Debug.Log("EXIT PAUSE BUTTON " );
		Time.timeScale = 1;

        _container.SetActive(false);
      
	}
}
