/*
 * Reports to its QTA_DoubleTap_n_Swipe container whenever a collider tagged "qtaGoal" enters or
 * leaves this trigger, by calling EnterGoal or ExitGoal.
 */
using UnityEngine;

public class QTA_DoubleTapHook : MonoBehaviour {

	public QTA_DoubleTap_n_Swipe _container;
	
	void OnTriggerEnter(Collider obj)
	{
		if(obj.tag == "qtaGoal")
		{
			_container.EnterGoal();
		}
	}

	void OnTriggerExit(Collider obj)
	{
		if(obj.tag == "qtaGoal")
		{
			_container.ExitGoal();
		}
	}
}
