/*
 * Starts a QTA mini-game whenever EventManager raises its start event, and listens only while this
 * component is enabled. The handler maps each battle mode to one slot in _prefabList and
 * instantiates that prefab at the fixed position (-80, 256, 0). Only the double-tap-and-swipe game
 * is also started by a call after it is created. A mode not named in the switch spawns nothing.
 */
using UnityEngine;

public class QTAManager : MonoBehaviour {

	public GameObject[] _prefabList;


	void Awake()
	{

	}

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps the handler registered only while
		// the manager is enabled.
		EventManager.onStartQTAMiniGameEvent += HandleonStartQTAMiniGameEvent;
	}
	void OnDisable()
	{
		EventManager.onStartQTAMiniGameEvent -= HandleonStartQTAMiniGameEvent;
	}
	// Use this for initialization
	void Start () {

	}

	void HandleonStartQTAMiniGameEvent (BattleSystem.BattleMode battleType,int level)
	{

		// QTA_GESTURE, QTA_TILTING and QTA_FLIP_FISH all reach StartMiniGameGesture and so spawn
		// the same prefab, slot 5.
		switch(battleType)
		{
			case BattleSystem.BattleMode.QTA_HOOK_FISH:
			StartGameplayA();
			break;
			case BattleSystem.BattleMode.QTA_TAP_SEQUENCE:
			StartGameplayB();
			break;
			case BattleSystem.BattleMode.QTA_SWIPE_SEQUENCE:
			StartGameplayC();
			break;
			case BattleSystem.BattleMode.QTA_FILL_THE_GAUGE:
			StartGameplayD();
			break;
			case BattleSystem.BattleMode.QTA_DOUBLE_TAP_N_SWIPE:
			StartGameplayE();
			break;
			case BattleSystem.BattleMode.QTA_GESTURE:
			StartMiniGameGesture();
			break;

			case BattleSystem.BattleMode.QTA_HARPOON:
			StartMiniHarpoon();
			break;

		case BattleSystem.BattleMode.QTA_CLEAN_UP:
			StartMiniCleanUp();
			break;

		case BattleSystem.BattleMode.QTA_FLICK_FISH:
			StartMiniGameFlickFish();
			break;

		case BattleSystem.BattleMode.QTA_MOVING_TAP:
			StartMiniGameMovingTap();
			break;

		case BattleSystem.BattleMode.QTA_SPINNING:
			StartMiniGameSpinning();
			break;

		case BattleSystem.BattleMode.QTA_SHAKE:
			StartMiniGameShake();
			break;

		case BattleSystem.BattleMode.QTA_TILTING:
			StartMiniGameGesture();
			break;

		case BattleSystem.BattleMode.QTA_RYTHM_TAP:
			StartMiniGameRythTap();
			break;

		case BattleSystem.BattleMode.QTA_FLIP_FISH:
			StartMiniGameGesture();
			break;

		case BattleSystem.BattleMode.QTA_TAGGING:
			StartMiniGameTagging();
			break;

		case BattleSystem.BattleMode.QTA_DEFENSE_FLICK:
			StartMiniGameDefenseFlick();
			break;


		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	void StartGameplayA()
	{
		Instantiate(_prefabList[0],new Vector3(-80,256,0),new Quaternion()); 
	}

	void StartGameplayB()
	{
		Instantiate(_prefabList[1],new Vector3(-80,256,0),new Quaternion()); 
	}

	void StartGameplayC()
	{
		Instantiate(_prefabList[2],new Vector3(-80,256,0),new Quaternion()); 
	}

	void StartGameplayD()
	{
		Instantiate(_prefabList[3],new Vector3(-80,256,0),new Quaternion()); 
	}


	void StartGameplayE()
	{
		GameObject g = Instantiate(_prefabList[4],new Vector3(-80,256,0),new Quaternion()) as GameObject;
		// The new object's QTA_DoubleTap_n_Swipe is started right away with 0; the prefab must
		// carry that component, or GetComponent returns null and this call fails.
		g.GetComponent<QTA_DoubleTap_n_Swipe>().StartQTA(0);
	}

	void StartMiniGameGesture()
	{
		GameObject g = Instantiate(_prefabList[5],new Vector3(-80,256,0),new Quaternion()) as GameObject;
	}

	void StartMiniHarpoon()
	{
		GameObject g = Instantiate(_prefabList[6],new Vector3(-80,256,0),new Quaternion()) as GameObject;
	}

	void StartMiniCleanUp()
	{
		GameObject g = Instantiate(_prefabList[7],new Vector3(-80,256,0),new Quaternion()) as GameObject;
	}

	void StartMiniGameFlickFish()
	{
		GameObject g = Instantiate(_prefabList[8],new Vector3(-80,256,0),new Quaternion()) as GameObject;
	}



	void StartMiniGameMovingTap()
	{
		GameObject g = Instantiate(_prefabList[9],new Vector3(-80,256,0),new Quaternion()) as GameObject;
	}


	void StartMiniGameSpinning()
	{
		GameObject g = Instantiate(_prefabList[10],new Vector3(-80,256,0),new Quaternion()) as GameObject;
	}

	void StartMiniGameShake()
	{
		GameObject g = Instantiate(_prefabList[11],new Vector3(-80,256,0),new Quaternion()) as GameObject;
	}

	void StartMiniGameRythTap()
	{
		// Slot 17 is the highest index used, so _prefabList needs at least 18 entries, or this
		// line throws IndexOutOfRangeException.
		GameObject g = Instantiate(_prefabList[17],new Vector3(-80,256,0),new Quaternion()) as GameObject;
	}

	void StartMiniGameTagging()
	{
		GameObject g = Instantiate(_prefabList[15],new Vector3(-80,256,0),new Quaternion()) as GameObject;
	}

	void StartMiniGameDefenseFlick()
	{
		GameObject g = Instantiate(_prefabList[16],new Vector3(-80,256,0),new Quaternion()) as GameObject;
	}


}
