/*
 * Controls the in-game quick menu panel and, when _type is 1, its equipped-rod display. At start
 * the Container child shows only in the Ocean scene. Later it shows only while the scene is
 * OceanBegin, and the hide event hides it. Rod level and sprite load in Start and reload on each
 * rod-change event.
 */
using UnityEngine;

using UnityEngine.UI;

public class InGameQuickMenu : MonoBehaviour {

    GameObject _container;
    public int _type = 0;

    public Text _textLevel;
    public Image _rodImage;
    InventoryRodData.InventoryRod _rodData;

	void Awake ()
    {
        // FindChild needs a direct child named Container; without one, the .gameObject access
        // throws.
        _container = transform.FindChild("Container").gameObject;
        _container.SetActive(false);
        if (Application.loadedLevelName != "Ocean")
        {
            _container.SetActive(false);
        }
        else
        {
            _container.SetActive(true);
        }
    }

    void OnEnable ()
    {
        EventManager.onChangeGameSceneEvent += this.HandleonChangeGameSceneEvent;
        EventManager.onHideInGameQuickMenuEvent += HandleonHideInGameQuickMenuEvent;
        EventManager.onChangeRodEquipmentEvent+= HandleonChangeRodEquipmentEvent;
	}

    void OnDisable ()
    {
        EventManager.onChangeGameSceneEvent -= this.HandleonChangeGameSceneEvent;
        EventManager.onHideInGameQuickMenuEvent -= HandleonHideInGameQuickMenuEvent;
        EventManager.onChangeRodEquipmentEvent -= HandleonChangeRodEquipmentEvent;

    }

    void Start()
    {
        UpdateRodEquipment();
    }

    void HandleonChangeRodEquipmentEvent ()
    {
        UpdateRodEquipment();
    }

    void UpdateRodEquipment ()
    {
        // Only a type-1 menu has rod UI, so other instances skip the inventory lookups.
        if (_type != 1)
            return;
        _rodData = InventoryRodData.Instance.GetEquippedData();
        _textLevel.text = "Lvl." + _rodData.level.ToString();
        // Every "I" is removed from the model's rodId before the path is formed, so an id of "I3"
        // would load "Assets/Textures/Rods/Rod3".
        _rodImage.sprite = Resources.Load<Sprite>("Assets/Textures/Rods/Rod" + RodModel.Instance.GetRodData(_rodData.rodId).rodId.Replace("I", string.Empty));
    }

    public void InventoryOnClick ()
    {
        // Opening equipment works only from OceanBegin; taps in any other scene do nothing, not
        // even the sound.
        if (GameController._currentGameScene != GameController.GameScene.OceanBegin)
            return;

        AudioManager.PlaySound("sfxSwitch");
        EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Equipment);
    }

    void HandleonHideInGameQuickMenuEvent ()
    {
        _container.SetActive(false);
    }

	void Update()
    {
	
	}

    void HandleonChangeGameSceneEvent (GameController.GameScene gameScene)
    {
        switch (gameScene)
        {
            case GameController.GameScene.OceanBegin:
                _container.SetActive(true);
                break;
            default:
                _container.SetActive(false);
                break;
        }
    }
}
