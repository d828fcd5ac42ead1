/*
 * Keeps the player's item inventory as a list of id and quantity pairs, plus a list of equipped
 * item ids, and persists both through ES2. Awake publishes the instance and loads the saved lists,
 * so other objects can read counts from their own Start onward. The add, use and quantity helpers
 * search the list by id, and each quantity change ends in SaveData, which rewrites every stored
 * list including the equipped ids. Equipped ids change only in memory until the next SaveData
 * call.
 */
using System.Collections.Generic;
using UnityEngine;


public class InventoryItemsData : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; the most recently awakened instance replaces any earlier one.
	/// </summary>
	private static InventoryItemsData _instance;

	public static InventoryItemsData Instance {
		get{ return _instance;}
	}

    #region memberVariables
    private List<InventoryItem> items;
    /// <summary>
    /// Loaded and saved under its own key alongside the item lists; its values are cast to
    /// BOOSTER_ITEM when shown.
    /// </summary>
    public List<int> equippedItems;

	#endregion memberVariables
	public enum BOOSTER_ITEM{
		DAMAGE_BOOSTER 	= 1,
		TENSION_BOOSTER	= 2,
		EXP_BOOSTER 	= 3,
		GOLD_BOOSTER	= 4,
		ITEM_DROP_BOOSTER	= 5,
		MOOD_BOOSTER	= 6,
		CRITICAL_BOOSTER = 7,
		RARE_BOOSTER 	= 8
	};
    #region accessors
	/// <summary>
	/// One inventory entry; the constructor sets the id and a zero quantity, and callers overwrite
	/// both through object initializers.
	/// </summary>
	public class InventoryItem
	{
		public int inventId;
		public int qty;
		public InventoryItem(int id)
		{
			inventId = id;
			qty = 0;
		}
	}
    #endregion accessors

	private void Awake()
	{
		_instance = this;
		InitItemData ();
	}



    private void Start()
    {
        // Entering the Town scene clears the equipped ids in memory only; the cleared list reaches
        // storage when SaveData next runs.
        if (Application.loadedLevelName == "Town")
        {
            RemoveAllEquipedItem();
        }

        if (Application.loadedLevelName == "Ocean")
        {
            ShowItem();
            ShowEquippedItems();
        }
    }

    void RemoveAllEquipedItem()
    {
        equippedItems = new List<int>();        
    }

    public int GetStaminaPotion()
    {
        for (int i =0;i< items.Count;i++)
        {
            // Returns the quantity of the first entry with id 1, or 0 when no such entry exists.
            if(items[i].inventId == 1) //kadar pak itu (+ stamina)
            {
                return items[i].qty;
            }
        }
        return 0;
    }

    public int GetDamagePotion()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if(items[i].inventId == 1) 
            {
                return items[i].qty;
            }
        }
        return 0;
    }

    public void UseDamagePotion()
    {
        for (int i = 0; i < items.Count; i++)
        {
            // Every entry with id 1 loses one, then the whole inventory is saved.
            if(items[i].inventId == 1) 
            {
                items[i].qty -= 1;
            }
        }
        SaveData();
    }

    public int GetTentionPotion()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if(items[i].inventId == 2) 
            {
                return items[i].qty;
            }
        }
        return 0;
    }

    public void UseTensionPotion()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if(items[i].inventId == 2) 
            {
                items[i].qty -= 1;
            }
        }
        SaveData();
    }

    void ShowEquippedItems()
    {
        string s= "Equipped items ";
        for (int i = 0; i < equippedItems.Count; i++)
        {
            s += " "+(BOOSTER_ITEM)(equippedItems[i])+" , ";
        }
    }

    void ShowItem()
    {
        for (int i = 0; i < items.Count; i++)
        {
            Debug.Log("Item id " + items[i].inventId + " value " + items[i].qty);
        }
    }


    //Had Limitation
    public void AddItem(int id,int value)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if(items[i].inventId == id)
            {                
                // Clamps the total at zero: with qty 3 and value -5 both become 0, so the entry
                // stays in the list with quantity 0.
                if (items[i].qty + value < 0)
                {
                    value = 0;
                    items[i].qty = 0;
                }

                items[i].qty = items[i].qty + value;

                ShowEquippedItems();
                SaveData();
                // Returns after the first matching id, so only one entry is changed before saving.
                return;
            }
        }

        //If not found create new one
        items.Add(new InventoryItem(id)
        {
            inventId = id,
            qty = value
        });

        // Reached only when no entry has the id; the new entry was appended with the given value
        // as its quantity.
        ShowEquippedItems();

		//Save
		SaveData();


    }
    //Add equiped item and above
    public void AddEquippedItem(int id)
    {
        for (int i = 0; i < equippedItems.Count; i++)
        {
            if (id == equippedItems[i])
            {
                Debug.Log("Already equip item");
            }
        }

        equippedItems.Add(id);
        ShowEquippedItems();
    }
    public void RemoveEquippedItem(int id)
    {
        // Removes only the first occurrence; an id not in the list leaves it unchanged.
        int index = equippedItems.IndexOf(id);
        if (index >= 0)
        {
            equippedItems.RemoveAt(index);
        }

        ShowEquippedItems();
    }
    //
    public InventoryItem GetInventoryItem(int id)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if(items[i].inventId == id)
            {
                return items[i];
            }
        }
        // A missing id yields a detached entry with id 0 and quantity 0; it is not added to the
        // list, so changing it does not affect the inventory.
        return new InventoryItem(0);
    }

    public List<int> GetEquippedItems()
    {
        // Returns the live list, so callers that modify it change what SaveData writes.
        return equippedItems;
    }
    //------Save and load data for persistant---------///
    void InitItemData()
    {
        items = new List<InventoryItem>();
		// Replaces the empty list from the line above with the loaded one; the load also refills
		// equippedItems.
		items = LoadDataFromEasySave ();
    }
	List<InventoryItem> LoadDataFromEasySave()
	{
		List<InventoryItem> localItems = new List<InventoryItem> ();

        List<int> id = new List<int>();
        List<int> qty = new List<int>();

        // Reset before loading so a load that throws early still leaves a non-null list.
        equippedItems = new List<int>();

		// Any ES2 exception is logged and swallowed; lists read before the failure are kept and
		// those after it stay empty.
		try
        {
			if (ES2.Exists ("INV_InventoryItemId")) 
			{
				id = ES2.LoadList<int>("INV_InventoryItemId");
			}else{
				// New Account
				id = new List<int>();
			}

			if (ES2.Exists ("INV_InventoryItemQTY")) 
			{
				qty = ES2.LoadList<int>("INV_InventoryItemQTY");
			}else{
				// New Account
				qty = new List<int>();
			}

			if (ES2.Exists ("INV_EquippedItems")) 
			{
                equippedItems = ES2.LoadList<int>("INV_EquippedItems");
			}else{
				// New Account
                equippedItems = new List<int>();
			}
		
		}catch
		{
			Debug.Log ("Error loading");
		}

		// Ids and quantities are paired by index, so both stored lists must share order and
		// length.
		for (int i = 0; i < id.Count; i++) 
		{
			Debug.Log ("Load Item " + id [i] + " qty = " +qty[i]);

			// The initializer overrides the constructor's index argument with the stored id.
			localItems.Add (new InventoryItem(i){inventId = id[i],qty = qty[i]});
		}

		return localItems;

	}

    /// <summary>
    /// Flattens the entries into two parallel lists, ids and quantities in list order, which
    /// LoadDataFromEasySave pairs back by index.
    /// </summary>
    public void SaveData()
    {

		List<int> id = new List<int>();
		List<int> qty = new List<int>();


		foreach (InventoryItem item in items) 
		{
			Debug.Log ("Save Item " + item.inventId + " qty = " +item.qty);

			id.Add(item.inventId);
			qty.Add(item.qty);
		}

		// Save failures are only logged; the in-memory inventory is kept as is.
		try
		{
			ES2.Save (id, "INV_InventoryItemId");
			ES2.Save (qty, "INV_InventoryItemQTY");

            ES2.Save(equippedItems, "INV_EquippedItems");
			Debug.Log("Saving data item inventory");
		}catch
		{
			Debug.Log ("Error saving ");
		}
    }

	//EO Save and load data--------

}
