/*
 * Keeps one boat's id and upgrade level as a scene-wide singleton, along with an
 * upgrade-in-progress flag and its start time. Awake loads all four values from Easy Save keys. A
 * missing key falls back to id 1, level 1, no upgrade and start time 0. Callers then change the
 * level through UpgradeBoat or ResetBoatUpgrade, and OnDestroy writes every value back under the
 * same keys.
 */
using UnityEngine;
using Quest;

public class BoatInventory : MonoBehaviour 
{
	public class InventoryBoat
	{
		public int boatId;
		public int boatLevel;
		
		public InventoryBoat(int id)
		{
			boatId 		= id;
			boatLevel 	= 1;
		}
	}	
	
	private static BoatInventory _instance;
	
	public static BoatInventory Instance{ get {
			return _instance;
		} }
	
	void Awake()
	{
		_instance = this;
		
		InitItemData();
	}
    public bool onUpgrade = false;
    public double startTime = 0;
	public InventoryBoat 	items;
	
	public void UpgradeBoat()
	{
		// The level is capped at 6: a call at level 6 leaves it unchanged, so this method only
		// moves the level through 1 to 6.
		if(items.boatLevel < 6)
		{
			items.boatLevel++;
		}
	}

    public void ResetBoatUpgrade()
    {
        items.boatLevel = 1;
    }
	
	private void InitItemData()
	{
		items = LoadDataFromEasySave();
	} 
	
	private InventoryBoat LoadDataFromEasySave()
	{		
		int id = 1;
		int level = 1;

		// An exception is only logged. Values read before the failing call are kept, and the rest
		// keep their defaults, so the boat still builds with id and level of at least 1.
		try
        {
			if(ES2.Exists("BoatId"))
			{
				id = ES2.Load<int>("BoatId");
			}
			else
			{
				id = 1;
			}

			if(ES2.Exists("Boat Level"))
			{
				level = ES2.Load<int>("Boat Level");
			}
			else
			{
				level = 1;
			}

            if (ES2.Exists("BoatOnUpgrade"))
            {
                onUpgrade = ES2.Load<bool>("BoatOnUpgrade");
            }
            else
            {
                onUpgrade = false;
            }

            if (ES2.Exists("BoatUpgradeStart"))
            {
                startTime = ES2.Load<double>("BoatUpgradeStart");
            }
            else
            {
                startTime = 0;
            }

        }
        catch
        {
			Debug.Log("Error loading");
		}
		
		InventoryBoat inventoryBoat = new InventoryBoat(id);
		
		// The constructor always sets level 1, so the loaded level has to overwrite it here.
		inventoryBoat.boatLevel = level;
		
		return inventoryBoat;
	}
	
	private void SaveData()
	{
        // These key strings must match the ones read in LoadDataFromEasySave, including the space
        // in "Boat Level", or the next load falls back to defaults.
        try
        {
			ES2.Save(items.boatId, "BoatId");
			ES2.Save(items.boatLevel, "Boat Level");
            ES2.Save(onUpgrade, "BoatOnUpgrade");
            ES2.Save(startTime, "BoatUpgradeStart");

        }
        catch
        {
			Debug.Log("Error saving");			
		}
	}
	
	
	private void OnDestroy()
	{
		SaveData();
	}
}
