using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// This class manage the research of all fish that has not been collected yet.
/// </summary>
public class FishAquariumManager : MonoBehaviour {
	public Transform _fishContainer;
	public GameObject popUpFasten;
	public Text popUpText;

	private FishResearchProgress nowResearch;
	private int fastenCost;

	static FishAquariumManager _instance;

	/// <summary>
	/// Gets the singleton class of this class.
	/// </summary>
	/// <value>The instance.</value>
	public static FishAquariumManager Instance{
		get{
			return _instance;
		}
	}

	/// <summary>
	/// Runs this script when this object awake.
	/// </summary>
	void Awake(){
		_instance = this;
	}

	/// <summary>
	/// Runs this script when it began to be activated.
	/// </summary>
	void Start(){
		SpawnFish ();
		popUpFasten.SetActive (false);
	}

	/// <summary>
	/// Spawns the fish.
	/// </summary>
	public void SpawnFish(){
		List<AquariumFishes.AquariumFishClass> fishes = AquariumFishes.Instance.GetAllFishes();
		// Fish get staggered timings: start at 3–6, drop 0.5–1.5 per fish, wrap back to 6 below
		// -3.
		float timing = Random.Range(3f, 6f);
		for(int i=0; i<fishes.Count; i++){
			// i is passed as the fish index, matching inventId after ResetInventId.
			FishManager.Instance.SpawnAquariumFish(i, fishes[i]._id, fishes[i]._subId, _fishContainer, timing);
			timing -= Random.Range(0.5f, 1.5f);
			if(timing < -3f) timing = 6f;
		}
	}
	/// <summary>
	/// Spawns the reward fish.
	/// </summary>
	/// <param name="id">Identifier of the fish.</param>
	/// <param name="subId">Sub identifier of the fish.</param>
	public void SpawnRewardFish(int id, int subId){
		float timing = Random.Range(3f, 6f);
		// The current count is the index the next added fish will get.
		FishManager.Instance.SpawnAquariumFish(AquariumFishes.Instance.GetFishCount(), id, subId, _fishContainer, timing);
	}
	/// <summary>
	/// Shows the fasten research pop up.
	/// </summary>
	/// <param name="rarity">Rarity of the fish.</param>
	/// <param name="research">Research.</param>
	public void ShowPopUp(int rarity, FishResearchProgress research){
		popUpFasten.SetActive (true);
		// Cost is stored here so the amount charged on Yes matches the text shown.
		fastenCost = AquariumModel.Instance.GetAquariumData (rarity).cost;
		popUpText.text = "Do you want to finish this research by paying " + fastenCost.ToString () + " gold?";
		nowResearch = research;
	}

	/// <summary>
	/// Confirms the fasten the research.
	/// </summary>
	public void PopUpYesConfirm(){
		// Charges by adding a negative amount of gold.
		PlayerProgressionData.Instance.AddPlayerGold (-fastenCost, "Fish Research Fasten");
		popUpFasten.SetActive (false);
		nowResearch.FindPrize ();
	}

	/// <summary>
	/// Confirms that the player don't want to fasten the research.
	/// </summary>
	public void PopUpNoConfirm(){
		popUpFasten.SetActive (false);
	}
}
