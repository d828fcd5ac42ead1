/*
 * Tab button whose id is its object name with "Tab" removed, so "Tab1" gives 1. Activate swaps the
 * Image sprite between the active and disabled sprites.
 */
using UnityEngine;

public class TabGeneral : MonoBehaviour {
	public Sprite disableTab;
	public Sprite activeTab;

	bool isActive;
	int myId;
	public int MyId{
		get{ return myId;}
	}

	void OnEnable()
	{
		// int.Parse throws if the name without "Tab" is not an integer, for example "TabMain".
		myId = int.Parse(gameObject.transform.gameObject.name.Replace("Tab", string.Empty));
	}

	public void Activate(bool value){
		isActive = value;
		
		Render ();
	}
	
	void Render(){
		if (isActive) {
			GetComponent<UnityEngine.UI.Image>().sprite = activeTab;
		}else{
			GetComponent<UnityEngine.UI.Image>().sprite = disableTab;
		}
	}
}
