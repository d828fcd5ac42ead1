/*
 * Controls town NPC animation and music. In the Town level only, it creates a pool for the NPC
 * prefab. SetPartyMode toggles between normal and party town: it switches the music and changes
 * the animation of every NPCClass in the scene. GetTownStateAnimation picks a random state from
 * the set for the current mode, GetState turns a numeric id into a state, and GetAnimation turns a
 * state into a clip name.
 */
using UnityEngine;

public class NPCManager : MonoBehaviour
{
	
	public NPCClass _NPCPrefab;
	
	public NPCSpriteCollection[] _myNPCSpriteCollection;
	/// <summary>
	/// Starts false; only SetPartyMode changes it, and it decides which set GetTownStateAnimation
	/// draws from.
	/// </summary>
	private bool _isPartyTown;

	public enum NPCTYPE
	{
		MAIN_NPC,
		RANDOM_NPC,
		PLAYER,
		COMPANION
	}

	public enum NPCState
	{
		ANIM_IDLE,
		ANIM_IDLE_LOOP,
		ANIM_WALK,
		ANIM_RUN,
		ANIM_FALL,
		ANIM_HAPPY,
		ANIM_HAPPY_2,
		ANIM_SAD,
		ANIM_SMILE_AND_WAVE
	}


	public const string ANIM_IDLE				="idle";
	public const string ANIM_IDLE_LOOP			="idle_loop";
	public const string ANIM_WALK				="walk";
	public const string ANIM_RUN				="run";
	public const string ANIM_FALL				="fall";
	public const string ANIM_HAPPY				="happy";
	public const string ANIM_HAPPY_2			="happy_02";
	public const string ANIM_SAD				="sad";
	public const string ANIM_SMILE_AND_WAVE		="smile_and_wave";
	
	
	/// <summary>
	/// Random picks come from these sets: three states for the normal town and five for the party
	/// town.
	/// </summary>
	private NPCState[] _idleTown  = { NPCState.ANIM_WALK,NPCState.ANIM_RUN,NPCState.ANIM_IDLE};
	private NPCState[] _partyTown = { NPCState.ANIM_WALK,NPCState.ANIM_RUN,NPCState.ANIM_HAPPY,NPCState.ANIM_HAPPY_2,NPCState.ANIM_SMILE_AND_WAVE};
	
	private static NPCManager _instance;
	public static NPCManager Instance { get { return _instance; } }
	
	public float _bottom = -2.672f;
	public float _zpos = 7.0f;
	
	private void Awake ()
	{
		_instance = this;
		
		// The NPC pool is created only in the Town level; in other levels no pool exists.
		if(Application.loadedLevelName == "Town")
			ObjectPoolExtensions.CreatePool(_NPCPrefab);
	}
	
	private void OnEnable ()
	{
		
	}
	
	private void OnDisable ()
	{

	}
	
	private void Start ()
	{
	}
	
	/// <summary>
	/// Toggles party mode and returns the new value. Turning it on plays party music and calls
	/// ResetAnimation on every NPCClass that FindObjectsOfType returns; turning it off plays town
	/// music and sets all of them to the sad animation.
	/// </summary>
	public bool SetPartyMode ()
	{	
		if(!_isPartyTown)
		{	
			AudioManager.PlayMusic("msxParty");
			_isPartyTown = true;
			NPCClass[] npcArr = (NPCClass[])FindObjectsOfType(typeof(NPCClass));
			for (int i = 0; i < npcArr.Length; i++) 
			{	
				npcArr[i].ResetAnimation();
			}		
			
			return _isPartyTown;
		}
		else
		{	
			AudioManager.PlayMusic("msxFishingTown");
			_isPartyTown = false;
			NPCClass[] npcArr = (NPCClass[])FindObjectsOfType(typeof(NPCClass));
			for (int i = 0; i < npcArr.Length; i++) 
			{
				npcArr[i].SetAnimation(NPCState.ANIM_SAD);
			}
			
			return _isPartyTown;
		}
		
	}
	
	public NPCState GetTownStateAnimation()
	{
		if(!_isPartyTown)
		{
			// Random.Range with int arguments excludes the maximum, so the index always falls
			// between 0 and Length - 1.
			return _idleTown[Random.Range(0,_idleTown.Length)];
		}
		else
			return _partyTown[Random.Range(0,_partyTown.Length)];
	}
	
	/// <summary>
	/// The ids follow their own order, not the enum's: id 1 gives ANIM_WALK, while enum value 1 is
	/// ANIM_IDLE_LOOP. Negative ids and ids above 8 fall back to ANIM_WALK.
	/// </summary>
	public NPCState GetState(int stateID)
	{
		switch(stateID)
		{
		case 0:
			return NPCState.ANIM_IDLE;
		case 1:
			return NPCState.ANIM_WALK;
		case 2:
			return NPCState.ANIM_RUN;
		case 3:
			return NPCState.ANIM_HAPPY;
		case 4:
			return NPCState.ANIM_HAPPY_2;
		case 5:
			return NPCState.ANIM_SMILE_AND_WAVE;
		case 6:
			return NPCState.ANIM_SAD;
		case 7:
			return NPCState.ANIM_FALL;
		case 8:
			return NPCState.ANIM_IDLE_LOOP;
		default:
			return NPCState.ANIM_WALK;
		}
	}
	
	/// <summary>
	/// Each enum value has its own case, so the default clip name is returned only for values cast
	/// from outside the enum.
	/// </summary>
	public string GetAnimation(NPCState state)
	{
		switch(state)
		{
		case NPCState.ANIM_IDLE:
			return ANIM_IDLE;
		case NPCState.ANIM_IDLE_LOOP:
			return ANIM_IDLE_LOOP;
		case NPCState.ANIM_HAPPY:
			return ANIM_HAPPY;
		case NPCState.ANIM_HAPPY_2:
			return ANIM_HAPPY_2;
		case NPCState.ANIM_FALL:
			return ANIM_FALL;
		case NPCState.ANIM_RUN:
			return ANIM_RUN;
		case NPCState.ANIM_WALK:
			return ANIM_WALK;
		case NPCState.ANIM_SAD:
			return ANIM_SAD;
		case NPCState.ANIM_SMILE_AND_WAVE:
			return ANIM_SMILE_AND_WAVE;
		default:
			return ANIM_IDLE_LOOP;
		}
		
	}
}
