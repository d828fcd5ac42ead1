/*
 * Hides the gradient mesh on entering battle and shows it again two seconds of scaled time after
 * leaving battle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OceanGradient : MonoBehaviour
{
	void OnEnable()
	{
		EventManager.onUpdateEnterBattleModeEvent +=HandleonUpdateEnterBattleModeEvent;
		EventManager.onUpdateExitBattleModeEvent +=HandleonUpdateExitBattleModeEvent;
	}
	void OnDisable()
	{
		EventManager.onUpdateEnterBattleModeEvent -=HandleonUpdateEnterBattleModeEvent;
		EventManager.onUpdateExitBattleModeEvent -=HandleonUpdateExitBattleModeEvent;
	}

	void HandleonUpdateExitBattleModeEvent ()
	{
		StartCoroutine (PerformShowOceanGradient ());
	}
	
	IEnumerator PerformShowOceanGradient()
	{
		// Nothing here stops this coroutine when battle starts again during the wait, so the
		// renderer is enabled when it ends.
		yield return new WaitForSeconds (2f);
		GetComponent<MeshRenderer>().enabled = true;
	}

	void HandleonUpdateEnterBattleModeEvent ()
	{
		GetComponent<MeshRenderer>().enabled = false;
	}
}
