/*
 * Quest description window exposed as a static instance. Showing and hiding play animator states,
 * and the exit collider is enabled only when the window opens outside a quest. OnUpdateQuest
 * passes a number on to the description item.
 */
using UnityEngine;

public class UIQuestDesc : MonoBehaviour
{
    public static UIQuestDesc Instance { get { return _instance; } }
    private static UIQuestDesc _instance;

    public GameObject exitCollider;
    public QuestDescItem descItem;

    private Animator showWindow;

    private void Awake()
    {
        // Set in Awake; if several of these exist, the last one to wake becomes Instance.
        _instance = this;
        showWindow = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        exitCollider.SetActive(false);
    }

    public void ShowQuestDesc(bool inQuest)
    {
        Debug.Log("Show Quest Desc");
        showWindow.Play("QuestShowOn");
        if (inQuest)
        {
            exitCollider.SetActive(false);
        }
        else
        {
            exitCollider.SetActive(true);
        }
    }

    public void HideQuestDesc()
    {
        showWindow.Play("QuestShowOff");
        Debug.Log("Show off quest desc");
        exitCollider.SetActive(false);
    }

    public void OnUpdateQuest(int num)
    {
        descItem.UpdateFish(num);
    }

    public void OnButtonPressed()
    {
        // Opens only when the current quest number is above 0.
        if (QuestGenerator.Instance.CurrentQuest <= 0) return;
        ShowQuestDesc(false);
    }

    public void OnButtonBack()
    {
        HideQuestDesc();
    }
}
