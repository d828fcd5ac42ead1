/*
 * Drives the equipment menu frame, showing it when the game scene changes to Menu_Equipment and
 * hiding it for any other scene. On entering, it plays the come-in animation and may show a
 * one-time equip tutorial whose state is stored with ES2. It then opens the encyclopedia or
 * inventory tab depending on PlayerStatusData.toEncyclo. Escape or the exit button plays the
 * come-out animation and returns to the previous scene. Handlers are added in OnEnable and removed
 * in OnDisable so they do not pile up.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInventory : MonoBehaviour {

    private GameObject _container;
    private Animator animasi;

    bool _changeEquipment;

    public GameObject equipTutorial;
    private int _tutorial;
    public UIMenuController menu;
    public TabGeneral invent;
    public TabGeneral encyclopedia;

    private void Awake() {
        animasi = GetComponent<Animator>();
        // Requires a child named FrameTemplate; the frame starts hidden until the equipment scene
        // is entered.
        _container = transform.FindChild("FrameTemplate").gameObject;
        _container.SetActive(false);
    }

    private void LoadTutorial()
    {
        // A missing save key counts as the tutorial not yet shown (0).
        if (ES2.Exists("Save_EquipmentTutorial"))
        {
            _tutorial = ES2.Load<int>("Save_EquipmentTutorial");
        }
        else
        {
            _tutorial = 0;
        }
    }

    private void SaveTutorial()
    {
        ES2.Save(_tutorial, "Save_EquipmentTutorial");
    }

    private void OnEnable()
    {
        LoadTutorial();
        _changeEquipment = false;
        EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
        EventManager.onChangeRodEquipmentEvent += HandleonChangeRodEquipmentEvent;

        equipTutorial.SetActive(false);
    }

    private void OnDisable()
    {
        EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
        EventManager.onChangeRodEquipmentEvent -= HandleonChangeRodEquipmentEvent;
    }

    private void Update() {
        // Runs every frame: outside the equipment scene the animator and frame are kept off.
        // Escape is ignored during a tutorial or while input is disabled.
        if (GameController._currentGameScene != GameController.GameScene.Menu_Equipment) {
            animasi.enabled = false;
            _container.SetActive(false);
            return;
        }

        if (GameController._onTutorial) {
            return;
        }

        if (!GameController._isInputEnable) {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            OnClickBtnExit();
        }
    }

    private void HandleonChangeRodEquipmentEvent()
    {
        _changeEquipment = true;
    }

    private void HandleonChangeGameSceneEvent(GameController.GameScene gameScene)
    {
        switch (gameScene)
        {
            case GameController.GameScene.Menu_Equipment:
                animasi.enabled = true;
                _container.SetActive(true);
                animasi.Play("UIComeIn");
                LoadTutorial();

                // The tutorial shows only at progression state 4, with the counter still 0 and
                // more than one rod owned. Incrementing and saving the counter keeps it from
                // showing again.
                if (PlayerProgressionData.Instance.EventProgressionState == 4 && _tutorial == 0 && InventoryRodData.Instance.items.Count > 1)
                {
                    equipTutorial.SetActive(true);
                    _tutorial++;
                    GameController._onTutorial = true;
                    SaveTutorial();
                }

                Debug.Log("TO ENCYCLO IS " + PlayerStatusData.Instance.toEncyclo);
                if (PlayerStatusData.Instance.toEncyclo)
                {
                    menu.ChooseTab(encyclopedia);
                    // _tab is stored so UIMenuController reopens the same tab the next time it is
                    // enabled.
                    menu._tab = 2;
                }
                else
                {
                    Debug.Log("GO TO INVENTORY");
                    menu.ChooseTab(invent);
                    menu._tab = 1;
                }
                break;
            default:
                animasi.Play("UIIdle");
                _container.SetActive(false);
                break;
        }
    }

    public void OnClickBtnExit() {
        if (GameController._currentGameScene != GameController.GameScene.Menu_Equipment)
            return;

        GameController._isInputEnable = true;
        AudioManager.PlaySound("sfxBack");
        animasi.Play("UIComeOut");
        EventManager.ChangeGameSceneMethod(GameController._previousGameScene);
    }

    void OnCompleteExit() {
        GameController._isInputEnable = true;
        // The return scene is chosen from the loaded Unity scene name: Town when it is "Town",
        // otherwise OceanBegin.
        if (Application.loadedLevelName == "Town")
        {
            EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);
            Debug.Log("UI INVENTORY EXIT TO TOWN");
        }
        else
        {
            EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanBegin);
        }
        _container.SetActive(false);
        animasi.Play("UIIdle");
    }
}
