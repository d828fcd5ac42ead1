/*
 * Keeps a singleton list of rod entries and their selection state. Pressing an entry clears every
 * other selection first, so at most one tracked entry stays selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryItemManager : MonoBehaviour 
{
    private static InventoryItemManager instance;
	private List<RodItem> rodItem = new List<RodItem>();
    public RodItem rod;
    public Transform parent;

    public static InventoryItemManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
        rod.CreatePool();
    }

    void OnEnable() {

        ShowRodItem();
    }

    /// <summary>
    /// On every disable the entries are destroyed and the list is emptied, so each enable starts
    /// from an empty list.
    /// </summary>
    void OnDisable()
    {
		for( int i = 0; i < rodItem.Count; i++ )
		{
			Destroy (rodItem[i].gameObject);
		}
		rodItem.Clear ();
    }

    void ShowRodItem()
    {
		
    }

    void Render()
    {
		
    }

	private void UnhighlightAllItems()
    {
		for( int i = 0; i < rodItem.Count; i++ )
		{
			rodItem[i].isSelected = false;
		}
    }

    private void OnItemPressed(RodItem item)
    {
        UnhighlightAllItems();
        item.isSelected = true;

        Render();
    }
}
