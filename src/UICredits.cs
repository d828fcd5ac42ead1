/*
 * Credits screen. Its "FrameTemplate" child is shown only while the scene is Menu_Credits. The
 * Back button, or Escape while input is enabled, plays a sound, switches to Menu_Settings and
 * hides the frame. ResetPosition returns the frame to the local position recorded in Awake.
 */
using UnityEngine;

public class UICredits : MonoBehaviour {

    private GameObject _container;

    private Vector3 originPos;
    private GameObject frame;

    private void Awake()
    {        
        _container = transform.FindChild("FrameTemplate").gameObject;
        _container.SetActive(false);

        // frame and _container refer to the same child, so hiding one hides the other.
        frame = transform.FindChild("FrameTemplate").gameObject;
        originPos = frame.transform.localPosition;
    }

    private void OnEnable()
    {
        EventManager.onChangeGameSceneEvent += HandleonChangeSceneEvent;
    }

    private void OnDisable()
    {
        EventManager.onChangeGameSceneEvent -= HandleonChangeSceneEvent;
    }

    private void Update()
    {
        // Input is ignored while it is disabled, even in the credits scene.
        if (!GameController._isInputEnable) return;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameController._currentGameScene == GameController.GameScene.Menu_Credits)
            {
                OnClickBtnBack();
            }
        }
    }

    private void HandleonChangeSceneEvent(GameController.GameScene gameScene)
    {
        switch (gameScene)
        {
            case GameController.GameScene.Menu_Credits:
                _container.SetActive(true);
                break;
            default:
                _container.SetActive(false);
                break;
        }
    }

    public void OnClickBtnBack()
    {
        // This guard keeps a click outside the credits scene from switching scenes.
        if (GameController._currentGameScene != GameController.GameScene.Menu_Credits) return;
        AudioManager.PlaySound("sfxBack");
        OnCompleteExit();
    }

    private void OnCompleteExit()
    {
        EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Settings);
        _container.SetActive(false);
    }

    public void ResetPosition()
    {
        frame.transform.localPosition = originPos;
    }
}
