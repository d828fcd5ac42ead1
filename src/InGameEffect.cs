/*
 * Routes visual-effect events from EventManager to the scene's focus-line, flash, compliment and
 * combo effect objects, and exposes the last-awakened instance through the static Instance
 * property. Awake creates pools for the compliment and combo prefabs so that later events can
 * spawn copies. Start then deactivates the focus-line and flash objects, and each handler
 * reactivates the object it drives before calling into it. Compliment and combo copies are spawned
 * under this object's transform at fixed local offsets.
 */
using UnityEngine;

public class InGameEffect : MonoBehaviour
{
    public FocusLineClass _focusLine = null;
    public FlashEffect _flash = null;
    public ComplimentEffectClass _complimentEffect = null;
    public ComboEffect _comboEffect = null;

    public GameObject _lucasInAction = null;
    public Animator _lucasInActionAnim = null;

    public tk2dCamera _camera2d = null;
    public bool _isOnFocus = false;

    private static InGameEffect _instance;
    public static InGameEffect Instance { get{ return _instance; } }

    void Awake() {
        // Each Awake overwrites the static reference, so when several instances exist, Instance
        // points at the one that woke last.
        _instance = this;
        // The pools are built here, before OnEnable subscribes the handlers that call Spawn on
        // these prefabs.
        _complimentEffect.CreatePool();
        _comboEffect.CreatePool();
    }

    void OnEnable() {
        EventManager.onStartFocusLineEffectEvent += HandleonStartFocusLineEffectEvent;
        EventManager.onStartBlinkingFocusEffectEvent += HandleonStartBlinkingFocusEffectEvent;
        EventManager.onStopBlinkingFocusEffectEvent += HandleonStopBlinkingFocusEffectEvent;

        EventManager.onStartFlashEffectEvent += HandleonStartFlashEffectEvent;
        EventManager.onStartQuickFlashEffectEvent += HandleonStartQuickFlashEffectEvent;
        EventManager.onStartComplimentEffectEvent += HandleonStartComplimentEffectEvent;
        EventManager.onStartComboEffectEvent += HandleonStartComboEffectEvent;

        EventManager.onStartFlashEndingEffectEvent += HandleonStartFlashEndingEffectEvent;
        EventManager.onStartFlashResultEndingEffectEvent += HandleonStartFlashResultEndingEffectEvent;

        EventManager.onPlayLucasInActionEvent += HandleonPlayLucasInActionEvent;
    }

    void OnDisable() {
        EventManager.onStartFocusLineEffectEvent -= HandleonStartFocusLineEffectEvent;
        EventManager.onStartBlinkingFocusEffectEvent -= HandleonStartBlinkingFocusEffectEvent;
        EventManager.onStopBlinkingFocusEffectEvent -= HandleonStopBlinkingFocusEffectEvent;
        
        EventManager.onStartFlashEffectEvent -= HandleonStartFlashEffectEvent;
        EventManager.onStartQuickFlashEffectEvent -= HandleonStartQuickFlashEffectEvent;
        EventManager.onStartComplimentEffectEvent -= HandleonStartComplimentEffectEvent;
        EventManager.onStartComboEffectEvent -= HandleonStartComboEffectEvent;

        EventManager.onStartFlashResultEndingEffectEvent -= HandleonStartFlashResultEndingEffectEvent;
        EventManager.onStartFlashEndingEffectEvent -= HandleonStartFlashEndingEffectEvent;
        EventManager.onPlayLucasInActionEvent -= HandleonPlayLucasInActionEvent;
    }

    void HandleonPlayLucasInActionEvent ()
    {
        _lucasInAction.SetActive(true);
        _lucasInActionAnim.Play("LucasInAction");
    }

    void HandleonStartFlashEndingEffectEvent ()
    {
        _flash.gameObject.SetActive(true);
        _flash.ShowFlashingVictory();
    }

    void HandleonStartFlashResultEndingEffectEvent ()
    {
        _flash.gameObject.SetActive(true);
        _flash.ShowFlashingEndResult();
    }
    
    void HandleonStartBlinkingFocusEffectEvent ()
    {
        _focusLine.gameObject.SetActive(true);
        _focusLine.ShowBlinkingWowEffect();
    }

    /// <summary>
    /// Calls straight into the focus-line component and does not change whether its object is
    /// active.
    /// </summary>
    void HandleonStopBlinkingFocusEffectEvent ()
    {
        _focusLine.hideBlinkingWowEffect();
    }
    
    /// <summary>
    /// Starts the focus lines together with a flash whose argument is false, the same value the
    /// flash handler defaults to.
    /// </summary>
    void HandleonStartFocusLineEffectEvent ()
    {
        _focusLine.gameObject.SetActive(true);
        _focusLine.ShowFocusEffect();

        _flash.gameObject.SetActive(true);
        _flash.ShowFlashing(false);
    }

    /// <summary>
    /// The default of false applies only to direct calls, because an EventManager raise supplies
    /// its own value.
    /// </summary>
    void HandleonStartFlashEffectEvent (bool normalFlash = false)
    {
        _flash.gameObject.SetActive(true);
        _flash.ShowFlashing(normalFlash);
    }

    /// <summary>
    /// Only activates the focus-line object and calls none of its show methods.
    /// </summary>
    public void StartFoculLine()
    {
        _focusLine.gameObject.SetActive(true);
    }

    /// <summary>
    /// Start runs after Awake and OnEnable, so both effect objects begin hidden even though the
    /// handlers are already subscribed.
    /// </summary>
    void Start ()
    {
        _focusLine.gameObject.SetActive(false);
        _flash.gameObject.SetActive(false);
    }

    void HandleonStartQuickFlashEffectEvent(float flash = 0)
    {
        _flash.gameObject.SetActive(true);
        _flash.StartQuickFlash(flash);
    }

    public void startFlashRopeBreak() {
        _flash.gameObject.SetActive(true);
        _flash.ShowFlashingRopeBreak();
    }

    
    
    void HandleonStartComplimentEffectEvent (int type, bool shake = false)
    {
        ComplimentEffectClass newItem = _complimentEffect.Spawn(this.transform.position);
        // Parenting first and then setting localPosition places the copy 5 units along negative
        // local z from this object, wherever Spawn first put it.
        newItem.transform.parent = this.transform;
        newItem.transform.localPosition = new Vector3(0,0,-5);
        
        newItem.ShowCompliment(type, shake);
    }


    void HandleonStartComboEffectEvent (int combo, bool shake = false)
    {
        ComboEffect newItem = _comboEffect.Spawn(this.transform.position);
        newItem.transform.parent = this.transform;
        // Combo copies sit 1.87 units left of this object, 4.76 up and 5 toward negative local z.
        newItem.transform.localPosition = new Vector3(-1.87f,4.76f,-5);
        
        newItem.StartComboEffect(combo, shake);
    }
    
    void Update()
    {
        if (!_isOnFocus) { return; }
        
    }
}
