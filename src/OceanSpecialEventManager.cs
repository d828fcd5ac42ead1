/*
 * Exposes the last awakened instance and, when asked, spawns boss fish 8001 if the progression
 * state is exactly 14; other states do nothing.
 */
using UnityEngine;

public class OceanSpecialEventManager : MonoBehaviour
{

	private static OceanSpecialEventManager _instance;
	public static OceanSpecialEventManager Instance
	{
		get{return _instance;}
	}
	
	
	#region accessors
	#endregion accessors
	void Awake()
	{
		_instance = this;
	}

	public void CheckSpecialEvent()
	{
		int eventId = PlayerProgressionData.Instance.EventProgressionState;
	
		switch (eventId) {
		case 14:
			//Collect Guide Book
			FishManager.Instance.SpawnBossFish(8001);
			break;
		}
	}
	

}
