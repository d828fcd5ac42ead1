/*
 * Runs the premium chest. It rolls a rod class, picks a random rod of that class from RodModel,
 * shows it and adds it to the rod inventory. It pays with a stored premium chest if one exists,
 * otherwise with pearls. Then it refreshes the button, which shows the stored-chest count or the
 * pearl price and is greyed when pearls fall short.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GachaPremiumSet : MonoBehaviour {

	public RodShowGacha rodShow;
	public Animator container;
	public Image btn1;
	public GameObject pearl;
	public Text price;

	private RodModel.RodStructure rod;

	void OnEnable(){
		CheckButton();
	}

	public void CalculateCommonRod(){
		// The float Random.Range includes both ends. The bands are 60% class C, 35% B, 4.5% A and
		// 0.5% S; for example, a luck of 97.2 gives an A rod.
		float luck = Random.Range(0f,100f);
		
		if(luck <= 60f){
			CheckRodC();
		}else if(luck > 60f && luck <= 95f){
			CheckRodB();
		}else if(luck > 95f && luck <= 99.5){
			CheckRodA();
		}else if(luck > 99.5){
			CheckRodS();
		}
		rodShow.SetRod(rod);
		rodShow.gameObject.SetActive(true);
		rodShow.PlayAnimation();
		AddRod();
		ResetView();
	}
	
	#region CheckRod

	private void CheckRodC()
	{
		List<RodModel.RodStructure> List = RodModel.Instance.GetRodByClass('C');
		// The integer Random.Range excludes its upper bound, so the index is always within the
		// list; the list for each class must not be empty.
		int index = Random.Range(0,List.Count);
		rod = RodModel.Instance.GetRodData(List[index].rodId);
	}

	private void CheckRodB()
	{
		List<RodModel.RodStructure> List = RodModel.Instance.GetRodByClass('B');
		int index = Random.Range(0,List.Count);
		rod = RodModel.Instance.GetRodData(List[index].rodId);
	}

	private void CheckRodA()
	{
		List<RodModel.RodStructure> List = RodModel.Instance.GetRodByClass('A');
		int index = Random.Range(0,List.Count);
		rod = RodModel.Instance.GetRodData(List[index].rodId);
	}

	private void CheckRodS()
	{
		List<RodModel.RodStructure> List = RodModel.Instance.GetRodByClass('S');
		int index = Random.Range(0,List.Count);
		rod = RodModel.Instance.GetRodData(List[index].rodId);
	}

	#endregion

	void ResetView(){
		container.Play("Container_Idle");
		CheckButton();
	}

	void AddRod(){
		InventoryRodData.Instance.AddData(rod.rodId);
		Debug.Log("Adding rod from gacha " + rod.rodId);

		// A stored premium chest is used up before any pearls. Only when there are none are 40
		// pearls deducted.
		if(GachaInventory.Instance.QtyPremium > 0)
		{
			GachaInventory.Instance.SubstractPremiumGacha();
		}
		else
		{
			PlayerProgressionData.Instance.AddPlayerPearl(-40,"Premium Gacha");
		}

		AnalyticsEventManager.Instance.SendAnalytics(
			"Initiate chest",new System.Collections.Generic.Dictionary<string, object>{
			{"Result ","Rod" + rod.rodId},
			{"Chest Type", "Premium Gacha"}
		}
		);
	}
	
	/// <summary>
	/// When stored chests exist, the label shows their count and the button colour is left
	/// unchanged. Otherwise the label shows 40, but the button is grey below 50 pearls, the same
	/// threshold OnPremiumPress checks.
	/// </summary>
	public void CheckButton(){
		if(GachaInventory.Instance.QtyPremium > 0)
		{
			pearl.SetActive(false);
			price.text = GachaInventory.Instance.QtyPremium.ToString();
		}
		else
		{
			pearl.SetActive(true);
			price.text = "40";

			if(PlayerProgressionData.Instance.PlayerPearl < 50){
				btn1.color = Color.grey;
			}else{
				btn1.color = Color.white;
			}
		}
	}
}
