/*
 * Shows the animation on the child named WarningAnimation when the show-warning event fires, and
 * hides it on the hide event or the safe-zone action. The child starts inactive with its animator
 * disabled, and each show turns both back on before playing a clip.
 */
using UnityEngine;

public class BattleWarning : MonoBehaviour
{
    private tk2dSpriteAnimator _anim;

    void Awake ()
    {
        // FindChild returns null when no such child exists, and GetComponent on that null then
        // throws during Awake.
        _anim = this.transform.FindChild("WarningAnimation").GetComponent<tk2dSpriteAnimator>();
        _anim.enabled = false;
        _anim.gameObject.SetActive(false);
    }

    void OnEnable ()
    {
        EventManager.onShowBattleWarningEvent += HandleonShowBattleWarningEvent;
        EventManager.onHideBattleWarningEvent += HandleonHideBattleWarningEvent;
        EventManager.onUserEventActionEvent += HandleonUserEventActionEvent;
    }

    void HandleonUserEventActionEvent (EventManager.EVENT_ACTION action)
    {
        if(action == EventManager.EVENT_ACTION.ENTER_SAFE_ZONE){
                   _anim.gameObject.SetActive(false);
        _anim.enabled = false;
        }
    }

    void OnDisable ()
    {
        EventManager.onShowBattleWarningEvent -= HandleonShowBattleWarningEvent;
        EventManager.onHideBattleWarningEvent -= HandleonHideBattleWarningEvent;
        EventManager.onUserEventActionEvent -= HandleonUserEventActionEvent;
    }



    void HandleonShowBattleWarningEvent (int type)
    {
        _anim.gameObject.SetActive(true);
        _anim.enabled = true;
        
        // Type 0 plays the hold clip, and every other value, negative ones included, plays the
        // release clip.
        if (type == 0) {
            _anim.Play("HoldWarning");
        } else {
             _anim.Play("ReleaseWarning");
        }
    }

    void HandleonHideBattleWarningEvent ()
    {
        _anim.gameObject.SetActive(false);
        _anim.enabled = false;
    }
}
