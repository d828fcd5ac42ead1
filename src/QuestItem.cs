/*
 * Displays one entry in the tk2d quest list and reports presses to its listeners. It finds its
 * quest id from its GameObject name, fills its title, short catch text and NPC portrait from
 * UIQuestData, and swaps its frame sprite when selected. When selected it also asks
 * QuestDescription to show its details.
 */
using UnityEngine;

public class QuestItem : MonoBehaviour
{

    public tk2dSlicedSprite Frame;
    public tk2dTextMesh Title;
    public tk2dTextMesh shortDesc;
    public tk2dSprite npcSprite;

    public bool isSelected;

    private QuestModel.QuestStructure item;
    private int myId;
    public int MyId { get { return myId; } }

    public delegate void QuestItemHandler(QuestItem questItem);
    /// <summary>
    /// Starting with an empty delegate means raising the event needs no null check when nobody is
    /// subscribed.
    /// </summary>
    public event QuestItemHandler onItemPressedUpEvent = delegate { };

    private tk2dUIItem button = null;

    private void Awake()
    {
        // The button is cached in Awake because OnEnable uses it to subscribe.
        button = GetComponent<tk2dUIItem>();
    }

    private void Start()
    {
        // A GameObject named "QuestItem3" gives id 3. QuestItemManager sets this name right after
        // spawning, before Start runs.
        myId = int.Parse(name.Replace("QuestItem", string.Empty));
        item = UIQuestData.Instance.GetQuestData(myId);

        Title.text = item.title;
        // The short description has the form "Catch <amount> <fish>".
        shortDesc.text = "Catch " + UIQuestData.Instance.GetPlayerQuest(myId).fishAmount + " " + UIQuestData.Instance.GetPlayerQuest(myId).questFish;

        npcSprite.SetSprite("ui_quest_potrait_" + UIQuestData.Instance.GetPlayerQuest(myId).npcName);
    }

    private void OnEnable()
    {
        button.OnReleaseUIItem += OnButtonPressed;
    }
    private void OnDisable()
    {
        button.OnReleaseUIItem -= OnButtonPressed;
    }

    private void OnButtonPressed(tk2dUIItem item)
    {
        onItemPressedUpEvent(this);
    }

    public void Render()
    {
        RenderHighlight();
    }

    private void RenderHighlight()
    {
        // Only the selected entry redraws the description panel, so rendering the whole list
        // updates it once.
        if (isSelected)
        {
            Frame.SetSprite("ui_quest_small_windows_01");
            QuestDescription.Instance.Render(myId);
        }
        else
        {
            Frame.SetSprite("ui_quest_small_windows_02");
        }
    }

}
