/*
 * Shows the details of one main quest in text fields: the target fish name, fish amount, bait
 * count, time limit, notes and id. At start it shows the quest that QuestGenerator marks as
 * current, and SetData can show any quest by id. It also keeps a local count of fish still needed,
 * which UpdateFish lowers.
 */
using UnityEngine;

using DG.Tweening;

using UnityEngine.UI;

public class QuestDescItem : MonoBehaviour
{
    public Text fishName;
    public Text fishAmount;
    public Text questBait;
    public Text questTime;
    public Text questNotes;

    public Text questTitle;

    public Text questId;

    private bool isActive;

    private int fishLeft;

    private MainQuestModel.MainQuestClass currentQuest;

    private void Start()
    {
        CheckCurrentQuest();
    }

    /// <summary>
    /// A current quest id of 0 means no quest is active, so the title is grayed and no details are
    /// loaded.
    /// </summary>
    void CheckCurrentQuest()
    {
        if (QuestGenerator.Instance.CurrentQuest == 0)
        {
            isActive = false;

            questTitle.color = Color.gray;
        }
        else
        {
            questTitle.color = Color.white;
            currentQuest = MainQuestModel.Instance.GetQuest(QuestGenerator.Instance.CurrentQuest);
            ShowData();
        }
    }

    public void SetData(int id)
    {
        currentQuest = MainQuestModel.Instance.GetQuest(id);
        ShowData();
    }

    void ShowData()
    {
        // The stored quest type is an integer, cast to GameController.QUEST_TYPE to choose how the
        // fish name is shown.
        SetName(currentQuest._fishId, currentQuest._fishSubId, (GameController.QUEST_TYPE)currentQuest._questType);

        fishAmount.text = currentQuest._fishAmount.ToString();
        questBait.text = currentQuest._baitCount.ToString();
        questTime.text = currentQuest._timeDuration + " minutes";
        // Concatenating with an empty string turns null notes into "" before they are shown.
        questNotes.text = string.Empty + currentQuest._devNotes;

        questId.text = "Quest Id = " + currentQuest._questId;

        // Resets the remaining count to the quest's full amount every time details are shown.
        fishLeft = currentQuest._fishAmount;
    }

    private void SetName(int id, int subId, GameController.QUEST_TYPE type)
    {
        // Any quest type not listed here leaves the fish name as it was.
        switch (type)
        {
            case GameController.QUEST_TYPE.FREE_FISING:
                fishName.text = "Fish";
                break;

            case GameController.QUEST_TYPE.FISHING_SPECIFIC_SPECIES:
                fishName.text = FishModel.Instance.GetFishData(id).fishName;
                break;

            case GameController.QUEST_TYPE.FISHING_SPECIFIC_SUB_SPECIES:
                // Sub-species quests need both the fish id and the sub id to find the name.
                fishName.text = FishModel.Instance.GetFishSubData(id, subId).subName;
                break;

            case GameController.QUEST_TYPE.FISHING_AQUARIUM_FISH:
                fishName.text = "Aquarium Fish";
                break;
        }
    }

    public void OnSetQuest()
    {
        isActive = true;
        questTitle.color = Color.white;
    }

    public void UpdateFish(int num)
    {
        // Nothing stops the count from going below zero, and it is not shown on screen.
        fishLeft -= num;
    }

}
