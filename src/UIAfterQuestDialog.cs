/*
 * Plays the NPC dialog after a quest ends, choosing the success or failure lines that
 * DialogFinishModel holds for that quest. StartDialog switches to the town scene, sends tutorial
 * analytics for some quest ids and resets the line counter. It then either opens the window, or,
 * for a successful dialog with a button id, has CommonEventManager show rewards first so that
 * ContinuingDialog opens it later. Each OnClick types the next line through the ShowText
 * coroutine. After the last line, OnClick either highlights a town button with a mask kept in
 * place by LateUpdate, or hands back to CommonEventManager and closes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIAfterQuestDialog : MonoBehaviour 
{
	public Image npcSprite;
	public Text dialogText;

	public GameObject window;

	public Transform[] buttonsRef;
	public Transform imageMask;
	public Camera refCamera;
	public Camera thisCamera;

	public GameObject button;
	
	private Animator animate;
	/// <summary>
	/// totalCount is the number of lines in the chosen branch, and state is the index of the next
	/// line to show; OnClick ends the dialog when the two are equal.
	/// </summary>
	private int totalCount;
	
	private bool _isSuccess = false;
	
	private int state;
    /// <summary>
    /// Set by ShowButtons and cleared by OnClickButton; while it is true, LateUpdate keeps the mask
    /// and the disabled dialog button in place every frame.
    /// </summary>
    public bool _isHighligthButton = false;

	void OnEnable()
	{
		animate = window.GetComponent<Animator>();
		
		window.SetActive(false);
		imageMask.gameObject.SetActive(false);
	}

	DialogFinishModel.DialogFinishStruct dialog;

	static UIAfterQuestDialog _instance;

	public static UIAfterQuestDialog Instance {
		get {
			return _instance;
		}
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	public void StartDialog(int questId, bool success)
	{
        EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);

        
       
        CheckAnalytics(questId);    
        // The dialog button is re-enabled because a previous highlight, through ShowButtons or
        // LateUpdate, may have left it disabled.
        button.GetComponent<UnityEngine.UI.Button>().enabled = true;
        dialog = DialogFinishModel.Instance.GetDialog(questId);

        


		Debug.Log ("Starting after quest dialog " +
			"QUEST ID " + questId + " WITH CONDITION SUCCESS " + success + " button id " + dialog.buttonId);

		if (success) 
		{
			totalCount = dialog.successDialog.Count;
			
			Debug.Log ("DIALOG SUCCESS TOTAL COUNT " + totalCount);
		} 
		else 
		{
			totalCount = dialog.failedDialog.Count;
			
			Debug.Log ("DIALOG FAILED TOTAL COUNT " + totalCount);
		}
		_isSuccess = success;
		
		state = 0;

        // Only a successful dialog with a nonzero button id defers the window; the reward flow
        // must later call ContinuingDialog to show any lines.
        if(dialog.buttonId != 0 && _isSuccess)
        {
	        CommonEventManager.Instance.PerformShowQuestRewards(questId,true);


            Debug.Log("ON SPECIAL CASE, SHOW REWARD FIRST");
        }
        else
        {
            window.SetActive(true);

            animate.Play("NPCCommonEvent_Entrance");
            // Calling OnClick right away shows the first line, so state is 1 once the window
            // appears.
            OnClick();
        }
		
	}


    private void CheckAnalytics(int questId)
    {
        // Only quest ids 1, 6, 9, 15 and 17 send a "Complete_tutorial" event, each with its own
        // step label; every other id sends nothing.
        switch(questId)
        {
            case 1: //tutorial
                AnalyticsEventManager.Instance.SendAnalytics("Complete_tutorial",new Dictionary<string, object>{{"Tutorial_Step","Click finish and go to town"}} );
                break;
                case 6:
                    AnalyticsEventManager.Instance.SendAnalytics("Complete_tutorial",new Dictionary<string, object>{{"Tutorial_Step","Fishing for matey"}} );

                    break;
                case 9:
                    AnalyticsEventManager.Instance.SendAnalytics("Complete_tutorial",new Dictionary<string, object>{{"Tutorial_Step","Item tutorial quest"}} );
                    break;
                    case 15:
                    AnalyticsEventManager.Instance.SendAnalytics("Complete_tutorial",new Dictionary<string, object>{{"Tutorial_Step","Widya WWF quest"}} );

                    break;
                    case 17:
                    AnalyticsEventManager.Instance.SendAnalytics("Complete_tutorial",new Dictionary<string, object>{{"Tutorial_Step","Collect golden chest 2"}} );
                    break;
        }
    }


    /// <summary>
    /// Relies on dialog, state and totalCount from the preceding StartDialog call, so it is only
    /// meaningful after one.
    /// </summary>
    public void ContinuingDialog()
    {
        Debug.Log("CONTINUING DIALOG AFTER REWARD");
        window.SetActive(true);
       
        animate.Play("NPCCommonEvent_Entrance");
		
        OnClick();
    }
    
	
	
	public void OnClick()
	{

		AudioManager.PlaySound("sfxBack");
		
		if (state == totalCount) 
		{
            Debug.Log("STATE = TOTAL COUNT " + state + " = " + totalCount);
            // Returns before state advances and before the window closes, so the dialog stays open
            // until OnClickButton hides it.
            if (dialog.buttonId !=0)
            {
                ShowButtons(dialog.buttonId);
                return;
            }
			
	    
	        CommonEventManager.Instance.FinishShowingDialog(_isSuccess, dialog.dialogId);
			
			window.gameObject.SetActive(false);
            PlayerProgressionData.Instance.SetQuestSuccess(0);
            return;
		}
		
		// A tap before the line is typed out stops its typing, so one line types at a time.
		StopCoroutine("ShowText");
		// A new line cancels any line still being typed, so only one ShowText runs at a time.
		if (_isSuccess) 
		{
			// The NPC id list and the dialog list are read at the same state index, so within each
			// branch they need at least totalCount entries each.
			npcSprite.sprite = Resources.Load <Sprite>("Assets/Textures/NPC/NPC_" + dialog.successNpcId[state]);

            Debug.Log("NPC SPRITE = " + dialog.successNpcId[state] + " , " + dialog.successDialog[state]);

			StartCoroutine("ShowText", dialog.successDialog[state]);
		} 
		else 
		{
			npcSprite.sprite = Resources.Load <Sprite>("Assets/Textures/NPC/NPC_" + dialog.failedNpcId[state]);

            Debug.Log("NPC SPRITE = " + dialog.failedNpcId[state] + " , " + dialog.failedDialog[state]);
			
			StartCoroutine("ShowText", dialog.failedDialog[state]);
		}
		
		state ++;
	}
    public void OnClickButton()
    {
        window.gameObject.SetActive(false);
        EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Gacha);
        
        _isHighligthButton = false;
        
    }

    private void ShowButtons(int id)
    {
        CommonEventManager.Instance.SetTownFocus(3);
        _isHighligthButton = true;
        Debug.Log("This is show button with id " + id);
        button.GetComponent<UnityEngine.UI.Button>().enabled = false;
        imageMask.gameObject.SetActive(true);

        // The button's world position goes to screen space through refCamera and back to world
        // space through thisCamera, so the mask lands over it on screen even though the two
        // cameras differ. Local z is then forced to -2.
        Vector3 screenMark = refCamera.WorldToScreenPoint(buttonsRef[id].position);
        Vector3 worldPoint = thisCamera.ScreenToWorldPoint(screenMark);
        imageMask.position = worldPoint;
        imageMask.localPosition = new Vector3(imageMask.localPosition.x, imageMask.localPosition.y, -2f);
    }



	
	/// <summary>
	/// Adds one character per step and waits about one frame's deltaTime between steps, so a
	/// 30-character line takes roughly 30 frames. An empty string exits at once and leaves the
	/// previous text showing.
	/// </summary>
	IEnumerator ShowText(string text)
	{
		string thisText = string.Empty;
		
		int i =0;
		
		while (thisText.Length < text.Length) 
		{
			thisText += text[i];
			
			i ++;
			
			dialogText.text = thisText;
			
			yield return new WaitForSeconds(Time.deltaTime);
		}
		
	}

    /// <summary>
    /// While the highlight flag is set, this re-disables the dialog button and moves the mask over
    /// buttonsRef[1] after every frame's updates, tracking that object's current screen position.
    /// </summary>
    private void LateUpdate()
    {

        if(_isHighligthButton)
        {
            button.GetComponent<UnityEngine.UI.Button>().enabled = false;
            imageMask.gameObject.SetActive(true);
            Vector3 screenMark = refCamera.WorldToScreenPoint(buttonsRef[1].position);
            Vector3 worldPoint = thisCamera.ScreenToWorldPoint(screenMark);
            imageMask.position = worldPoint;
            imageMask.localPosition = new Vector3(imageMask.localPosition.x, imageMask.localPosition.y, -2f);

        }
        
    }
}
