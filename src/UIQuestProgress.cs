/*
 * Quest progress popup exposed as a static instance. At Start it loads the current quest's number,
 * description, NPC portrait and required fish count. ShowQuestProgress updates the counter or
 * replaces it with the completed marker, plays the window-in animation and hides the popup again
 * five seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIQuestProgress : MonoBehaviour
{
    public static UIQuestProgress Instance { get { return _instance; } }
    private static UIQuestProgress _instance;

    public Image npcSprite;
    public Text questTitle;
    public Text questDesc;
    public Text questProgress;
    public GameObject completed;

    private Animator showWindow;
    private int currentQuest;
    private int totalAmount;

    void Awake()
    {
        _instance = this;
        showWindow = GetComponent<Animator>();
    }

    void OnEnable()
    {
        completed.SetActive(false);
    }

    void Start()
    {
        ShowQuestData();
    }

    public void ShowQuestData()
    {
        currentQuest = QuestGenerator.Instance.CurrentQuest;
        MainQuestModel.MainQuestClass questData = MainQuestModel.Instance.GetQuest(currentQuest);

        questTitle.text = "Quest "+ questData._questId;
        questDesc.text = questData._desc;

        npcSprite.sprite = Resources.Load<Sprite>("Assets/Textures/NPC/ui_quest_" + questData._avatarId);

        totalAmount = questData._fishAmount;
        // The counter starts at zero, and totalAmount is kept for later updates.
        questProgress.text = "0/" + totalAmount.ToString();
    }

    public void ShowQuestProgress(bool complete, int amount)
    {        
        if (complete)
        {
            // Once the quest is complete, the counter object is hidden instead of updated.
            questProgress.gameObject.SetActive(false);
            completed.SetActive(true);
        }
        else
        {
            // With amount 3 and totalAmount 10 this shows "3/10".
            questProgress.text = amount.ToString() + "/" + totalAmount.ToString();            
            Debug.Log("Total amount " + totalAmount);
        }
        Debug.Log("Progress " + amount.ToString() + "/" + totalAmount.ToString());
        Debug.Log("Animate Quest progress ANOANOANONAOANONAOANOAOANONAONAONAONAOANONAONOANDONASODNAOSDNASODNOASDNOASNDOASNDONAS");
        showWindow.Play("WindowsIn");
        // Invoke finds HideQuestProgress by its name, so renaming that method stops the popup from
        // closing; each call schedules its own hide.
        Invoke("HideQuestProgress", 5f);
    }

    void HideQuestProgress()
    {
        showWindow.Play("WindowsOut");
        Debug.Log("Hide Quest progress ANOANOANONAOANONAOANOAOANONAONAONAONAOANONAONOANDONASODNAOSDNASODNOASDNOASNDOASNDONAS");        
    }
}
