/*
 * Keeps the workshop's current tab state, reachable through a static Instance set in Awake.
 * RodsInventoryShow reads this state to decide where rod clicks go. A tab press maps the tab's
 * MyId directly onto WorkshopState, so ids 0, 1 and 2 mean Enhance, Fuse and Boat.
 */
using UnityEngine;

public class workshopController : MonoBehaviour 
{

    private static workshopController instance;

    public enum WorkshopState
    {
        Enhance = 0,
        Fuse,
        Boat
    }

    public WorkshopState _currentState;

    public static workshopController Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

	void OnEnable () 
    {
	    
	}
	
	void OnDisable()
    {
	    
	}

    public void OnItemPressed(TabGeneral tab)
    {
        AudioManager.PlaySound("sfxPick");
        // The cast is unchecked: an id outside 0 to 2 gives an enum value that matches none of the
        // named states.
        ChangeWorkshopState((WorkshopState)tab.MyId);
    }

    public void ChangeWorkshopState(WorkshopState state)
    {
        UIWorkshop ui = transform.GetComponent<UIWorkshop>();
        _currentState = state;

        Debug.Log("Now workshop state is " + _currentState);
    }
}
