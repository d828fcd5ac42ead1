/*
 * Resets this object's world position to (0, 80, 0) in every Update, undoing any movement made
 * elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TEST_BUTTONS : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	void LoadFishData()
	{
	}
	
	void ShowPlayerFish()
	{
		for(int i=0;i<PlayerStatusData.Instance._playerFish.Count;i++)
		{
		}
	}
	
	void RemoveFish(int id)
	{
	}
	
	void Update () {
		
		transform.position = new Vector3(0,80, 0);
	}
}
