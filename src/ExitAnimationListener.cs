/*
 * Waits for an Animator's exit animation to finish, then invokes a callback.
 * OnExitAnimationComplete starts a coroutine that checks the base layer at the end of each frame.
 * Once the current state has played past its full length and no transition is running, the
 * coroutine calls onExitAnimationCompleteCallback if one is set.
 */
using System;
using System.Collections;
using UnityEngine;

public class ExitAnimationListener : MonoBehaviour {

    public System.Action onExitAnimationCompleteCallback;
    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void OnExitAnimationComplete()
    {
        StartCoroutine(WaitAnimationCompleteRoutine());
    }

    private IEnumerator WaitAnimationCompleteRoutine()
    {
        while(true)
        {
            yield return new WaitForEndOfFrame();
            // A normalizedTime above 1 means the state has played past one full length. A
            // transition must also be absent, so that a blend into another state does not end the
            // wait early.
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !animator.IsInTransition(0))
                break;
        }

        if(onExitAnimationCompleteCallback!=null)
            onExitAnimationCompleteCallback ();
        
    }
}
