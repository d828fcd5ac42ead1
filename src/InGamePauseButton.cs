/*
 * Dims the pause button image in certain game scenes. It caches the Image in Awake and listens for
 * scene changes only while enabled.
 */
using UnityEngine;

using UnityEngine.UI;

public class InGamePauseButton : MonoBehaviour {

    Image _image;
    public Button _button;


    void Awake ()
    {
        _image = GetComponent<Image>();
    }
	
	void OnEnable ()
    {
        EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
	}

    void OnDisable ()
    {
        EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
    }

    /// <summary>
    /// Dims the image to half alpha and also stops the button taking clicks.
    /// </summary>
    void DisablePauseButton ()
    {
        _image.color = new Color(1, 1, 1, 0.5f);
        _button.interactable = false;
    }

    void HandleonChangeGameSceneEvent (GameController.GameScene gameScene)
    {
        // The listed scenes, Pause among them, set alpha to 0.5, and every other scene restores
        // full alpha. Only the image changes here, so the button's interactable state stays as it
        // was.
        switch (gameScene)
        {
            case GameController.GameScene.Town_Shop:
            case GameController.GameScene.Town_WorkShop:
            case GameController.GameScene.Town_Hall:
            case GameController.GameScene.OceanInGame:
            case GameController.GameScene.OceanBattle:
            case GameController.GameScene.Menu_Gacha:
            case GameController.GameScene.Menu_Settings:
            case GameController.GameScene.Menu_Credits:
            case GameController.GameScene.Menu_FishingSite:
            case GameController.GameScene.Pause:
                _image.color = new Color(1, 1, 1, 0.5f);
                break;
            default:
                _image.color = new Color(1, 1, 1, 1);
                break;
        }
    }
}
