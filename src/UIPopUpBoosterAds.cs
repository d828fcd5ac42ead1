/*
 * Popup buttons: both close it, and Yes also opens the town shop scene.
 */
using UnityEngine;

public class UIPopUpBoosterAds : MonoBehaviour {

	public void OnClickBtnYes()
    {
        gameObject.SetActive(false);
        EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_Shop);
	}

    public void OnClickBtnNo()
    {
        gameObject.SetActive(false);
    }

}
