/*
 * Moves this object to (0, -30, 0) at Start and again whenever the equipped rod changes. The
 * position does not depend on which rod is equipped.
 */
using UnityEngine;

public class RodLimit : MonoBehaviour
{
	void OnEnable ()
	{
		EventManager.onChangeRodEquipmentEvent += new EventManager.ChangeRodEquipment (HandleonChangeRodEquipmentEvent);
	}

	void HandleonChangeRodEquipmentEvent ()
	{
		UpdateLimit();
	}

	void OnDisable ()
	{
		EventManager.onChangeRodEquipmentEvent -= new EventManager.ChangeRodEquipment (HandleonChangeRodEquipmentEvent);
	}

	void Start ()
	{
		UpdateLimit ();
	}
	
	void UpdateLimit ()
	{
		transform.position = new Vector3 (0, -30, 0);
	}
}
