using UnityEngine;

public class LucasInAction : MonoBehaviour {
	


	/// <summary>
	/// Public methods with no callers in these files.
	/// </summary>
	public void Flashing()
	{
		EventManager.StartFlashEffectMethod (true);
	}
	public void PlayHyat()
	{
		AudioManager.PlaySound ("FT_HYA");
	}
	public void EndLucasAction()
	{
		//Disable object
		gameObject.SetActive (false);


		//Play Animation back from lucas throw bait
		AudioManager.PlaySound ("sfxLemparBait");


		//Change camera
		CameraFollowClass.Instance._camCursor.position = new Vector3 (0, -10, -5);

		//Change game scene
		EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanInGame);

		// Fish spawn only after the scene has switched to OceanInGame.
		FishManager.Instance.SpawnFishAfterTapBegin ();
	}
}
