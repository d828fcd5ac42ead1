/*
 * Builds the tk2d quest list and keeps one entry highlighted. On enable it spawns one QuestItem
 * per UIQuestData entry, subscribes to each entry's press event and renders. A press clears every
 * selection, marks the pressed entry and renders all entries again. On disable it unsubscribes
 * from the same entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestItemManager : MonoBehaviour
{
    private List<QuestItem> questItems;
    public QuestItem questItem;
    public Transform itemParent;

    private void Awake()
    {
        questItems = new List<QuestItem>();
    }

    private void OnEnable()
    {
        // Entries are spawned before the loop so it subscribes to the new entries rather than to
        // old recycled ones.
        ShowItems();

        for (int i = 0; i < questItems.Count; i++)
        {
            questItems[i].onItemPressedUpEvent += OnItemPressed;
        }
        Render();
    }

    private void OnDisable()
    {
        for (int i = 0; i < questItems.Count; i++)
        {
            questItems[i].onItemPressedUpEvent -= OnItemPressed;
        }
    }

    public void ShowItems()
    {
        ClearItems();
        questItems = new List<QuestItem>();

        // Uses the pooling helpers on the prefab; entries come from Spawn and go back through
        // Recycle.
        questItem.CreatePool();
        for (int i = 0; i < UIQuestData.Instance.items.Count; i++)
        {
            questItems.Add(questItem.Spawn(Vector3.zero));
            // This name is what each QuestItem parses in Start to find its quest id.
            questItems[i].name = "QuestItem" + i;
            questItems[i].transform.SetParent(itemParent);
            // Entries stack downward 1.1 units apart: entry 0 at y 2.8 and entry 2 at y 0.6.
            questItems[i].transform.localPosition = new Vector3(0.3f, 2.8f - i * 1.1f, -2f);

        }
    }

    private void ClearItems()
    {
        if (questItems.Count > 0)
        {
            foreach (QuestItem q in questItems)
            {
                q.Recycle();
            }
        }
    }

    /// <summary>
    /// Clearing every selection first leaves exactly one entry selected after the press.
    /// </summary>
    private void OnItemPressed(QuestItem questItem)
    {
        UnhighlightAllItems();
        questItem.isSelected = true;
        Render();
    }

    public void Render()
    {
        for (int i = 0; i < questItems.Count; i++)
        {
            questItems[i].Render();
        }
    }

    private void UnhighlightAllItems()
    {
        for (int i = 0; i < questItems.Count; i++)
        {
            questItems[i].isSelected = false;
        }
    }
}
