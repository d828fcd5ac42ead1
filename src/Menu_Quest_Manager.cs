/*
 * Two-tab quest window. Each time it is enabled it collects every TabGeneral child and selects the
 * first one. ChooseTab unhighlights all tabs, highlights the chosen one and shows MainQuest for
 * tab id 0 or SideQuest for id 1. Any other id leaves both hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class Menu_Quest_Manager : MonoBehaviour {

	public GameObject MainQuest;
	public GameObject SideQuest;
	List<TabGeneral> tabs;


	void OnEnable()
	{
		tabs = new List<TabGeneral>(GetComponentsInChildren<TabGeneral>());
		// Needs at least one TabGeneral child, otherwise indexing the empty list throws.
		ChooseTab(tabs[0]);
	}

	void UnhighlightAll(){
		for (int i = 0; i < tabs.Count; i++) {
			tabs[i].Activate(false);
		}
	}

	public void ChooseTab(TabGeneral tab){
		UnhighlightAll();
		tab.Activate(true);
		ActivateWindows(tab.MyId);
	}

	void ActivateWindows(int id){
		UnActiveAllWindows ();
		switch (id) {
		case 0:
			MainQuest.SetActive(true);
			break;
		case 1:
			SideQuest.SetActive(true);
			break;
		default :
			break;
		}
	}

	void UnActiveAllWindows(){
		MainQuest.SetActive(false);
		SideQuest.SetActive(false);
	}
}
