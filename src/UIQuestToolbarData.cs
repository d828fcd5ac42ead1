/*
 * Holds the selection state for toolbar entries, starting with ids 0 and 1, which are created in
 * Awake and reached through the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIQuestToolbarData : MonoBehaviour
{
	static UIQuestToolbarData _instance;
	public List<ToolbarQuest> items;
	
	public class ToolbarQuest
	{
		public int toolbarId;
		public bool isSelected;
		

		public ToolbarQuest(int id)
		{
			toolbarId = id;
            isSelected = false;

		}
	}

    public ToolbarQuest GetToolbarData(int id)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].toolbarId.Equals(id))
            {
                
                return items[i];
            }
        }
        // An unknown id returns a new entry with id 0 that is not in the list, so changing its
        // selection is not stored anywhere.
        return new ToolbarQuest(0);
    }

    public void SetItemDetail(ToolbarQuest item, bool isSelected)
    {
        item.isSelected = isSelected;
        
    }



	

  

	void Awake ()
	{
		_instance = this;
		InitItemData ();
		
	}
	
	#region methods
	
	public static UIQuestToolbarData Instance
	{
		get { return _instance; }
	}
	

	
	void InitItemData()
	{
		items = new List<ToolbarQuest> ();
		items.Add (new ToolbarQuest (0));
		items.Add (new ToolbarQuest (1));
	}
	
	#endregion methods
}
