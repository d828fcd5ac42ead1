/*
 * At start, reads the stored quest outcome code once and acts on it. A code of 0 reports a failed
 * quest and rechecks common events, while 1 and 2 open the after-quest dialog as a success or a
 * failure; any other code does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class AfterQuestManager : MonoBehaviour {

    int _questSuccess;


    // Use this for initialization
    void Start () {
            _questSuccess = PlayerProgressionData.Instance.QuestSuccess;
            CheckCondition();
    }
    
    void CheckCondition()
    {
        Debug.Log("CHECK CONDITION AFTER QUEST DIALOG " + _questSuccess);
        if (_questSuccess == 0)
        {
            Debug.Log("THIS IS CONDITION WHEN THERE ARE NO QUEST FAILED QUEST FROM AFTER QUEST");
            QuestGenerator.Instance.OnFailedQuest();
            CommonEventManager.Instance.CheckEvent();
		}
        else if(_questSuccess == 1)
        {
            Debug.Log("THIS IS WHEN QUEST IS SUCCESS FAILED QUEST FROM AFTER QUEST SUCCESS");
            // The dialog is keyed by the type returned from the saved current-quest record, which
            // the success and failure branches share.
            int _type = PlayerProgressionData.Instance.LoadCurrentQuestComplete();
            UIAfterQuestDialog.Instance.StartDialog(_type, true);
        }
        else if (_questSuccess == 2)
        {
            Debug.Log("THIS IS WHEN QUEST IS FAILED");
            int _type = PlayerProgressionData.Instance.LoadCurrentQuestComplete();
            UIAfterQuestDialog.Instance.StartDialog(_type, false);
        }
    }

}
