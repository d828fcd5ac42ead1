/*
 * Hides its DialogFrame child in Awake and keeps a reference to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIQuestDialogue : MonoBehaviour {

	GameObject _container;

	void Awake()
	{
		_container		= transform.FindChild ("DialogFrame").gameObject;
		_container.SetActive (false);

	}


}
