/*
 * Sizes a horizontal scroll area's content to fit its quest NPC entries and can jump the view back
 * to the left edge.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NpcClick : MonoBehaviour 
{
    ScrollRect scroll;
    public RectTransform parents;
    List<UINPCQuest> npcs;

    public void Start()
    {
        scroll = GetComponent<ScrollRect>();
    }

    
    /// <summary>
    /// The width is 500 units per child UINPCQuest component, so three entries give a width of
    /// 1500, and the height is kept.
    /// </summary>
    public void Refresh()
    {
        npcs= new List<UINPCQuest>(GetComponentsInChildren<UINPCQuest>());
        parents.sizeDelta = new Vector2(npcs.Count * 500, parents.sizeDelta.y);
        Debug.Log("Size x now = " + parents.sizeDelta.x);
    }

    public void OnClick()
    {
        // A normalized position of 0 is the left edge of the horizontal scroll range.
        scroll.horizontalNormalizedPosition = 0;
    }
}
