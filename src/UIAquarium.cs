/*
 * Plays the confirm sound and starts loading the Town level when asked to return.
 */
using UnityEngine;

public class UIAquarium : MonoBehaviour {
	public void BackToTown()
	{
		AudioManager.PlaySound("sfxConfirm");
		EventManager.StartLoadLevelMethod("Town");
	}
}
