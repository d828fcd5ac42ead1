/*
 * Returns from a building info menu to the town. QuitBuildingMenuOnClick raises a scene change to
 * Town and writes a debug line. The lifecycle hooks have empty bodies.
 */
using UnityEngine;

public class UI_Building_InfoMenu : MonoBehaviour
{
	public GameObject _container;
	public GameObject _dockInfoMenu;
	public GameObject _shopInfoMenu;
	public GameObject _fishMarketInfoMenu;
	public GameObject _restaurantInfoMenu;
	public GameObject _boatInfoMenu;
	public tk2dTextMesh _textName;
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	private void Start()
	{
	}
	
	void QuitBuildingMenuOnClick()
	{
		EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);
		Debug.Log("UI BUILDING INFO MENU TO TOWN");
	}
	
	void Update()
	{
	}
}
