/*
 * Holds an inspector-set array of tutorial items and a multiline note.
 */
using UnityEngine;

public class TutorialItems : MonoBehaviour {
	public OceanEventManager.TutorialItem[] _items;
	[Multiline]
	public string snote = string.Empty;
}
