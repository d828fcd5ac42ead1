/*
 * Switches between tabs and their windows. Choosing a tab deactivates every tab and window, then
 * activates the chosen tab and the window at index tab.MyId. On enable it collects the child
 * TabGeneral components and opens the one at index _tab, so _tab must be a valid index into that
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMenuController : MonoBehaviour
{
    public GameObject[] MenuWindow;

    List<TabGeneral> tabs;

    public int _tab;

    void OnEnable()
    {
        tabs = new List<TabGeneral>(GetComponentsInChildren<TabGeneral>());
        if (tabs == null)
            return;

        if (tabs.Count == 0)
            return;

        ChooseTab(tabs[_tab]);
    }

    void UnhighlightAll()
    {
        for (int i = 0; i < tabs.Count; i++)
        {
            tabs[i].Activate(false);
        }
    }

    public void ChooseTab(TabGeneral tab)
    {
        UnhighlightAll();
        tab.Activate(true);
        ActivateWindow(tab.MyId);
        AudioManager.PlaySound("sfxSelectionOk");
    }

    void ActivateWindow(int id)
    {
        UnActiveAllWindows();
        MenuWindow[id].SetActive(true);
    }

    void UnActiveAllWindows()
    {
        for (int i = 0; i < MenuWindow.Length; i++)
            MenuWindow[i].SetActive(false);
    }
}
