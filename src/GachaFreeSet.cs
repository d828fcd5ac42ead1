/*
 * Runs the daily free chest: it tints the button by whether the daily reward is available, rolls
 * one reward, shows it, grants it to the matching inventory and reports it to analytics. The roll
 * does not check availability itself; GachaManager.OnFreePress does that before the chest opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaFreeSet : MonoBehaviour {
	
	public ItemShowGacha itemShow;
	public Animator container;
	public Image btn1;
	public string itemName;
	public GachaWoodenSet wooden;

	void OnEnable(){
		CheckButton();
	}

	void CheckButton(){
		if(DailyGachaGenerator.Instance.DailyGacha()){
			btn1.color = Color.white;
		}else{
			btn1.color = Color.grey;
		}
	}

	//0 = empty
	//1 = chest
	//2 = burning spear
	//3 = gloves
	//4 = coin
	//5 = pearl

	public void CalculateItem(){
		int id = 0;
		int quantity = 1;
		// The integer Random.Range excludes its upper bound, so luck is 0 to 100, which gives 101
		// values. Chest covers 6 of them, spear, gloves and coin 30 each, and pearl 5.
		int luck = Random.Range(0,101);

		if(luck >= 0 && luck <= 5){
			id = 1;
		}
		if(luck > 5 && luck <= 35){
			id = 2;
		}
		if(luck > 35 && luck <= 65){
			id = 3;
		}
		if(luck > 65 && luck <= 95){
			id = 4;
			int rand = Random.Range(0,7);
			// rand is 0 to 6, so gold is 200 to 500 in steps of 50; for example, rand 3 gives 350.
			quantity = 200 + (rand * 50);
		}
		if(luck > 95 && luck <= 100){
			id = 5;
			// Gives 1 to 5 pearls.
			quantity = Random.Range(1,6);
		}

		itemShow.SetItem(id,quantity);
		itemShow.gameObject.SetActive(true);
		// AddItem sets itemName, so it has to run before the analytics event that reports it.
		AddItem(id,quantity);
		ResetView();

		AnalyticsEventManager.Instance.SendAnalytics(
			"Initiate chest",new System.Collections.Generic.Dictionary<string, object>{
			{"Result ",itemName},
			{"Chest Type","Free Gacha"}
		}
		);
	}

	void ResetView(){
		GetComponent<Animator>().Play("Open_02Idle");
		container.Play("Container_Idle");
		CheckButton();
	}

	void AddItem(int id, int amount){
		switch(id){
		case 1:
			GachaInventory.Instance.AddCommonGacha(amount);
			itemName = "Gold Treasure";
			wooden.CheckButton();
			break;
		case 2:
			InventoryItemsData.Instance.AddItem(1,amount);
			itemName = "Burning Spear";
			break;
		case 3:
			InventoryItemsData.Instance.AddItem(2,amount);
			itemName = "Gloves";
			break;
		case 4:
			PlayerProgressionData.Instance.AddPlayerGold(amount,"Free Gacha");
			itemName = "Gold";
			break;
		case 5:
			PlayerProgressionData.Instance.AddPlayerPearl(amount,"Free Gacha");
			itemName = "Pearl";
			break;
		}
	}
}
