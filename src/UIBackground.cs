/*
 * Shows a background panel for every game scene except Init, and reacts to scene change events
 * only while this object is enabled.
 */
using UnityEngine;

public class UIBackground : MonoBehaviour
{
    private GameObject _container;
    private void Awake()
    {
        // The child must be named "Panel"; it stays hidden until the first scene change event.
        _container = transform.FindChild("Panel").gameObject;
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


    private void HandleOnChangeGameSceneEvent(GameController.GameScene gameScene)
    {
        switch (gameScene)
        {
            case GameController.GameScene.Init:
                _container.SetActive(false);
                break;
            default:
                _container.SetActive(true);
                break;
        }
    }
}
