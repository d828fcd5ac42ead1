/*
 * Shrinks this button by 0.1 in x and y each time it is pressed; this class never restores the
 * scale.
 */
using UnityEngine;

public class UIMenuButton : MonoBehaviour {
	private tk2dUIItem button;
	private void Awake(){
		button = GetComponent<tk2dUIItem> ();
	}

	private void OnEnable(){
		// The handler is attached on enable and removed on disable.
		button.OnDown += ButtonDown;
	}
	private void ButtonDown(){
		transform.localScale -= (new Vector3(0.1f,0.1f,0));
		Debug.Log ("Pressseeed");
	}
	private void OnDisable(){
		button.OnDown -= ButtonDown;
	}
}
