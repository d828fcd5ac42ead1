/*
 * Runs the quest board screen: on enable it loads the quests available at the current event
 * progression, spawns one clickable NPC card per quest and lays the cards out in a scrolling grid.
 * Clicking a card while no quest is running opens the quest dialog for it and hides the other
 * cards. Refusing restores the list, while accepting registers the quest, switches to the fishing
 * site scene and sends an analytics event. Render turns the isShowing state into the dialog, back
 * button, grid alignment and scroll settings. From progression 14 on, only a coming-soon panel is
 * shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestSaloon : MonoBehaviour 
{
    List<int> quests;

    List<UINPCQuest> npcs;
    public UINPCQuest NPC;
    public RectTransform itemsParent;
    public ScrollRect rect;
    public GameObject questDialog;
    public GameObject backButton;
	public GameObject blocker;
	public GridLayoutGroup gridNpc;
	public GameObject dialogComingSoon;

    bool isShowing;

    int idQuest;

    public bool questReqAchieved;

    #region init
    void OnEnable()
    {
		// At progression 14 or above the method returns before subscribing or building cards.
		// OnDisable's unsubscribe then removes nothing, which C# events tolerate.
		if (PlayerProgressionData.Instance.EventProgressionState >= 14) {
			dialogComingSoon.SetActive (true);
			return;
		} else {
			dialogComingSoon.SetActive (false);
		}

        quests = MainQuestModel.Instance.GetAvailableQuest(PlayerProgressionData.Instance.EventProgressionState);
        isShowing = false;

		blocker.SetActive (false);
        backButton.SetActive(true);
        EventManager.onShowNpcQuestTownHallEvent += HandleonShowNpcQuestTownHallEvent;

		// Cards are built here only when no common event is active; otherwise they wait for the
		// NPC-quest event handled below.
		if(!CommonEventManager.Instance.IsEventCommonEventActive ())
			GenerateNPCs();

        Render();
    }

    void OnDisable()
    {
        EventManager.onShowNpcQuestTownHallEvent -= HandleonShowNpcQuestTownHallEvent;
    }

    #endregion

    void HandleonShowNpcQuestTownHallEvent()
    {
        GenerateNPCs();
    }

    #region npc

    void GenerateNPCs()
    {
        // Old cards are destroyed before a new list replaces the reference, so repeated rebuilds
        // don't pile up cards in the grid.
        if (npcs != null)
        {
            RemoveOldItems();
        }

        npcs = new List<UINPCQuest>();
        for (int i = 0; i < quests.Count; i++)
        {
            npcs.Add(NPC.Spawn(Vector3.zero));
            // The name carries the quest id that ChangeData parses back out, so it must be set
            // before ChangeData is called.
            npcs[i].name = "Quest" + quests[i];
            npcs[i].ChangeData();
            npcs[i].transform.SetParent(itemsParent.transform);
            npcs[i].OnClick = HandleonClickNPCEvent;

            npcs[i].transform.localScale = new Vector3(1f, 1f, 1f);
            npcs[i].transform.localPosition = new Vector3(0f, 0f, -1f);
        }

        if (npcs.Count > 1)
        {
			// Each card gets 600 units of width, so three cards make the content 1800 wide; with a
			// single card the width is left unchanged.
			itemsParent.sizeDelta = new Vector2(npcs.Count * 600, itemsParent.sizeDelta.y);
        }
        Render();
    }

    void RemoveOldItems()
    {
        for (int i = 0; i < npcs.Count; i++)
        {
            Destroy(npcs[i].gameObject);
        }
    }

    void HandleonClickNPCEvent(UINPCQuest npcQuest)
    {
        // A nonzero current quest id means a quest is already running, so clicks are ignored until
        // that id is cleared.
        if (QuestGenerator.Instance.CurrentQuest != 0)
        {
            Debug.Log("Current quest is running");
        }
        else
        {
            if (!isShowing)
            {
                Debug.Log("I am clicked " + npcQuest.MyId);
                isShowing = true;
                SetData(npcQuest);
                idQuest = npcQuest.quest._questId;
                Render();
                npcQuest.Render(true);
                npcQuest.OnChoosen(false);

                AudioManager.PlaySound("sfxQuestSelect");

            }
        }
    }

    void SetData(UINPCQuest quest)
    {
        Debug.Log("This is set data quest from quest saloon " + quest.MyId);
        questDialog.GetComponent<QuestDialogItem>().SetData(quest.quest);
    }


    void Render()
    {
        questDialog.SetActive(isShowing);
        backButton.SetActive(!isShowing);
        if (isShowing)
        {
            ShowAllNPC(false);
			gridNpc.childAlignment =TextAnchor.LowerLeft;
			rect.horizontalNormalizedPosition = 0;
			rect.enabled = false;

        }
        else
        {
            ShowAllNPC(true);

            if (npcs == null)
                return;
			// Scrolling is enabled only for more than two cards, which are then right-aligned; two
			// or fewer cards are centred and fixed.
			if (npcs.Count > 2) {

				gridNpc.childAlignment = TextAnchor.LowerRight;
				rect.enabled = true;
			}
			else {
				gridNpc.childAlignment = TextAnchor.LowerCenter;
				rect.enabled = false;
			}
        }
    }

    void ShowAllNPC(bool set)
    {
        if (npcs == null)
            return;
        for (int i = 0; i < npcs.Count; i++)
        {
            npcs[i].Render(set);
            npcs[i].OnChoosen(true);
        }
    }

    void CheckNPCOpenQuest()
    {

        Debug.Log("CHECK QUEST OPEN TOTAL " + quests.Count);
        for (int i = 0; i < quests.Count; i++)
        {
            MainQuestModel.MainQuestClass currentData = MainQuestModel.Instance.GetQuest(quests[i]);

                Debug.Log("CHECK NPC QUEST NOW IS " + currentData._avatarId );
                Debug.Log("SHOULD HAVE UNLOCKED NPC " + currentData._avatarId );
        }
    }

    #endregion  

    #region button

    public void OnRefuseClick()
    {
        isShowing = false;
        Render();

        AudioManager.PlaySound("sfxBack");
        backButton.SetActive(true);
    }

    public void OnAcceptClick()
    {
        backButton.SetActive(true);

        if (QuestGenerator.Instance.CurrentQuest == 0)
        {
            Debug.Log("QUEST ID NOW IS " + idQuest);
            isShowing = false;
            Render();

			//Check if Quest Id = Last Select Quest Id
			var isRetry = false;
			// A retry means accepting the same quest id the generator last recorded as selected;
			// this flag is sent with the analytics event.
			if(idQuest == QuestGenerator.Instance._lastQuestSelect){
				isRetry = true;
			}

            QuestGenerator.Instance.AddCurrentQuest(idQuest);

            Debug.Log("ADD CURRENT QUEST FROM QUEST SALOON TO " + idQuest);

            AudioManager.PlaySound("sfxConfirmation");

            EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_FishingSite);


			//get Quest Id
			var questId = MainQuestModel.Instance.GetQuest(idQuest);


			AnalyticsEventManager.Instance.SendAnalytics("Initiate_quest", new Dictionary<string, object>{
				{"Quest_name", idQuest.ToString()},
				{"Is_a_retry", isRetry}			
			});

        }
        else
        {
            Debug.Log("You already taken a quest, you can't taken more");
        }
    }

   

    public void UpdateFishAmount(int num)
    {
     

    }

  
    #endregion
}
