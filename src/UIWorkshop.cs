/*
 * Shows and hides the workshop screen in response to scene changes and plays its enter and exit
 * animations. On entering Town_WorkShop it loads the tutorial counters with ES2. It shows the
 * enhance tutorial once, at progression state 2, while at state 5 it only advances and saves the
 * fuse counter. Escape or the exit button plays the exit animation, and OnCompleteExit switches
 * the scene back to Town and resets the animator.
 */
using UnityEngine;

public class UIWorkshop : MonoBehaviour {
 
//#region VARs
    private GameObject _container;
    private Animator animasi;

	// tutorial
	public GameObject	_enhanceTutorial;
	public GameObject	_fuseTutorial;
	private int _nEnhanceTutorial;
	private int _nFuseTutorial;
 
//#endregion
 
//#region Awake
    void Awake() 
    {
        animasi = GetComponent<Animator>();
        // Looks up the direct child named FrameTemplate; the screen is hidden until the workshop
        // scene event arrives.
        _container = transform.FindChild("FrameTemplate").gameObject;
        _container.SetActive(false);
    }

	void LoadTutorial()
	{
		// A missing key counts as 0, meaning that tutorial has not been shown yet.
		if (ES2.Exists("Save_enhanceTutorial")) 
		{
			_nEnhanceTutorial = ES2.Load<int>("Save_enhanceTutorial");
		}
		else
		{
			_nEnhanceTutorial = 0;
		}

		if (ES2.Exists("Save_fuseTutorial")) 
		{
			_nFuseTutorial = ES2.Load<int>("Save_fuseTutorial");
		}
		else
		{
			_nFuseTutorial = 0;
		}
	}
	void SaveTutorial()
	{
		ES2.Save<int> (_nEnhanceTutorial, "Save_enhanceTutorial");
		ES2.Save<int> (_nFuseTutorial, "Save_fuseTutorial");
	}

//#endregion
 
//#region Events
    void OnEnable() {
        EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
		_enhanceTutorial.SetActive (false);
		_fuseTutorial.SetActive (false);
    }
 
    void OnDisable() {
        EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
    }
    
//#endregion
 
//#region Start
    void Start() {
        _container.gameObject.SetActive(false);
    }
 
//#endregion
 
//#region Update
    void Update() {
	
    	// Outside the workshop scene the container is forced hidden every frame.
    	if (GameController._currentGameScene != GameController.GameScene.Town_WorkShop) {
            _container.SetActive(false);
            return;
        }
 
        // ignore below if not on menus
        if (!GameController._isInputEnable) return;
        if (GameController._onTutorial)   return;
        
        if (Input.GetKeyDown(KeyCode.Escape)) {
		
          	OnClickBtnExit();
        }
    }
//#endregion
 
//#region Handler
    void HandleonChangeGameSceneEvent(GameController.GameScene gameScene) {
        switch (gameScene) {
            case GameController.GameScene.Town_WorkShop:
			{
	            _container.gameObject.SetActive(true);
	            animasi.Play("UIComeIn");
				LoadTutorial();

				if (PlayerProgressionData.Instance.EventProgressionState == 2 &&
					_nEnhanceTutorial == 0)
				{
					_enhanceTutorial.SetActive(true);
					_nEnhanceTutorial++;
					// Setting the global tutorial flag also blocks Escape in Update until it is
					// cleared.
					GameController._onTutorial = true;
					// The counter is saved at once, so the tutorial will not be shown again even
					// if the session ends early.
					SaveTutorial();
				}
			
				if (PlayerProgressionData.Instance.EventProgressionState == 5 &&
					_nFuseTutorial == 0)
				{
					_nFuseTutorial++;
					SaveTutorial();
				}
	        }   break;
            default: 
            	_container.gameObject.SetActive(false);
            	break;
        }
    }
//#endregion
 
//#region OnClick
    public void OnClickBtnExit() 
    {
        if (GameController._currentGameScene != GameController.GameScene.Town_WorkShop) return;

		// Exit is blocked while either tutorial object is visible.
		if (_enhanceTutorial.gameObject.activeSelf || 
			_fuseTutorial.gameObject.activeSelf) return;

        AudioManager.PlaySound("sfxBack");

            // Only the exit animation starts here; the scene change happens in OnCompleteExit.
            animasi.Play("UIComeOut");
    }
 
//#endregion
 
//#region On Complete
    void OnCompleteExit() {
        // The scene change event reaches this object too, and its default branch also hides the
        // container.
        EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);
        Debug.Log("UI WORKSHOP EXIT TO TOWN");
        _container.SetActive(false);
        animasi.Play("UIIdle");
    }
//#endregion
}
