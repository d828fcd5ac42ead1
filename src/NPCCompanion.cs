/*
 * Dresses the companion NPC in the current quest's avatar skin and turns a balloon tap during
 * OceanBegin into a back-to-town popup.
 */
using UnityEngine;



public class NPCCompanion : MonoBehaviour 
{
	public NPCClass _npc;
	public int _state = 0;

    void Start()
    {
        int questid = QuestGenerator.Instance.CurrentQuest;

        // A quest id of 0 or lower leaves the default skin.
        if (questid > 0)
        {
            MainQuestModel.MainQuestClass questItem = MainQuestModel.Instance.GetQuest(questid);

            Debug.Log("avatar = " + questItem._avatarId);

            int avatar_id = questItem._avatarId;
            _npc.SetSkin(avatar_id);
        }
    }
	
	
	
	public void OnClickCompanionBalloon()
	{
		if (GameController._currentGameScene != GameController.GameScene.OceanBegin) {
			return;
		}

		// State 0 raises the back-to-town popup; state 1 and any other value do nothing.
		switch (_state) {
		case 0: //Locked = BAck to town
			Debug.Log("Home button click !");

			EventManager.PopUpEventActionMethod(EventManager.EVENT_POPUP.BACK_TO_TOWN_HOME_BUTTON);

			break;
		case 1:
			break;

		}
	}
    // Update is called once per frame
    void Update()
	{
	
	}
}
