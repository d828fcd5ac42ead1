/*
 * Steps through a quest's rewards as a three-stage sequence kept in counter: stage 1 shows pearl
 * and gold or gold alone, stage 2 a newly unlocked location and stage 3 a newly unlocked site. The
 * public ToNextReward advances the stage, and stages with nothing unlocked call it themselves.
 * After stage 3, control passes to the common event manager along with the special flag.
 */
using UnityEngine;

public class QuestRewardManager : MonoBehaviour {

    int counter;

    MainQuestModel.MainQuestClass quest;

    bool specialCase;

    public void StartShowingReward(int questId, bool special)
    {
        counter = 1;
        quest = MainQuestModel.Instance.GetQuest(questId);

        specialCase = special;
        CheckQuestReward();
    }

    void CheckQuestReward()
    {
        switch (counter)
        {
            case 1:
                if (quest._rewardPearl > 0)
                {
                    UIRewards.Instance.ShowRewardPearl(quest._rewardPearl, quest._rewardGold);
                }
                else
                {
                    UIRewards.Instance.ShowRewardGold(quest._rewardGold);
                }

                break;
            case 2:
                if (PlayerProgressionData.Instance._locUnlocked)
                {
                    UIUnlockLocation.Instance.UnlockLocation(PlayerProgressionData.Instance.LastLoc);
                }
                else
                {
                    ToNextReward();
                }

                break;
            case 3:
                if (PlayerProgressionData.Instance._siteUnlocked)
                {
                    UIUnlockSite.Instance.UnlockSite(PlayerProgressionData.Instance.LastSite);
                }
                else
                {
                    ToNextReward();
                }

                break;
            default : break;

        }
    }

    public void ToNextReward()
    {
        // Example: at counter 3 no stage remains, so the sequence ends instead of moving to 4.
        if (counter < 3)
        {
            counter++;
            CheckQuestReward();
        }
        else
        {
            CommonEventManager.Instance.FinishShowReward(specialCase);
        }
    }
}
