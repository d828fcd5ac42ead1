/*
 * Singleton registered in Awake that maps each CATState value to the Animator state name that cat
 * controllers pass to Animator.Play.
 */
using UnityEngine;

public class CatManager : MonoBehaviour {

    public const string CAT_WALK = "cat_walk";
    public const string CAT_SLEEP = "cat_sleep";
    public const string CAT_JOY = "cat_joy";
    public const string CAT_IDLE = "cat_idle"; 

    /// <summary>
    /// CatAnimationController casts Random.Range(0, 4) to this enum, so this order and the count of
    /// four values matter.
    /// </summary>
    public enum CATState
    {
        CAT_WALK,
        CAT_SLEEP,
        CAT_IDLE,
        CAT_JOY
    }

    private static CatManager _instance;
    public static CatManager Instance
    {
        get
        {
            return _instance; 
        }
    }

	// Use this for initialization
	void Awake () {
        _instance = this; 
	}

    public string GetAnimation(CatManager.CATState state)
    {
        switch(state)
        {
            case CatManager.CATState.CAT_IDLE:
                return CAT_IDLE;
            case CatManager.CATState.CAT_WALK:
                return CAT_WALK;
            case CatManager.CATState.CAT_SLEEP:
                return CAT_SLEEP;
            case CatManager.CATState.CAT_JOY:
                return CAT_JOY;
        }
        // Fallback for any value outside the four named cases.
        return CAT_IDLE; 
    }
}
