/*
 * Pooled gesture animation that returns itself to its pool through Recycle.
 */
using UnityEngine;

public class GestureObject : MonoBehaviour {

    public Animator _anim;

    public void RecycleGestureObject ()
    {
        this.Recycle();
    }
}
