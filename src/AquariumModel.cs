/*
 * Loads two JSON tables from Resources into lists when Awake runs, and exposes the component
 * through a static Instance that points at the last instance awakened. Each aquarium row becomes
 * an AquariumData keyed by rarity. It carries six reward amounts and six P-prefixed values, both
 * kept in the same column order. Each item reward row becomes an id and percentage pair.
 * GetAquariumData scans the loaded list, so it can only be used after Awake has filled it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class AquariumModel : MonoBehaviour
{
  	public struct AquariumData
	{
		public int 			rarity ;
		public int			time ;
		public int			cost ;
		/// <summary>
		/// Index-aligned with reward: pReward[k] comes from the P-prefixed column for the same
		/// reward, in the order gold, pearl, common gacha, boost, rare fish, premium gacha.
		/// </summary>
		public List<int>	pReward ;
		public List<int>	reward ;
		

		public AquariumData(int id){
			rarity = id ;
			time = 0 ;
			cost = 0 ;
			pReward = new List<int>() ;
			reward = new List<int>() ;

		}
	}

	public struct AquariumItemRewards
	{
		public int		id ;
		public int		percentage ;

		public AquariumItemRewards(int id){
			this.id = id ;
			this.percentage = 0 ;
		}
	}

  	private static AquariumModel _instance ;
		
	public List<AquariumData> aquarium ;
	public List<AquariumItemRewards>	itemRewards ;
	
	
	public static AquariumModel Instance
	{
		get { return _instance ; }
	}

	void Awake () {
		
		_instance = this ;
		
		InitItemData() ;
	}
	
	public	AquariumData GetAquariumData(int id){
		for(int i = 0; i < aquarium.Count; i++){
			AquariumData data = aquarium[i] ;
			// Matches on rarity, which the constructor fills from the RarityId column; if rarities
			// repeat, the first row listed wins.
			if(data.rarity.Equals(id)){
				return aquarium[i] ;
			}
		}
		
		// With no match, the caller gets rarity 0, zero time and cost, and empty reward lists
		// rather than null.
		return new AquariumData(0);
	}
	
	void InitItemData(){
		aquarium = new List<AquariumData>() ;
		
		TextAsset file = Resources.Load<TextAsset>("Assets/Database/AquariumData") ;
		// Replaces the empty list made above; file.text is read without a check, so an asset that
		// fails to load throws here.
		aquarium = LoadDataFromJSON(file.text) ;

		itemRewards = new List<AquariumItemRewards>() ;

		file = Resources.Load<TextAsset>("Assets/Database/AquariumItemRewardsData") ;
		itemRewards = LoadDataItemFromJSON(file.text) ;
	}

	List<AquariumData> LoadDataFromJSON(string json) {
	
		JsonData jsonData = JsonMapper.ToObject(json) ;
		List<AquariumData> list = new List<AquariumData>() ;
		
		for (int i = 0; i < jsonData.Count; i++) {
			List<int>	pReward = new List<int>() ;
			List<int>	reward = new List<int>() ;

			// Every field is cast straight to int, so a row with a missing key or a non-integer
			// value stops the whole load with an exception.
			reward.Add ( (int) jsonData[i] ["Item Gold"] ) ;
			reward.Add ( (int) jsonData[i] ["Item Pearl"] ) ;
			reward.Add ( (int) jsonData[i] ["CommonGacha"] ) ;
			reward.Add ( (int) jsonData[i] ["BoostItems"] ) ;
			reward.Add ( (int) jsonData[i] ["RareFish"] ) ;
			reward.Add ( (int) jsonData[i] ["Premium Gacha"] ) ;

			pReward.Add ( (int) jsonData[i] ["PGold"] ) ;
			pReward.Add ( (int) jsonData[i] ["PPearl"] ) ;
			pReward.Add ( (int) jsonData[i] ["PCommon"] ) ;
			pReward.Add ( (int) jsonData[i] ["PBoost"] ) ;
			pReward.Add ( (int) jsonData[i] ["PRare"] ) ;
			pReward.Add ( (int) jsonData[i] ["PPremium"] ) ;


			// The object initializer overwrites the constructor's defaults; the constructor only
			// supplies rarity.
			list.Add(new AquariumData((int) jsonData[i] ["RarityId"])
			         {
						time = (int) jsonData[i]["Research Time"],
						cost = (int) jsonData[i]["Cost"],
						reward = reward,
						pReward = pReward
			}) ;
		}
		
		return list ;
	}

	List<AquariumItemRewards> LoadDataItemFromJSON (string json){
		JsonData jsonData = JsonMapper.ToObject(json) ;
		List<AquariumItemRewards> list = new List<AquariumItemRewards>() ;
		for (int i = 0; i < jsonData.Count; i++) {
			list.Add(new AquariumItemRewards((int) jsonData[i] ["ItemId"])
         	{
				percentage = (int)jsonData[i]["Percentage"],
			}) ;
		}

		return list ;
	}
}
