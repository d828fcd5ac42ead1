/*
 * Shows and hides the live-ops frame as the game scene changes, and handles leaving it with the
 * back button or the Escape key. It also starts a fishing-boost competition mode, with one method
 * for each duration. These methods share one flag, so only the first call on this component starts
 * a mode.
 */
using UnityEngine;

using DG.Tweening;

public class UILiveOps : MonoBehaviour
{
	private GameObject _container;
	
	private bool _isPlayEvent;
	
    private void Awake()
    {
		// The frame is a direct child named "FrameTemplate" and is hidden until the scene becomes
		// Menu_LiveOps.
		_container = transform.FindChild("FrameTemplate").gameObject;
		
		_container.SetActive(false);
    }
	
	private void OnEnable()
    {
		// Subscribing only while enabled means scene changes are ignored while this object is
		// inactive.
		EventManager.onChangeGameSceneEvent += HandleonChangeSceneEvent	;
    }

    private void OnDisable()
    {
    	EventManager.onChangeGameSceneEvent -= HandleonChangeSceneEvent	;
    }

	private void Update()
    {
    	// Escape is ignored while input is disabled.
    	if(!GameController._isInputEnable)
    	{
    		return;
    	}
    	
        if(Input.GetKeyDown(KeyCode.Escape))
        {
        	if(GameController._currentGameScene == GameController.GameScene.Menu_LiveOps)
        	{
            	OnClickBtnBack();
            }
        }
    }
    
    private void HandleonChangeSceneEvent(GameController.GameScene gameScene)
    {
    	switch(gameScene)
    	{
    		// Any scene other than Menu_LiveOps hides the frame.
    		case GameController.GameScene.Menu_LiveOps :
    			_container.SetActive(true);
    		break;
    		
    		default :
    			_container.SetActive(false);
    		break;
    	}
    }
    
    public void OnClickBtnBack()
    {
    	// Pressing back outside the live-ops scene does nothing, so the sound and exit happen only
    	// there.
    	if(GameController._currentGameScene != GameController.GameScene.Menu_LiveOps)
    	{
    		return;
    	}
    	
    	AudioManager.PlaySound("sfxBack");
		OnCompleteExit();
    }

    void OnCompleteExit()
    {
    	// Only in the Town level does leaving switch the game scene to Town; the frame is hidden
    	// either way.
    	if(Application.loadedLevelName == "Town")
    	{
    		EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);
    		Debug.Log("UI LIVE OPS EXIT TO TOWN");
    	}
		
		_container.SetActive(false);
    }
    
    public void PlayWWFEventCompetition()
    {
    	// Once any of these methods has started a mode, the flag blocks the rest; this class never
    	// clears it.
    	if(!_isPlayEvent)
    	{
    		UIFishingBoost.Instance.PlayWWFCompetitionMode();
    		_isPlayEvent = true;
    	}
    }

    public void PlayWWFEventCompetition3Min()
    {
    	if(!_isPlayEvent)
    	{
    		UIFishingBoost.Instance.PlayWWFCompetitionMode3Min();
    		_isPlayEvent = true;
    	}
    }

    public void PlayWWFEventCompetition5Min()
    {
    	if(!_isPlayEvent)
    	{
    		UIFishingBoost.Instance.PlayWWFCompetitionMode5Min();
    		_isPlayEvent = true;
    	}
    }
    
    public void PlayWWFEventCompetition10Min()
    {
    	if(!_isPlayEvent)
    	{
    		UIFishingBoost.Instance.PlayWWFCompetitionMode10Min();
    		_isPlayEvent = true;
    	}
    }
}
