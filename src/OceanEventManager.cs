/*
 * Runs scripted tutorial sequences during play. Start uses the saved progression state, and
 * sometimes the current quest, to pick one TutorialItems set from the inspector array; enable
 * events and matching user actions then start the step at _tutorialState. StartTutorial applies
 * that step's flags (input, rewards, black screen, dialog, focus, time scale) and, by the step's
 * type, hooks the handler that completes it. Those handlers restore the camera mask saved by
 * ChangeCameraLayer, undo the step's layer and subscriptions, and advance the shared index, either
 * starting the next step or holding until a matching action. Passing the last step disables the
 * tutorial and resets the index to 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class OceanEventManager : MonoBehaviour {

    public enum CAMERA_TYPE
    {
        CAMERA_INGAME,
        CAMERA_UI
    }

    /// <summary>
    /// Each entry's numeric value indexes _avatarSprites in StartTutorial, so the sprite array must
    /// follow this order; for example NADIA is 1 and shows _avatarSprites[1].
    /// </summary>
    public enum DIALOG_NPC_TYPE
    {
        LUCAS,
        NADIA,
        WIDYA,
        KAKEK,
        MATEW,
        BLACKSMITH,
        ZACK,
        FATHER,
        MARCUS
    }

    public enum DIALOG_POSITION
    {
        TOP,
        MIDDLE,
        BOTTOM
    }

    public enum FOCUS_OBJECT_TYPE
    {
        UI_REEL,
        UI_FISH_HEALTH_BAR,
        UI_TENSION_BAR,
        UI_TENSION_BREAK,
        UI_TENSION_LOOS,
        UI_TENSION_EMOTION,
        UI_TENSION_ARROW,
        UI_ROD_LIFE_BAR,
        UI_BOOSTER1,
        UI_BOOSTER2,
        UI_AVATAR,
        UI_FUEL,
        UI_GOLD,
        UI_PEARL,
        UI_PAUSE,
        UI_FISH_COUNT,
        UI_FISH_TARGET,
        UI_MISSION_TIME = 16,
    }

    /// <summary>
    /// Picks the branch StartTutorial takes for a step. WAIT, WAIT_EVENT and SWIPE have no case
    /// there, so such a step gets only the shared settings, hooks no handler and does not move
    /// _tutorialState; in this class only ForceTutorial moves past it.
    /// </summary>
    public enum OCEAN_EVENT_TYPE
    {
        CLICK_BUTTON,
        DIALOG_CLICK,
        WAIT,
        RELEASE,
        WAIT_EVENT,
        SWIPE,
        HOLD,
        HOLD_ONCE,
        OPEN_INVENTORY_MENU,
        DIALOG,
        DAMAGE_FISH_CRITICAL
    }

    /// <summary>
    /// One tutorial step as set up in the inspector. StartTutorial reads its flags in a fixed
    /// order, and the completion handlers read it again through _items[_tutorialState].
    /// </summary>
    [System.Serializable]
    public class TutorialItem
    {
        public int _id;
        public OCEAN_EVENT_TYPE _type ;
        public DIALOG_NPC_TYPE _avatarId= DIALOG_NPC_TYPE.KAKEK;

        public bool _useDialog;
        public string _dialog = "blabla";
        public DIALOG_POSITION _DialogPosition;

        /// <summary>
        /// _cam is the UI camera whose raycast mask is narrowed to layer 21 for the step, and the
        /// focus is placed at _object's position minus _cam's position.
        /// </summary>
        public Transform _cam;
        public Transform _object;

        public bool _useFocus = true;
        /// <summary>
        /// When the step completes, the index still moves forward, but the next step is not
        /// started; it waits for a user action that matches the next step's _activateOnEvent.
        /// </summary>
        public bool _waitAfterThisEvent;
        /// <summary>
        /// Also turns input off as soon as the step starts, and stops the completion handlers from
        /// raising DisableTutorialMethod.
        /// </summary>
        public bool _waitAfterThisEventAndBlock;
        public bool _showGesture = true;
        public float _focusSize = 1f;
        /// <summary>
        /// Added to the focus position for HOLD and HOLD_ONCE steps and on every frame in Update.
        /// </summary>
        public Vector3 _vOffset = Vector3.zero;

        public bool _useTimeScale;
        /// <summary>
        /// Set as Time.timeScale after the step is set up, and put back to 1 when a completion
        /// handler finishes the step.
        /// </summary>
        public float _timeScale = 1f;
        /// <summary>
        /// When this step is started by a user action, sampleDelegate is unsubscribed from the
        /// previous step's object, which ends the repeat-on-release behaviour of a HOLD or RELEASE
        /// step before it.
        /// </summary>
        public bool _removeLastButtonEvent;

        public bool _spawnBahamutAppear;
        public bool _disableReel;
        public bool _forceBackToTown;
        public bool _forceStartFishing;
        public bool _showThumbGestureAfterEvent;
        public bool _SetEnableInput;
        public bool _SetDisableInput;
        /// <summary>
        /// The step starts when a user action equals _activateOnEvent; if
        /// _activateOnEventscnCondition is not NONE, an action equal to either field starts it.
        /// </summary>
        public EventManager.EVENT_ACTION _activateOnEvent;
        public EventManager.EVENT_ACTION _activateOnEventscnCondition;

        public bool _spawnFishTutorial;
        public Fish _fishPrefab;
        public Vector3 _spawnPosition = Vector3.zero;

        public bool _isGiveReward;
        /// <summary>
        /// CheckReward reads this as "NONE" or "type-id"; for example "0-A1" gives reward type 0
        /// with id A1.
        /// </summary>
        public string _rewardId = string.Empty;

        public bool _isForcePlayerRodTakesDamages;
        public bool _useBlackScreen;

        public bool _isSendAnalityc;
        public int _tutorialAnalyticId;

        private TutorialItem(int i = 0)
        {

        }
    }

    /// <summary>
    /// Indexed by (int)DIALOG_NPC_TYPE, with one sprite per entry.
    /// </summary>
    public Sprite[] _avatarSprites;
    /// <summary>
    /// Start picks one set by progression state, using indexes 0 to 10; for example state 6 with
    /// quest 7 takes index 5.
    /// </summary>
    public TutorialItems[] _tutorialItemContainer;
    public GameObject[] _cameras;
    public GameObject[] _uis;
    public GameObject _blackScreen;

    /// <summary>
    /// Step array of the chosen TutorialItems, read again from _tutorialItems each time
    /// HandleonEnableTutorialEvent runs.
    /// </summary>
    TutorialItem[] _items;
    TutorialItems _tutorialItems;
    /// <summary>
    /// Copy of the saved progression state, read once in Start to choose the sequence.
    /// </summary>
    public int _tutorialStateId;
    /// <summary>
    /// Index of the current step in _items, shared by StartTutorial and every handler. It moves
    /// forward when a step completes, on a DIALOG step, on a non-NONE reward and in ForceTutorial;
    /// the release handler moves it back.
    /// </summary>
    public int _tutorialState;
    /// <summary>
    /// Counts Bahamut teasers played: each step with _spawnBahamutAppear passes the current value
    /// and then adds one.
    /// </summary>
    public int _bahamutState;

    /// <summary>
    /// _focus is placed in local space at the target's offset from its step camera; _focusSprite
    /// and _focusFrame are shown or hidden according to _useFocus.
    /// </summary>
    public Transform _focus;
    public tk2dSprite _focusSprite;
    public GameObject _focusFrame;
    public GameObject _gesture;
    /// <summary>
    /// Child named Camera that holds the tutorial overlay; it is hidden in Awake and shown while a
    /// tutorial runs.
    /// </summary>
    GameObject _container;
    Vector3 _oldPos;
    Vector3 _newPos;
    Vector3 _tpos;
    Vector3 _oPos;

    //Dialog Stuff
    public GameObject _dialog;
    public SpriteRenderer _Avatar;
    public tk2dTextMesh _textDialog;
    public tk2dTextMesh _textAvatarName;
    public tk2dCameraAnchor _dialogAnchorCamera;
    /// <summary>
    /// Click area for dialog steps. It is moved to layer 21 to take input during DIALOG_CLICK and
    /// OPEN_INVENTORY_MENU, and put back on layer 20 afterwards.
    /// </summary>
    public tk2dUIItem _dialogClick;

    /// <summary>
    /// Update moves the focus only while this is true.
    /// </summary>
    bool _isTutorialActive;

    static OceanEventManager _instance;
    /// <summary>
    /// Points at the most recently awoken instance.
    /// </summary>
    public static OceanEventManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        // Needs a child named Camera; if there is none, FindChild returns null and reading
        // .gameObject throws.
        _container = transform.FindChild("Camera").gameObject;
        _container.SetActive(false);
    }

    void OnEnable()
    {
        // These subscriptions are paired with OnDisable, so a disabled manager receives no
        // tutorial or user-action events.
        EventManager.onEnableTutorialEvent += HandleonEnableTutorialEvent;
        EventManager.onDisableTutorialEvent += HandleonDisableTutorialEvent;
        EventManager.onUserEventActionEvent += HandleonUserEventActionEvent;   
    }

    void OnDisable()
    {
        EventManager.onEnableTutorialEvent -= HandleonEnableTutorialEvent;
        EventManager.onDisableTutorialEvent -= HandleonDisableTutorialEvent;
        EventManager.onUserEventActionEvent -= HandleonUserEventActionEvent;
    }

    IEnumerator PerformHideUI()
    {
        // Waits one second before hiding the in-game UI; Start uses this in progression state 4.
        yield return new WaitForSeconds(1f);
        InGame_UI.Instance.HideUI();
    }

	// Use this for initialization
	void Start ()
    {
        _tutorialStateId = PlayerProgressionData.Instance.EventProgressionState;
        // States 0, 1 and 2 load their set and wait for an enable event, and 3 loads and starts at
        // once. State 8 loads only when the quest is 9. States 4, 6, 7, 9, 11 and 13 load and
        // start only when the quest matches their case, and 5 only enables input. Any other state
        // loads nothing, so the enable handler returns without starting unless SetTutorialItem
        // supplies a set.
        switch (_tutorialStateId)
        {

            //TUTORIAL STATE PANAH
            case 0:
                EventManager.HideDashBoardUIMethod();
                _tutorialItems = _tutorialItemContainer[0];
                _items = _tutorialItems._items;
                break;

            //TUTORIAL STATE ADD SALMON
            case 1:
                _tutorialItems = _tutorialItemContainer[1];
                _items = _tutorialItems._items;
                break;

            //START PANCING
            case 2:
                _tutorialItems = _tutorialItemContainer[2];
                _items = _tutorialItems._items;
                GameController._isInputEnable = true;
                break;


            //TUTORIAL PANCING
            case 3:
                _tutorialItems = _tutorialItemContainer[3];
                _items = _tutorialItems._items;
                HandleonEnableTutorialEvent();
                break;


            //QUEST MARCUS
            case 4:
                if (QuestGenerator.Instance.CurrentQuest == 5)
                {
                    // Besides starting the sequence, this locks input and hides the exploration
                    // and dashboard UI now, and hides the in-game UI one second later through
                    // PerformHideUI.
                    GameController._isInputEnable = false;
                    _tutorialItems = _tutorialItemContainer[4];
                    _items = _tutorialItems._items;
                    HandleonEnableTutorialEvent();
                    EventManager.HideExplorationUIMethod();
                    EventManager.HideDashBoardUIMethod();
                    StartCoroutine(PerformHideUI());
                }
                break;

            //JOINT KONFLIK MARCUS
            case 5:
                GameController._isInputEnable = true;
                break;


            //QUEST GRANDPA
            case 6:
                GameController._isInputEnable = true;
                //START QUEST GRANDPA MSG
                if (QuestGenerator.Instance.CurrentQuest == 7)
                {
                    _tutorialItems = _tutorialItemContainer[5];
                    _items = _tutorialItems._items;
                    HandleonEnableTutorialEvent();
                }
                break;

            //QUEST MATEW
            case 7:
                GameController._isInputEnable = true;
                //START QUEST MATEW MSG
                if (QuestGenerator.Instance.CurrentQuest == 8)
                {
                    _tutorialItems = _tutorialItemContainer[6];
                    _items = _tutorialItems._items;
                    HandleonEnableTutorialEvent();
                }
                break;

            //QUEST BLACKSMITH
            case 8:
                GameController._isInputEnable = true;
                if (QuestGenerator.Instance.CurrentQuest == 9)                
                {
                    _tutorialItems = _tutorialItemContainer[7];
                    _items = _tutorialItems._items;
                }
                break;


            case 9:
                GameController._isInputEnable = true;
                if (QuestGenerator.Instance.CurrentQuest == 10)
                {
                    _tutorialItems = _tutorialItemContainer[8];
                    _items = _tutorialItems._items;
                    HandleonEnableTutorialEvent();
                }
                break;


            case 11:
                GameController._isInputEnable = true;
                if (QuestGenerator.Instance.CurrentQuest == 13)
                {
                    _tutorialItems = _tutorialItemContainer[9];
                    _items = _tutorialItems._items;
                    HandleonEnableTutorialEvent();
                }
                break;


            case 13:
                GameController._isInputEnable = true;
                if (QuestGenerator.Instance.CurrentQuest == 16)
                {
                    _tutorialItems = _tutorialItemContainer[10];
                    _items = _tutorialItems._items;
                    HandleonEnableTutorialEvent();
                }
                break;

            default:
                break;
        }
	}

    void EndTutorial(int id = 0)
    {
    }

    IEnumerator PerformSetTimeScale(float timeScale)
    {
        yield return new WaitForSeconds(0.01f);
        Time.timeScale = timeScale;
    }

    IEnumerator PerformPlayDialog()
    {
        // The index is captured before the first yield, which is before StartTutorial's next line
        // advances _tutorialState, so CheckThumbUp checks the dialog's own step once the 1.2
        // seconds have passed.
        int step = _tutorialState;
        yield return new WaitForSeconds(1.2f);
       
        _dialogClick.gameObject.layer = 20;
        CheckThumbUp(step);
        _dialog.SetActive(false);
      
    }


    /// <summary>
    /// "NONE" returns at once and leaves the index as it is. Any other value is split on '-': the
    /// first part must parse as an integer, or int.Parse throws, and a second part must exist. Only
    /// type 0 grants a rod. Every non-NONE value then adds one to _tutorialState, so the rest of
    /// StartTutorial reads _items[_tutorialState] as the following step.
    /// </summary>
    void CheckReward(string reward)
    {
       string  _reward_to_check = reward;

        if (_reward_to_check == "NONE")
            return;

        switch (_reward_to_check)
        {
            case "NONE":
                break;

            default:
                List<string> _reward = _reward_to_check.Split('-').ToList();
                int _type = int.Parse(_reward[0]);
                string _id = _reward[1];


                switch (_type)
                {
                    //Rod Reward
                    case 0:

                        // During quest 5 no rod is granted if rod D2 is already available; this
                        // break leaves only the inner switch, so the index still advances.
                        if (QuestGenerator.Instance.CurrentQuest == 5)
                        {
                            if (InventoryRodData.Instance.CheckAvailableRod("D2"))
                            {
                                break;
                            }
                        }
                        

                        UiGetRod.Instance.AddTutorialRod(_id);
                        break;

                    case 4:
                        break;


                    default:
                        break;
                }


                _tutorialState++;
                break;
        }
    }

    /// <summary>
    /// Starts step id, and every caller passes _tutorialState. The end check uses _tutorialState:
    /// once it reaches _items.Length, for example index 4 with 4 steps, the tutorial is disabled,
    /// ChangeTutorialMethod is raised and the index goes back to 0. Otherwise the step's flags are
    /// applied in order, its type hooks a completion handler, and then time scale, dialog and focus
    /// are set.
    /// </summary>
    void StartTutorial(int id = 0)
    {
        AudioManager.PlaySound("sfxConfirmation");
        _container.SetActive(true);
        EventManager.EnableBattleTutorialModeMethod();

        if (_tutorialState >= _items.Length)
        {
            EventManager.DisableTutorialMethod();
            EventManager.ChangeTutorialMethod ();
            ResetTutorialState();
            return;
        }

        TutorialItem oi = _items[id];

        if(oi._isForcePlayerRodTakesDamages)
        {
            BattleSystem.Instance.ForcePlayerRodTakesDamages();
        }

        if (oi._useBlackScreen)
        {
            _blackScreen.SetActive(true);
        }
        else
        {
            _blackScreen.SetActive(false);
        }

        if(oi._isSendAnalityc)
        {
            EventManager.SendTutorialStepAnalyticMethod(oi._tutorialAnalyticId);
            Debug.Log("Sending analytic from ocean event manager");
        }

        // If both input flags are set, the disable runs second, so input ends up off.
        if(oi._SetEnableInput)
        {
            GameController._isInputEnable = true;
        }

        if (oi._SetDisableInput)
        {
            GameController._isInputEnable = false;
        }

        if(oi._isGiveReward)
        {  
            CheckReward(oi._rewardId);
        }

        // Raises the saved progression state by one and loads Town; the rest of this method still
        // runs for the step.
        if(oi._forceBackToTown)
        {
            PlayerProgressionData.Instance.UpdateTutorialState(PlayerProgressionData.Instance.EventProgressionState + 1);
            EventManager.StartLoadLevelMethod("Town");
        }

        // Every step sets the reel state, which is enabled unless _disableReel is set.
        if(oi._disableReel)
        {
            EventManager.DisableReelInGameMethod();
        }
        else
        {
            EventManager.EnableReelInGameMethod();
        }

        
        
        if (oi._spawnFishTutorial)
        {
            ObjectPoolExtensions.Spawn<Fish>(oi._fishPrefab, oi._spawnPosition);
        }


        if(oi._showGesture)
        {
            _gesture.SetActive(true);
        }
        else
        {
            _gesture.SetActive(false);
        }

        if (oi._spawnBahamutAppear)
        {
            EventManager.HideExplorationUIMethod();
            EventManager.HideDashBoardUIMethod();
            AudioManager.PlayMusic("msxBoss");
            EventManager.PlayBahamutTeaserMethod(_bahamutState);
            _bahamutState++;
        }

        // Reads _items[_tutorialState], not oi; after a granted reward this is the following
        // step's flag.
        if(_items[_tutorialState]._waitAfterThisEventAndBlock)
        {
            GameController._isInputEnable = false;
        }

        if (oi._useDialog)
        {   
            _Avatar.sprite = _avatarSprites[(int)oi._avatarId];

            switch (oi._avatarId)
            {
                case DIALOG_NPC_TYPE.KAKEK:
                    _textAvatarName.text = "Grandpa";
                    break;

                case DIALOG_NPC_TYPE.LUCAS:
                    _textAvatarName.text = "Lucas";
                    break;

                default:
                    // Any other NPC shows its enum name; for example NADIA shows "NADIA".
                    _textAvatarName.text = string.Empty + oi._avatarId;
                    break;
            }

            

            _textAvatarName.Commit();
        }

        switch (oi._type)
        {

            // Completes at once: CheckNextTutorialState advances and may start the next step, and
            // the return skips the time scale, dialog and focus setup below.
            case OCEAN_EVENT_TYPE.DAMAGE_FISH_CRITICAL:
                BattleSystem.Instance.ForceFishDamage(200f, true);
                CheckNextTutorialState();
                return;


            // The step does not wait for a click: the index moves on now, the coroutine hides the
            // text 1.2 seconds later, and the next step is not started here.
            case OCEAN_EVENT_TYPE.DIALOG:
                AudioManager.PlaySound("sfxSwitch");
                StartCoroutine(PerformPlayDialog());
                _tutorialState++;
                break;

            case OCEAN_EVENT_TYPE.CLICK_BUTTON:
                // After ChangeCameraLayer only layer 21 receives raycasts, so the highlighted
                // object is the only UI item that can be clicked; TutorialOnClick undoes both
                // changes and completes the step.
                _focus.localPosition = _items[id]._object.position - _items[id]._cam.position;
                oi._object.gameObject.layer = 21;
                oi._object.GetComponent<tk2dUIItem>().OnReleaseUIItem += TutorialOnClick;

                ChangeCameraLayer(oi);
                
                break;

            // A press calls TutorialOnMouseDown, which completes the step. A release calls
            // sampleDelegate, which steps the index back and starts this step again, so letting go
            // repeats the hold until a later step with _removeLastButtonEvent removes that
            // handler.
            case OCEAN_EVENT_TYPE.HOLD:
                _focus.localPosition = _items[id]._object.position - _items[id]._cam.position;
                // When the current-index step has an object, the focus uses it plus _vOffset,
                // replacing the position just set from id.
                if (_items[_tutorialState]._object != null)
                {
                    _focus.localPosition = _items[_tutorialState]._object.position - _items[_tutorialState]._cam.position + _items[_tutorialState]._vOffset;
                }
                oi._object.gameObject.layer = 21;

                sampleDelegate = TutorialOnMouseReleaseAfterHold;
                oi._object.GetComponent<tk2dUIItem>().OnDownUIItem += TutorialOnMouseDown;
                oi._object.GetComponent<tk2dUIItem>().OnReleaseUIItem += sampleDelegate;

                ChangeCameraLayer(oi);

                
                break;

            // Only the press is hooked, so releasing does nothing.
            case OCEAN_EVENT_TYPE.HOLD_ONCE:
                _focus.localPosition = _items[id]._object.position - _items[id]._cam.position;
                if (_items[_tutorialState]._object != null)
                {
                    _focus.localPosition = _items[_tutorialState]._object.position - _items[_tutorialState]._cam.position + _items[_tutorialState]._vOffset;
                }
                oi._object.gameObject.layer = 21;
                oi._object.GetComponent<tk2dUIItem>().OnDownUIItem += TutorialOnMouseDown;

                ChangeCameraLayer(oi);

                
                break;

            // Focus, layer and camera mask are left unchanged. For this type TutorialOnMouseDown
            // goes back to the previous step, and the release handler steps back as it does for
            // HOLD.
            case OCEAN_EVENT_TYPE.RELEASE:
                sampleDelegate = TutorialOnMouseReleaseAfterHold;

                oi._object.GetComponent<tk2dUIItem>().OnDownUIItem += TutorialOnMouseDown;
                oi._object.GetComponent<tk2dUIItem>().OnReleaseUIItem += sampleDelegate;

                break;

            case OCEAN_EVENT_TYPE.DIALOG_CLICK:
                AudioManager.PlaySound("sfxSwitch");
                _dialogClick.gameObject.layer = 21;
                _dialogClick.OnReleaseUIItem += TutorialOnClick;

                ChangeCameraLayer(oi);
                break;

            // Hooks the dialog click area; _object only places the focus. No raycast mask is set
            // here, and TutorialOnClick opens the equipment menu.
            case OCEAN_EVENT_TYPE.OPEN_INVENTORY_MENU:
                AudioManager.PlaySound("sfxSwitch");
                _focus.localPosition = _items[id]._object.position - _items[id]._cam.position;
                _dialogClick.gameObject.layer = 21;
                _dialogClick.OnReleaseUIItem += TutorialOnClick;
                break;

            default:
                break;
        }

        // Set after the type switch, so it applies while the player performs the step.
        if (oi._useTimeScale)
        {
            Time.timeScale = oi._timeScale;
        }
        

        // Text and position come from _items[id], so a DIALOG step that has already advanced the
        // index still shows its own line.
        if (oi._useDialog)
        {
            _dialog.SetActive(true);
            _textDialog.text = _items[id]._dialog;
            _textDialog.Commit();

            Vector3 _localPos = _dialog.transform.localPosition;

            // Anchors the dialog to the top, middle or bottom of the camera, with a local y of
            // -3.7, 0 or 3.7 to match.
            switch (_items[id]._DialogPosition)
            {
                case DIALOG_POSITION.TOP:
                    _dialogAnchorCamera.AnchorPoint = tk2dBaseSprite.Anchor.UpperCenter;
                    _localPos.y = -3.7f;
                    break;

                case DIALOG_POSITION.MIDDLE:
                    _dialogAnchorCamera.AnchorPoint = tk2dBaseSprite.Anchor.MiddleCenter;
                    _localPos.y = 0;
                    break;

                case DIALOG_POSITION.BOTTOM:
                    _dialogAnchorCamera.AnchorPoint = tk2dBaseSprite.Anchor.LowerCenter;
                    _localPos.y = 3.7f;
                    break;
            }

            _dialog.transform.localPosition = _localPos;
        }
        else
        {
            _dialog.SetActive(false);
        }
        

        if (oi._useFocus)
        {
            _focusSprite.GetComponent<Renderer>().enabled = true;
            _focusFrame.SetActive(true);
        }
        else
        {
            _focusSprite.GetComponent<Renderer>().enabled = false;
            _focusFrame.SetActive(false);
        }
       
    }

    /// <summary>
    /// Holds one saved mask, which each completion handler restores. A second ChangeCameraLayer
    /// call before that restore would save the narrowed mask instead.
    /// </summary>
    int _prevLayerMaskValue;

    /// <summary>
    /// Narrows the step camera's raycasts to layer 21 alone (mask value 1 &lt;&lt; 21 = 2097152),
    /// after saving the filtered mask it had before.
    /// </summary>
    void ChangeCameraLayer(TutorialItem item)
    {
        LayerMask _new = new LayerMask();
        _new.value = (1 << 21);

        _prevLayerMaskValue = item._cam.GetComponent<tk2dUICamera>().FilteredMask.value;

        item._cam.GetComponent<tk2dUICamera>().AssignRaycastLayerMask(_new);
    }

    /// <summary>
    /// Starts the step at the current index when a game action matches it. With no scn condition
    /// set, only _activateOnEvent counts; otherwise either field may match. _removeLastButtonEvent
    /// reads the step before, so the index must be at least 1. With no sequence or no steps left,
    /// EndTutorial runs instead.
    /// </summary>
    void HandleonUserEventActionEvent(EventManager.EVENT_ACTION action)
    {
        if (CheckIfTutorialAvailable())
        {
            if (_items[_tutorialState]._activateOnEventscnCondition == EventManager.EVENT_ACTION.NONE)
            {
                if (_items[_tutorialState]._activateOnEvent == action)
                {
                    if (_items[_tutorialState]._removeLastButtonEvent)
                    {
                        _items[_tutorialState - 1]._object.GetComponent<tk2dUIItem>().OnReleaseUIItem -= sampleDelegate;
                        sampleDelegate = null;
                    }

                    HandleonEnableTutorialEvent();
                }
            }
            else if (_items[_tutorialState]._activateOnEvent == action || _items[_tutorialState]._activateOnEventscnCondition == action)
            {
                if (_items[_tutorialState]._removeLastButtonEvent)
                {
                    _items[_tutorialState - 1]._object.GetComponent<tk2dUIItem>().OnReleaseUIItem -= sampleDelegate;
                    sampleDelegate = null;
                }

                HandleonEnableTutorialEvent();
            }
            
        }
        else
        {
            EndTutorial(0);
        }
    }

    /// <summary>
    /// Reads _items from _tutorialItems again before starting, so the step at _tutorialState runs
    /// from whichever set is current; with no set it undoes the activation and returns.
    /// </summary>
    void HandleonEnableTutorialEvent()
    {
        _container.SetActive(true);
        _isTutorialActive = true;
       

        if (_tutorialItems == null)
        {
            _container.SetActive(false);
            _isTutorialActive = false;
            return;
        }
            

        _items = _tutorialItems._items;
        StartTutorial(_tutorialState);
    }

    /// <summary>
    /// Leaves _tutorialState unchanged, so re-enabling resumes at the same step.
    /// </summary>
    void HandleonDisableTutorialEvent()
    {
        _container.SetActive(false);
        _isTutorialActive = false;
        EndTutorial(0);
    }

    /// <summary>
    /// True when a sequence is loaded and the index falls inside it; for example 5 steps and index
    /// 5 gives false.
    /// </summary>
    public bool CheckIfTutorialAvailable()
    {
        if (_items != null && _tutorialState < _items.Length)
            return true;

        return false;
    }

    /// <summary>
    /// Skips the current step without running any completion handler and starts the next one.
    /// </summary>
    public void ForceTutorial()
    {
        _tutorialState++;
        HandleonEnableTutorialEvent();
    }

    void TutorialOnRelease(tk2dUIItem obj)
    {
        _items[_tutorialState]._cam.GetComponent<tk2dUICamera>().AssignRaycastLayerMask(_prevLayerMaskValue);

        switch (_items[_tutorialState]._type)
        {
            case OCEAN_EVENT_TYPE.HOLD:
                break;

            case OCEAN_EVENT_TYPE.RELEASE:
                _items[_tutorialState]._object.gameObject.layer = 20;
                _items[_tutorialState]._object.GetComponent<tk2dUIItem>().OnDownUIItem -= TutorialOnRelease;
                break;
        }

        if (_items[_tutorialState]._useTimeScale)
        {
            Time.timeScale = 1f;
        }
       

        if (_items[_tutorialState]._waitAfterThisEvent)
        {
            if (!_items[_tutorialState]._waitAfterThisEventAndBlock)
            {
                EventManager.DisableTutorialMethod();
            }

            _tutorialState++;
            return;
        }

        _tutorialState++;
        StartTutorial(_tutorialState);

    }

    /// <summary>
    /// Release handler hooked by HOLD and RELEASE steps. It is kept here so
    /// TutorialOnMouseReleaseAfterHold, or HandleonUserEventActionEvent for the previous step, can
    /// unsubscribe it.
    /// </summary>
    private System.Action<tk2dUIItem> sampleDelegate;

    /// <summary>
    /// Runs after the press has already advanced the index, so it first steps back to the held
    /// step. It then undoes that step's mask, layer and both subscriptions and starts it again. For
    /// example, with HOLD at index 3, the press moves to 4 and starts it, and the release goes back
    /// to 3 and restarts the hold.
    /// </summary>
    void TutorialOnMouseReleaseAfterHold(tk2dUIItem obj)
    {
        _tutorialState--;

        _items[_tutorialState]._cam.GetComponent<tk2dUICamera>().AssignRaycastLayerMask(_prevLayerMaskValue);

        _items[_tutorialState]._object.gameObject.layer = 20;
        _items[_tutorialState]._object.GetComponent<tk2dUIItem>().OnDownUIItem -= TutorialOnMouseDown;
        _items[_tutorialState]._object.GetComponent<tk2dUIItem>().OnReleaseUIItem -= sampleDelegate;

        StartTutorial(_tutorialState);
    }

    /// <summary>
    /// Completes a HOLD, HOLD_ONCE or RELEASE step on press. The shared tail resets time scale to 1
    /// if the step used it. With _waitAfterThisEvent it then advances the index without starting
    /// anything, raising DisableTutorialMethod unless the step blocks; otherwise it starts the next
    /// step.
    /// </summary>
    void TutorialOnMouseDown(tk2dUIItem obj)
    {
        _items[_tutorialState]._cam.GetComponent<tk2dUICamera>().AssignRaycastLayerMask(_prevLayerMaskValue);

        switch(_items[_tutorialState]._type)
        {
            case OCEAN_EVENT_TYPE.HOLD:
                _items[_tutorialState]._object.gameObject.layer = 20;
                _items[_tutorialState]._object.GetComponent<tk2dUIItem>().OnDownUIItem -= TutorialOnMouseDown;
                 CheckThumbUp(_tutorialState);
                break;

            case OCEAN_EVENT_TYPE.HOLD_ONCE:
                _items[_tutorialState]._object.gameObject.layer = 20;
                _items[_tutorialState]._object.GetComponent<tk2dUIItem>().OnDownUIItem -= TutorialOnMouseDown;
                CheckThumbUp(_tutorialState);
                break;

            // The index first moves back and the previous step starts again; the tail below then
            // reads the step at whatever index that start left and advances from there.
            case OCEAN_EVENT_TYPE.RELEASE:
                _items[_tutorialState]._object.gameObject.layer = 20;
                _items[_tutorialState]._object.GetComponent<tk2dUIItem>().OnDownUIItem -= TutorialOnMouseDown;
                _tutorialState--;
                StartTutorial(_tutorialState);
                break;
        }

        if (_items[_tutorialState]._useTimeScale)
        {
            Time.timeScale = 1f;
        }
            

        if (_items[_tutorialState]._waitAfterThisEvent)
        {
            if (!_items[_tutorialState]._waitAfterThisEventAndBlock)
            {
                EventManager.DisableTutorialMethod();
            }

            _tutorialState++;
            return;
        }


       
        _tutorialState++;
        StartTutorial(_tutorialState);

    }

    /// <summary>
    /// If the given step asks for it, spawns the thumb-up gesture at the step camera's position
    /// minus Vector3.back, one unit further along +z; for example a camera at (2, 0, -10) gives (2,
    /// 0, -9).
    /// </summary>
    void CheckThumbUp(int step)
    {
       
        if (_items[step]._showThumbGestureAfterEvent)
        {
            
            GestureManager.Instance.SpawnGesture(GestureManager.GESTURE_TYPE.GESTURE_COMPLIMENT_THUMB_UP, _items[step]._cam.position - Vector3.back);
        }
    }


    /// <summary>
    /// Completes a CLICK_BUTTON, DIALOG_CLICK or OPEN_INVENTORY_MENU step. It restores the saved
    /// mask, starts fishing first if the step asks for it, undoes that type's layer and
    /// subscription, and then hands off to CheckNextTutorialState.
    /// </summary>
    void TutorialOnClick(tk2dUIItem obj)
    {
        _items[_tutorialState]._cam.GetComponent<tk2dUICamera>().AssignRaycastLayerMask(_prevLayerMaskValue);

        if(_items[_tutorialState]._forceStartFishing)
        {
            InGame_UI.Instance.TapToStartFishing();
        }

        switch (_items[_tutorialState]._type)
        {
            case OCEAN_EVENT_TYPE.OPEN_INVENTORY_MENU:
                EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Equipment);
                _dialogClick.gameObject.layer = 20;
                _dialogClick.OnReleaseUIItem -= TutorialOnClick;
                CheckThumbUp(_tutorialState);
                break;

            case OCEAN_EVENT_TYPE.CLICK_BUTTON:
                _items[_tutorialState]._object.gameObject.layer = 20;
                _items[_tutorialState]._object.GetComponent<tk2dUIItem>().OnReleaseUIItem -= TutorialOnClick;
                CheckThumbUp(_tutorialState);
                break;

            case OCEAN_EVENT_TYPE.DIALOG_CLICK:
                _dialogClick.gameObject.layer = 20;
                _dialogClick.OnReleaseUIItem -= TutorialOnClick;
                CheckThumbUp(_tutorialState);
                break;

            case OCEAN_EVENT_TYPE.DIALOG:
                CheckThumbUp(_tutorialState);
                break;
        }

        CheckNextTutorialState();
     
    }

    /// <summary>
    /// Shared completion for click and damage steps. With only _waitAfterThisEvent set,
    /// DisableTutorialMethod fires and the index advances, so the next step waits for its action.
    /// With _waitAfterThisEventAndBlock also set, no event fires and input stays off, as it was set
    /// when the step started.
    /// </summary>
    void CheckNextTutorialState()
    {

        if (_items[_tutorialState]._useTimeScale)
        {
            Time.timeScale = 1f;
        }
            

        if (_items[_tutorialState]._waitAfterThisEvent)
        {
            if (!_items[_tutorialState]._waitAfterThisEventAndBlock)
            {
                EventManager.DisableTutorialMethod();
            }

            _tutorialState++;
            return;
        }

        _tutorialState++;
        StartTutorial(_tutorialState);
    }



	// Update is called once per frame
	void Update ()
    {
        if (_isTutorialActive == false || !CheckIfTutorialAvailable())
            return;

        // Follows the target on every frame so the focus stays on objects that move, since
        // StartTutorial places it only once.
        if (_items[_tutorialState]._object != null)
        {
            _focus.localPosition = _items[_tutorialState]._object.position - _items[_tutorialState]._cam.position + _items[_tutorialState]._vOffset;
        }
	}

    /// <summary>
    /// Replaces the sequence but keeps _tutorialState; call ResetTutorialState to start the new set
    /// from its first step.
    /// </summary>
    public void SetTutorialItem(TutorialItems item)
    {
        _tutorialItems = item;
        _items = _tutorialItems._items;
    }

    /// <summary>
    /// Only resets the index; nothing is started.
    /// </summary>
    public void ResetTutorialState()
    {
        _tutorialState = 0;
    }
}
