/*
 * On click, switches to bait fishing and registers a fixed quest using this object's _gameMode,
 * bait and time. It then refreshes the quest icon and, 0.1 seconds later, advances quest types 3
 * and 4, spends one fuel and loads the Ocean scene.
 */
using UnityEngine;
using System.Collections;

public class QuestDummy : MonoBehaviour {

	public GameController.FISHING_MODE _gameMode;
	public int bait = 5;
	public int time = 1000;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnCLick(){
		EventManager.ChangeGameModeMethod(GameController.FISHING_MODE.FISHING_W_BAIT);
		Debug.Log("Play button is pressed");
		System.GC.Collect();
		
		AudioManager.PlaySound("sfxPlay");


		// The quest's first four arguments are fixed literals. Only the mode, bait and time come
		// from the inspector fields.
		UIQuestData.Instance.AddNewQuest(100, "Widya", "Sardine", 2, (int)_gameMode,bait,time);

		QuestIconItemManager.Instance.UpdateQuestIcon();


		StartCoroutine(PerformPlay());

	}

	IEnumerator PerformPlay()
	{
		yield return new WaitForSeconds(0.1f);
		QuestEventManager.UpdateQuestMethods(QuestEventManager.QuestType.Type3,1);
		QuestEventManager.UpdateQuestMethods(QuestEventManager.QuestType.Type4,1);
		PlayerProgressionData.Instance.SubstractFuel(1);
		
		// The game scene value is set before the load request, so code that checks it sees
		// OceanInGame as soon as Ocean loads.
		GameController.SetGameScene = GameController.GameScene.OceanInGame;
		EventManager.StartLoadLevelMethod("Ocean");
	}
	
	// Update is called once per frame
	void Update () {
	      
	}
}
