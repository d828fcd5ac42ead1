/*
 * Premium shop window driven by the game scene. Entering Town_Shop shows the frame and plays the
 * come-in animation, and Escape or the exit button plays the come-out animation. OnCompleteExit
 * then goes to Town when the loaded level is "Town", or to the previous scene when it is "Ocean",
 * and in either case hides the frame and resets the animator to idle.
 */
using UnityEngine;

public class UIPremiumShop : MonoBehaviour
{

    private Animator animasi;
    private GameObject _container;
    private void Awake()
    {
        animasi = GetComponent<Animator>();
        _container = transform.FindChild("FrameTemplate").gameObject;
        _container.SetActive(false);
    }

    private void OnEnable()
    {
        EventManager.onChangeGameSceneEvent += HandleOnChangeGameSceneEvent;
    }

    private void OnDisable()
    {
        EventManager.onChangeGameSceneEvent -= HandleOnChangeGameSceneEvent;
    }

    private void Update()
    {
        // Checked every frame: outside Town_Shop the animator is switched off and the frame is
        // hidden, whatever state they were left in.
        if (GameController._currentGameScene != GameController.GameScene.Town_Shop)
        {
            animasi.enabled = false;
            _container.SetActive(false);
            return;
        }

        if (!GameController._isInputEnable) return;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickBtnExit();
        }
    }

    private void HandleOnChangeGameSceneEvent(GameController.GameScene gameScene)
    {
        switch (gameScene)
        {
            case GameController.GameScene.Town_Shop:
                _container.SetActive(true);
                // The animator is re-enabled before playing, because Update turns it off outside
                // the shop.
                animasi.enabled = true;
                animasi.Play("UIComeIn");
                break;
            default:
                _container.SetActive(false);
                animasi.Play("UIIdle");
                break;
        }
    }

    public void OnClickBtnExit()
    {
        if (GameController._currentGameScene != GameController.GameScene.Town_Shop) return;
        AudioManager.PlaySound("sfxBack");
        // This only starts the exit animation; the scene change and hiding happen in
        // OnCompleteExit.
        animasi.Play("UIComeOut");
    }

    private void OnCompleteExit()
    {
        if (Application.loadedLevelName == "Town")
        {
            Debug.Log("UI PREMIUM SHOP EXIT TO TOWN");
            EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);
        }
        else if (Application.loadedLevelName == "Ocean")
        {
            EventManager.ChangeGameSceneMethod(GameController._previousGameScene);
        }
        // In any other level no scene change is made, but the frame is still hidden.
        _container.SetActive(false);
        animasi.Play("UIIdle");
    }
}
