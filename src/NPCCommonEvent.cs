/*
 * Shows one step of a scripted common event: SetParameter, called by CommonEventManager, picks the
 * system or NPC dialog by avatar id and then acts on the event type, while DialogOnClick moves to
 * the next event or opens a menu. The event is kept in _cEvent between those calls, so
 * SetParameter must run before any click. The class is also an FSM with a single Town state: Awake
 * registers it, OnEnable enters it, OnDisable exits it and Update ticks it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class NPCCommonEvent : FSMSystem {
    #region memberVariables

    /// <summary>
    /// Set only by SetParameter; DialogOnClick and HighLightButton read it.
    /// </summary>
    private EventCommonModel.CommonEvent _cEvent; //pass by common event manager

    /// <summary>
    /// Hidden from the Inspector but still serialized; its back-reference to this component is
    /// filled in InitFSM.
    /// </summary>
    [HideInInspector] public NPCCommonEventState_Town stTown;
    #endregion memberVariables
    //
    public GameObject _NpcDialog;

	//Temp
	public UnityEngine.UI.Text _textSysHeader;
	public UnityEngine.UI.Text _textSysHeader2;
	public UnityEngine.UI.Text _textSysContent;
   	public GameObject _SysDialog;

    public Image _avatarNPC;
    public Text _text;
    //
    public Animator _anim;
	
	
    #region accessors
    /// <summary>
    /// Makes the entrance animation play once per showing of the NPC dialog; HIDE_DIALOG resets it.
    /// </summary>
    bool _playEntranceAnimation = false;
    #endregion accessors
	#region mutators
	protected virtual void Awake()
    {
        _anim = GetComponent<Animator>();
		// Awake runs before OnEnable, so the Town state is registered before StartFSM calls
		// CurrentState.OnEnter.
		InitFSM();
	}

    //Called By CommonEventManager
    public virtual void SetParameter(EventCommonModel.CommonEvent cEvent)
    {
        _cEvent = cEvent;

        // Avatar id 99 shows the system dialog with its current texts; 88 shows it with fixed
        // coming-soon texts; any other id shows the NPC dialog and takes the sprite at that index.
        if (cEvent._avatarId == 99) 
        {
            // System Message
            _NpcDialog.SetActive(false);
            _SysDialog.SetActive(true);
			_anim.Play("NPCCommonEvent_SystemMessage");
        }
        else if (cEvent._avatarId == 88)  //Comoing Soon
        {
            // System Message
            _NpcDialog.SetActive(false);
            _SysDialog.SetActive(true);

				
			_textSysHeader.text = "[Coming Soon]";
			_textSysHeader2.text = "[Coming soon]";
			_textSysContent.text = "To be continue";

			_anim.Play ("NPCCommonEvent_SystemMessage");
        }
        else
        {
            _NpcDialog.SetActive(true);
            _SysDialog.SetActive(false);

			// Later events keep the NPC on screen without replaying the entrance.
			if (!_playEntranceAnimation) {
				_playEntranceAnimation = true;
				_anim.Play ("NPCCommonEvent_Entrance");

			}
			//Change Avatar
			_avatarNPC.sprite = CommonEventManager.Instance._NPCSprites[_cEvent._avatarId];
			//change text
			_text.text = _cEvent._dialog;
        }

        //High light buttons

        switch (_cEvent._eventType)
        {
            case CommonEventManager.EVENT_TYPE.DIALOG:
                Debug.Log("THIS IS COMMON EVENT MANAGER DIALOG");
                break;
            case CommonEventManager.EVENT_TYPE.DIALOG_CLICK_BUTTON:
                Debug.Log("THIS IS COMMON EVENT MANAGER DIALOG CLICK BUTTON");


                // FOR ANALYTICS
                if (PlayerProgressionData.Instance.EventProgressionState == 1)
                {
                    Debug.Log("Send analytics click town hall");

                    // Analytics fire only at progression state 1, each time such an event arrives
                    // in that state.
                    AnalyticsEventManager aem = AnalyticsEventManager.Instance;
                    string analyticsName = "Complete_tutorial";
                    Dictionary<string, object> analyticsData = new Dictionary<string, object>();
                    analyticsData.Add("Tutorial_Step", "Click townhall");
                    aem.SendAnalytics(analyticsName, analyticsData);
                }

                // Moves the highlight to the event's button; DialogOnClick does nothing for this
                // type.
                CommonEventManager.Instance.MoveToButton(_cEvent._buttonType);
                break;
            case CommonEventManager.EVENT_TYPE.FORCE_OPEN_MENU:
                Debug.Log("THIS IS COMMON EVENT MANAGER FORCE OPEN MENU");
                CommonEventManager.Instance.HideDummyButton();
                break;
            case CommonEventManager.EVENT_TYPE.HIDE_DIALOG:
                // Closes both dialogs and clears the entrance flag so the next NPC dialog plays
                // its entrance again.
                _anim.Play("NPCCommonEvent_Exit");
                CommonEventManager.Instance.MoveToButton(_cEvent._buttonType); //Hide Dummy bubble
                _NpcDialog.SetActive(false);
                _playEntranceAnimation = false;
                _SysDialog.SetActive(false);
                break;

            case CommonEventManager.EVENT_TYPE.SHOW_SYSTEM_MESSAGE:
                // Plays the system-message exit animation while keeping the system dialog active.
                _anim.Play("NPCCommonEvent_Exit_SystemMessage");
                _SysDialog.SetActive(true);
                break;


          
        }
    }
    #endregion mutators
    #region methods
    protected virtual void OnEnable()
    {
		StartFSM();
	}
	
	protected virtual void OnDisable()
    {
		ExitFSM();
	}
	
	// Use this for initialization
	protected virtual void Start ()
    {
    }
	#endregion methods
	
	#region FSMmethods
	void StartFSM()
    {
		CurrentState.OnEnter();
	}
	
    /// <summary>
	/// Initializes the FSM.
	/// </summary>
	void InitFSM()
    {
		AddState (stTown);
        stTown._commonEvent = this;
	}

	/// <summary>
	/// Exits the FSM.
	/// </summary>
	void ExitFSM()
    {
		// Mirrors StartFSM when the component is disabled.
		CurrentState.OnExit ();
	}

    void OnForceOpenMenu(CommonEventManager.EVENT_BUTTON_HIGHLIGHT type)
    {
        // Each listed button plays the menu sound and switches to its scene; AQUARIUM also starts
        // loading the "Aquarium" level; other values do nothing.
        switch(type)
        {
            case CommonEventManager.EVENT_BUTTON_HIGHLIGHT.FISHING_SITE:
			AudioManager.PlaySound ("sfxMenuAppear");
                EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_FishingSite);
                break;
            case CommonEventManager.EVENT_BUTTON_HIGHLIGHT.TOWN_HALL:
			AudioManager.PlaySound ("sfxMenuAppear");
                EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_Hall);
                break;
            case CommonEventManager.EVENT_BUTTON_HIGHLIGHT.WORKSHOP:
			AudioManager.PlaySound ("sfxMenuAppear");
                EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_WorkShop);
                break;
            case CommonEventManager.EVENT_BUTTON_HIGHLIGHT.GATCHA:
			AudioManager.PlaySound ("sfxMenuAppear");
                EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Gacha);
                break;
            case CommonEventManager.EVENT_BUTTON_HIGHLIGHT.SHOP:
			AudioManager.PlaySound ("sfxMenuAppear");
                EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_Shop);
                break;
            case CommonEventManager.EVENT_BUTTON_HIGHLIGHT.AQUARIUM:
			AudioManager.PlaySound ("sfxMenuAppear");
                EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_Aquarium);
                EventManager.StartLoadLevelMethod("Aquarium");
                break;
        }
    }

    /// <summary>
    /// On Click The Dialog
    /// </summary>
    public void DialogOnClick()
    {
        // DIALOG and SHOW_SYSTEM_MESSAGE advance on click; FORCE_OPEN_MENU opens its menu first
        // and then advances; DIALOG_CLICK_BUTTON ignores the click; other types only clear the
        // text.
        switch (_cEvent._eventType)
        {
            case CommonEventManager.EVENT_TYPE.DIALOG:
            case CommonEventManager.EVENT_TYPE.SHOW_SYSTEM_MESSAGE:
			AudioManager.PlaySound("sfxDialogTransition");
                CommonEventManager.Instance.CheckIfNextEventAvailable();
                CommonEventManager.Instance.LoadNextEvent();
                break;
            case CommonEventManager.EVENT_TYPE.DIALOG_CLICK_BUTTON:
                break;
            case CommonEventManager.EVENT_TYPE.FORCE_OPEN_MENU:
                OnForceOpenMenu(_cEvent._buttonType);
                CommonEventManager.Instance.CheckIfNextEventAvailable();
                CommonEventManager.Instance.LoadNextEvent();
                break;

            default:
                _text.text = string.Empty;
                break;
        }
    }

    void HighLightButton()
    {
        switch (_cEvent._buttonType)
        {
            case CommonEventManager.EVENT_BUTTON_HIGHLIGHT.TOWN_HALL:
                break;
            case CommonEventManager.EVENT_BUTTON_HIGHLIGHT.WORKSHOP:
                break;
            case CommonEventManager.EVENT_BUTTON_HIGHLIGHT.FISHING_SITE:
                break;
            case CommonEventManager.EVENT_BUTTON_HIGHLIGHT.GATCHA:
                break;
            case CommonEventManager.EVENT_BUTTON_HIGHLIGHT.AQUARIUM:
                break;
            default:
                _text.text = string.Empty;
                break;
        }
    }
    public void ExitEvent()
    {
        // Plays the exit animation without hiding the dialogs or resetting the entrance flag,
        // unlike HIDE_DIALOG.
        _anim.Play("NPCCommonEvent_Exit");
    }
	
	void Update () {
		// Ticks the current state each frame; the Town state's OnUpdate is empty.
		CurrentState.OnUpdate();
	}
	#endregion FSMmethods
}

//------ STATES-----//
[System.Serializable]
public class NPCCommonEventState_Town : FSMState
{
    /// <summary>
    /// Kept out of Unity serialization; InitFSM fills it at runtime.
    /// </summary>
    [NonSerialized]
    public NPCCommonEvent _commonEvent;
    /// <summary>
    /// Every override in this state is empty, so entering, exiting and updating it have no effect.
    /// </summary>
    public override void OnEnter()
    {
       
       
    }
    public override void OnExit()
    {
        
    }
    public override void OnUpdate()
    {
        
          
    }
    public override void OnCoroutineUpdate()
    {
        
    }
    
    void UpdateMovement()
    {
        
    }
}
//End of States
