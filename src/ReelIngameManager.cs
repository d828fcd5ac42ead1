/*
 * Finds the sprite of the equipped rod by turning its rod id into a sprite name and searching
 * _rodList, falling back to the first sprite.
 */
using UnityEngine;

public class ReelIngameManager : MonoBehaviour {
	
	private static ReelIngameManager _instance;
	public static ReelIngameManager Instance {
		get{ return _instance;}
	}
	
	
	//---- variables
		
	
	public Sprite[] _rodList;
	
	
	
	//-------
	
	// Before start Update 
	void Awake () {
		_instance = this;
	}
	
	// Use this for initialization
	void Start () {
	
	}

	public Sprite GetEquipedRodSprite()
	{
		InventoryRodData.InventoryRod r = InventoryRodData.Instance.GetEquippedData();
		
		//strip last 3 letter
		r.rodId = r.rodId.Replace("III",string.Empty);
		r.rodId = r.rodId.Replace("II",string.Empty);
		r.rodId = r.rodId.Replace("I",string.Empty);
		// only 2 letter
		string prodId = r.rodId.Substring(0,1)+"_"+int.Parse (r.rodId.Substring (1, r.rodId.Length-1)).ToString("D"+4);
		
		
		// Example: "R12II" becomes "R12", then "R_0012"; int.Parse throws if the characters after
		// the first are not digits.
		for (int i = 0; i < _rodList.Length; i++) {
			if(_rodList[i].name == prodId)
			{
				return _rodList[i];
			}
		}
		// No name match returns the first sprite in the list.
		return _rodList[0];	
		
	}
	
}
