/*
 * Keeps the in-game dashboard's fuel, gold and pearl texts and its fuel timer in step with player
 * progression data by reacting to EventManager events while the component is enabled. OnEnable
 * subscribes and draws all three values at once. OnDisable removes the same handlers, so a
 * disabled HUD gets no updates. Awake publishes the component as a static instance. Both button
 * handlers request a scene change only while the dashboard menu scene is current.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_InGameHUD : MonoBehaviour {

	public GameObject UIDashboard;
	public Text _textFuel, _textGold, _textPearl, _textFuelTimer;

	/// <summary>
	/// Holds the last instance to run Awake; nothing else here assigns it.
	/// </summary>
	private static UI_InGameHUD _instance;

	public static UI_InGameHUD Instance
	{
		get{ return _instance;}
	}
	private void Awake()
	{
		_instance = this;
	}

	private void OnEnable()
	{
		EventManager.onUpdateUIEvent += HandleonUpdateUIEvent;
		EventManager.onShowDashBoardUIEvent += HandleonShowDashBoardUIEvent;
		EventManager.onHideDashBoardUIEvent += HandleonHideDashBoardUIEvent;
		EventManager.onUpdateFuelTimerEvent += HandleonUpdateFuelTimerEvent;
		// Catches up on values that changed while the HUD was disabled and missing events.
		Render();
	}
	private void OnDisable()
	{
		EventManager.onUpdateUIEvent -= HandleonUpdateUIEvent;
		EventManager.onShowDashBoardUIEvent -= HandleonShowDashBoardUIEvent;
		EventManager.onHideDashBoardUIEvent -= HandleonHideDashBoardUIEvent;
		EventManager.onUpdateFuelTimerEvent -= HandleonUpdateFuelTimerEvent;
	}

	void HandleonUpdateFuelTimerEvent (string text)
	{
		_textFuelTimer.text = text;
	}

	void Render()
	{
		UIDashboard.SetActive(true);
		_textFuel.text = PlayerProgressionData.Instance.Playerfuel.ToString();
		_textGold.text = PlayerProgressionData.Instance.PlayerGold.ToString();
		_textPearl.text = PlayerProgressionData.Instance.PlayerPearl.ToString();
	}

	/// <summary>
	/// Refreshes only the text for the currency that changed; other UI types are ignored.
	/// </summary>
	void HandleonUpdateUIEvent (UIManager.UIType uiType)
	{
		switch (uiType)
		{
		case UIManager.UIType.FUEL:
			_textFuel.text = PlayerProgressionData.Instance.Playerfuel.ToString();
			break;
		case UIManager.UIType.GOLD:
			_textGold.text = PlayerProgressionData.Instance.PlayerGold.ToString();
			break;
		case UIManager.UIType.PEARL:
			_textPearl.text = PlayerProgressionData.Instance.PlayerPearl.ToString();
			break;
		}
	}

	void HandleonHideDashBoardUIEvent ()
	{
		UIDashboard.SetActive(false);
	}

	void HandleonShowDashBoardUIEvent ()
	{
		UIDashboard.SetActive(true);
	}

	public void OnLucasBtnClick()
	{
		// A click in any other scene does nothing.
		if(GameController._currentGameScene == GameController.GameScene.Menu_DashBoard)
		{
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Equipment);
		}
	}
	public void OnPauseBtnClick()
	{
		if(GameController._currentGameScene == GameController.GameScene.Menu_DashBoard)
		{
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Settings);
		}
	}
}
