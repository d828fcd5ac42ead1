/*
 * Runs the settings panel. A scene change to Menu_Settings opens it with its entrance animation,
 * and any other scene resets the animator to idle and hides it. In the settings scene, Escape
 * closes the panel after half a second through OnClickBtnBack. Closing returns to Town when the
 * loaded level is "Town", or to the previous scene when it is "Ocean". The debug button is shown
 * only in debug mode.
 */
using UnityEngine;
using Quest;
using UnityEngine.UI;

public class UISetting : MonoBehaviour 
{	
	
	private GameObject 				_container;
	private Animator 				_anim;

	public GameObject _debugButton;
	
	void Awake()
	{
		_anim = GetComponent<Animator>();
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

    void Update()
    {
		// This check comes before the input check, so the panel hides even while input is
		// disabled.
		if(GameController._currentGameScene != GameController.GameScene.Menu_Settings)
		{
			_container.SetActive(false);
			return;
		}
		
		if (!GameController._isInputEnable ) return;
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
            // Invoke runs on scaled time, so with timeScale at 0 the close waits until time
            // resumes. Extra presses queue extra calls, but once the scene has changed the guard
            // in OnClickBtnBack makes them return early.
            Invoke("OnClickBtnBack", 0.5f);
        }
    }

    void HandleonChangeSceneEvent(GameController.GameScene gameScene)
    {
        switch (gameScene)
        {
            case GameController.GameScene.Menu_Settings:
                {
                    _container.SetActive(true);

                    Debug.Log("ACTVATE SETTINGS !!!!!!!!!!!!!!!!!!!!!!!");


                    _anim.SetBool("FirstTime", true);
                    _anim.SetBool("Showing", true);
                    _anim.Play("UIComeIn");

                }
                break;

            default:
                {
                    _anim.Play("UIIdle");

                    _container.SetActive(false);
                }
                break;
        }
    }
	
	public void OnClickBtnBack()
	{
		if(GameController._currentGameScene != GameController.GameScene.Menu_Settings) return;

		Time.timeScale = 1;
		AudioManager.PlaySound ("sfxBack");
		OnCompleteExit();
	}
	
	public void OnClickBackToTown()
	{
		AudioManager.PlaySound ("sfxSwitch");
		
		Time.timeScale = 0;
		
		EventManager.ChangeGameSceneMethod(GameController._previousGameScene);
		
		_container.SetActive(false);
		
		EventManager.PopUpEventActionMethod(EventManager.EVENT_POPUP.BACK_TO_TOWN_HOME_BUTTON);
		
	}
	
	
	
	
	void OnCompleteExit()
	{
        // Only "Town" and "Ocean" raise a scene change; any other level just hides the panel.
        if(UnityEngine.Application.loadedLevelName  == "Town")
            {
                EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);
                
                Debug.Log("UI SETTING EXIT TO TOWN");
            }
        else if (UnityEngine.Application.loadedLevelName == "Ocean")
            {
                

                Debug.Log("Back to ============================================================");
                Debug.Log("Back to " + GameController._previousGameScene);


                EventManager.ChangeGameSceneMethod(GameController._previousGameScene);
            }

	    _container.SetActive(false);

	}
}
