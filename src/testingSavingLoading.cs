/*
 * Maps keys to test actions in Update: Space adds -1 fuel, A adds 1000 pearls, S adds 10000 gold,
 * Backspace uses bait, R unlocks location 9 and site 6, G gives a golden gacha, and D adds rod D2.
 */
using UnityEngine;

public class testingSavingLoading : MonoBehaviour {
	private int playerLevel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each key is checked on its own, so several keys pressed in the same frame all run, in
		// this order.
		if (Input.GetKeyDown (KeyCode.Space)) 
		{
			Debug.Log ("Space is pressed");
			TestOther();
		}
		if(Input.GetKeyDown(KeyCode.A))
		{
			AddPearl();
		}
		
		if(Input.GetKeyDown(KeyCode.S))
		{
			AddGold();
		}
		if(Input.GetKeyDown(KeyCode.Backspace))
		{
			InGame_UI.Instance.UseBait();
		}
		if(Input.GetKeyDown(KeyCode.R))
		{
			UnlockAllSites();
		}
		
		if(Input.GetKeyDown(KeyCode.G))
		{
			GiveGoldenGacha();
		}
		
		if(Input.GetKeyDown(KeyCode.D))
		{
			GiveRod();
		}
	}

	void GiveRod()
	{
		UiGetRod.Instance.AddTutorialRod("D2");
	}

	void UnlockAllSites()
	{
		// Fixed values are passed here; what each number unlocks is decided inside
		// PlayerProgressionData.
		PlayerProgressionData.Instance.UpdateLocation(9);
		PlayerProgressionData.Instance.UpdateSite(6);
	}

	void AddFish()
	{
		Debug.Log("Add fish");
		AquariumFishes.Instance.AddFishes(AquariumFishes.Instance.GetAllFishes().Count,1001,1);
	}

	void TestOther()
	{
		PlayerProgressionData.Instance.AddFuel(-1);
	}

	void AddPearl()
	{
		Debug.Log("Add gacha");
		PlayerProgressionData.Instance.AddPlayerPearl(1000,"cheat");
	}
	
	void AddGold()
	{
		Debug.Log("Add gold");
		PlayerProgressionData.Instance.AddPlayerGold(10000,"cheat");
	}

	void ShowUnlockLoc()
	{
		UIUnlockLocation.Instance.UnlockLocation(2);
	}

	void ShowUnlockSite()
	{
		UIUnlockSite.Instance.UnlockSite(3);
	}

	void GiveGoldenGacha()
	{
		UiGetRod.Instance.AddGoldenGacha();
	}

	void ShowRewardGold()
	{
		UIRewards.Instance.ShowRewardGold(1000);
	}

	void ShowRewardPearl()
	{
		UIRewards.Instance.ShowRewardPearl(100,1000);
	}
}
