/*
 * Fills a quest dialog panel from one quest record and steps the player through its pages. SetData
 * first runs CheckRequirement, which sets the shared _achieved flag. It then picks the story text,
 * shows or hides each reward, sizes the story for scrolling and fills in the fish request.
 * OnButtonClick reads _achieved and the private page counter: it moves from page 0 to page 1, then
 * hands acceptance to the saloon. Render shows the window that matches page.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Linq;
using UnityEngine.UI;
using System;


public class QuestDialogItem : MonoBehaviour
{
    public Text npcName, dialog, story;

    public GameObject frameStory;

    public Text goldReward, expReward, pearlReward;

    public GameObject pearlImage, goldImage;

    public Image nextButton;

    public GameObject scrollBar;



    

    /// <summary>
    /// Menampilkan rekues quest
    /// </summary>
    public Image fishSprite;
    public Text fishNum;
    public Text timeText;
    public Text baitNum;
    public Text fishName;
    public Text locationInput;
    public List<GameObject> rewards;







    public Text btnText;

    public List<GameObject> windows;
    public QuestSaloon saloon;



    /// <summary>
    /// Index of the visible window. OnEnable resets it to 0 and OnButtonClick advances it.
    /// </summary>
    private int page;



    /// <summary>
    /// Set by CheckRequirement. When false, the next button is grayed and clicks do nothing.
    /// </summary>
    public bool _achieved;
    public GameObject refuseBtn;

    public void SetData(MainQuestModel.MainQuestClass quest)
    {
        // The NPC lookup must return data for _avatarId, since .name is read from it directly.
        npcName.text = NPCQuestModel.Instance.GetNPCData(quest._avatarId).name;

        // CheckRequirement must run before the branch below, because that branch reads the
        // _achieved value it writes.
        bool check = CheckRequirement(quest);

        // The achieved dialog is shown only when a rod requirement exists and is met. A quest with
        // requirement NONE always shows _story.
        if (check)
        {
            if (_achieved)
            {
                story.text = quest._questRequirementAchievedDialog;
            }
            else
            {
                story.text = quest._story;
            }
        }
        else
        {
            story.text = quest._story;
        }

        Debug.Log("REWARD GOLD = " + quest._rewardGold + " , REWARD PEARL = " + quest._rewardPearl);
        // A zero reward hides both its number and its icon instead of showing "0".
        if(quest._rewardGold == 0)
        {
            goldReward.gameObject.SetActive(false);
            goldImage.SetActive(false);


        }
        else
        {
            goldReward.gameObject.SetActive(true);
            goldImage.SetActive(true);
            goldReward.text = quest._rewardGold.ToString();
        }
        expReward.text =  quest._rewardExp.ToString();

        if(quest._rewardPearl == 0)
        {
            pearlReward.gameObject.SetActive(false);
            pearlImage.SetActive(false);
        }
        else
        {
            pearlReward.gameObject.SetActive(true);
            pearlImage.SetActive(true);
            pearlReward.text = quest._rewardPearl.ToString();
        }
        Debug.Log("FRAME STORY HEIGHT IS " + frameStory.GetComponent<RectTransform>().sizeDelta.y);
        Debug.Log("STORY HEIGHT IS " + story.preferredHeight);
        // Runs after story.text is set, because it measures the new text's preferredHeight.
        CheckScroll();
        ShowRequirement(quest);
        Render();
        RenderButton();


    }

    void CheckScroll()
    {
        // If the text is taller than the frame, the text rect is grown to its full height so the
        // ScrollRect can scroll it. Otherwise scrolling is turned off.
        if (story.preferredHeight > frameStory.GetComponent<RectTransform>().sizeDelta.y)
        {
            story.rectTransform.sizeDelta = new Vector2(story.rectTransform.sizeDelta.x, story.preferredHeight);
            scrollBar.SetActive(true);
            frameStory.GetComponent<ScrollRect>().enabled = true;
        }
        else
        {
            scrollBar.SetActive(false);
            frameStory.GetComponent<ScrollRect>().enabled = false;
        }

    }

    /// <summary>
    /// Returns whether the quest has a rod requirement, not whether it is met. The result is stored
    /// in _achieved.
    /// </summary>
    bool CheckRequirement(MainQuestModel.MainQuestClass quest)
    {
        if (quest._questRequirement != "NONE")
        {
            // The requirement is read as type-level. For example, "X-3" gives rodType "X" and
            // rodLevel 3. A value with no '-' or a non-numeric level throws here.
            string[] req = quest._questRequirement.Split('-');
            string rodType = req[0];
            int rodLevel = int.Parse(req[1]);
            Debug.Log("Quest req is rod " + rodType + ", level " + rodLevel);
            _achieved = InventoryRodData.Instance.CheckRequirementRod(rodType, rodLevel);


           
            return true;
        }

        else
        {
            // With no requirement, the quest counts as achieved straight away.
            _achieved = true;
            return false;
        }
    }

    private void OnEnable()
    {
        // Each time the panel opens, it goes back to the first page.
        page = 0;
        refuseBtn.SetActive(true);
        Render();
    }

    public void OnButtonClick()
    {
        Debug.Log("THIS IS BUTTON CLICK WITH CONDITION ACHIEVED " + _achieved);
        if (!_achieved)
        {
            return;
        }

        else
        {
            // Page 0 moves on to page 1. On page 1, page stays the same and the saloon handles
            // acceptance, so Render redraws the same window.
            if (page == 0)
            {
                AudioManager.PlaySound("sfxNext");
                page++;

            }
            else
            {
                AudioManager.PlaySound("sfxSelectionOk");

                saloon.OnAcceptClick();
            }
            Render();
        }
    }


    private void RenderButton()
    {
        Debug.Log("THIS IS RENDER BUTTON WITH ACHIEVED " + _achieved);
        if (_achieved)
        {
            // Only the tint changes. The button still takes clicks, which OnButtonClick ignores
            // while _achieved is false.
            nextButton.color = Color.white;
        }
        else
        {
            nextButton.color = Color.gray;
        }
    }

    void ShowRequirement(MainQuestModel.MainQuestClass quest)
    {
        // A fish id of 0 shows a fixed sprite with a brown tint, not a specific fish.
        if (quest._fishId == 0)
        {
            fishSprite.sprite = Resources.Load<Sprite>("Assets/Fishes/Textures/ui_angry_fish_01");
            fishSprite.color = new Color(0.35f, 0.19f, 0.14f);
        }
        else
        {
            fishSprite.color = Color.white;
            // The path is built from id and sub id, for example id 5 and sub id 2 give
            // "Assets/Textures/Fish/5-2".
            fishSprite.sprite = Resources.Load<Sprite>("Assets/Textures/Fish/" + quest._fishId + "-" + quest._fishSubId);
        }
        fishNum.text = quest._fishAmount.ToString() + "X";

        switch ((GameController.FISHING_MODE)quest._fishingMode)
        {
            case GameController.FISHING_MODE.FISHING_INF_BAIT_TIME:
                timeText.text = "-";
                baitNum.text = "-";
                break;
            case GameController.FISHING_MODE.FISHING_W_BAIT:
                timeText.text = "-";
                baitNum.text = quest._baitCount.ToString();
                break;
            case GameController.FISHING_MODE.FISHING_W_TIME:
                // The duration is shown as whole minutes, so 3 becomes "3:00".
                timeText.text = quest._timeDuration.ToString() + ":00";
                baitNum.text = "-";
                break;
            case GameController.FISHING_MODE.FISHING_W_TIME_BAIT:
                timeText.text = quest._timeDuration.ToString() + ":00";
                baitNum.text = quest._baitCount.ToString();
                break;
            case GameController.FISHING_MODE.FISHING_FREE_MODE:
                timeText.text = "10:00";
                baitNum.text = "10";
                break;
        }

        fishName.text = quest._desc.ToString();

        string location = LocationModel.Instance.GetLocsData(quest._fishLocation).locName;
        locationInput.text = location;
    }

    void Render()
    {
        // A page value outside 0 to 2 leaves the windows as they are. Page 2 needs at least three
        // entries in windows.
        switch (page)
        {
            case 0:
                UnActivateAll();
                windows[0].SetActive(true);
                btnText.text = "NEXT";

                break;
            case 1:
                UnActivateAll();
                windows[1].SetActive(true);
                btnText.text = "ACCEPT";


                break;
            case 2:
                UnActivateAll();
                windows[2].SetActive(true);
                btnText.text = "ACCEPT";

                break;

        }
    }

    /// <summary>
    /// Hides every window so that Render can then turn on exactly one.
    /// </summary>
    void UnActivateAll()
    {
        for (int i = 0; i < windows.Count; i++)
        {
            windows[i].SetActive(false);
        }
    }
}
