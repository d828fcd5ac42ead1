/*
 * Drives a boat-upgrade screen: it reads the current boat id and level from BoatInventory, looks
 * up their data in BoatModel, and redraws the boat model, name, price and upgrade button. Pressing
 * the button takes the level's cost from the player's gold and starts the BoatUpgradeAnimation.
 * While that animation runs, the button switches to a pearl state and a second press opens a
 * confirmation popup. FinishingUpgrade raises the boat level in the inventory and redraws
 * everything. A static Instance points at the most recently awoken manager.
 */
using UnityEngine;

public class BoatManager : MonoBehaviour {
	public Transform itemParent;
	public tk2dUIItem button;
	public tk2dTextMesh textName;
	public tk2dTextMesh textPrice;
	private GameObject boatItem;
	public GameObject pearl;

	public BoatUpgradeAnimation boatUpgrade;

	public GameObject TutorialText;
	public GameObject popUpConfirmation;

	private static BoatManager _instance;
	public static BoatManager Instance { get { return _instance; } }
	
	int boatId;
	int boatLevel;
	BoatModel.BoatStructure boatData;
	BoatModel.BoatLevelStruct Level;
	
	void Awake(){
		_instance = this;
	}
	
	/// <summary>
	/// Order matters: id and level are read first because GetBoatData and GetBoatLevelData use
	/// them, and every Render method uses the fetched data.
	/// </summary>
	public void RefreshData(){
		boatId = GetBoatId();
		boatLevel = GetBoatLevel();
		boatData = GetBoatData();
		Level = GetBoatLevelData();
		RenderImage();
		RenderName();
		RenderPrice();
		RenderButton();
	}

	void OnEnable () {
		button.OnReleaseUIItem += OnButtonPressed;
		button.GetComponentInChildren<tk2dTextMesh>().text = "UPGRADE";
		RefreshData();
		boatUpgrade.EnableManual();
		popUpConfirmation.SetActive(false);
		TutorialText.SetActive(true);
		// Invoke finds the method by its name string, so renaming TurnOffTutorial would silently
		// leave the hint visible.
		Invoke("TurnOffTutorial", 3);
	}
	
	void TurnOffTutorial(){
		TutorialText.SetActive(false);
	}
	
	void OnDisable () {
		// Unsubscribing here keeps repeated enables from stacking duplicate handlers.
		button.OnReleaseUIItem -= OnButtonPressed;
	}
	
	void OnButtonPressed(tk2dUIItem item){
        Debug.Log("Boat upgrade is going " + boatUpgrade.IsGoing);
        // A press is ignored when gold is short and no upgrade is running. For example, with a
        // cost of 500 and 300 gold, it returns silently. While an upgrade runs, the press always
        // goes on to the popup branch.
        if (Level.cost > PlayerProgressionData.Instance.PlayerGold && !boatUpgrade.IsGoing)
            return;

		AudioManager.PlaySound("sfxPurchase");

        if (boatUpgrade.IsGoing) {
            Debug.Log("Pressed button when upgrade is going");
            popUpConfirmation.SetActive(true);
            return;
        }


		iTween.PunchScale(item.gameObject, iTween.Hash("x", 0.3f, "y", 0.3f, "time", 0.3f));
		// Gold is charged as soon as the animation starts, but the level itself only rises in
		// FinishingUpgrade.
		PlayerProgressionData.Instance.AddPlayerGold(-1 * Level.cost, "Upgrade Boat");
		boatUpgrade.StartAnimation();
		RenderButton();
	}
	
	int GetBoatId(){
		return BoatInventory.Instance.items.boatId;
	}
	
	int GetBoatLevel(){
		return BoatInventory.Instance.items.boatLevel;
	}
	
	BoatModel.BoatStructure GetBoatData(){
		return BoatModel.Instance.GetBoatData(boatId);	
	}
	
	BoatModel.BoatLevelStruct GetBoatLevelData(){
		return BoatModel.Instance.GetBoatLevelData(boatLevel);	
	}
	
	void RenderImage(){
		if(boatItem != null)
			Destroy(boatItem);
		// Id and level are joined with no separator, so boat 1 at level 2 loads "Boat_12". The
		// Destroy above removes the previous model first.
		boatItem = (GameObject)Instantiate(Resources.Load("Assets/Boats/Boat_" + boatId + "" + boatLevel));
		boatItem.transform.SetParent(itemParent);
		boatItem.name = "Boat";
		//Render Offset
		switch (boatLevel){
		case 1:
			boatItem.transform.localPosition = new Vector3(-0.31f, 0.02f, -2);
			break;
		case 2:
			boatItem.transform.localPosition = new Vector3(-0.22f, -0.08f, -2);
			break;
		case 3:
			boatItem.transform.localPosition = new Vector3(-0.35f, -0.14f, -2);
			break;
		case 4:
			boatItem.transform.localPosition = new Vector3(-0.66f, -0.8f, -2);
			break;
		default:
			boatItem.transform.localPosition = new Vector3(-0.8f, -0.8f, -2);
			break;
		}
	}
	
	void RenderName(){
		textName.text = boatData.name + " LEVEL " + boatLevel;
	}
	
	void RenderPrice(){
		textPrice.text = Level.cost + "";
	}
	
	void RenderButton(){
        if (Level.cost > PlayerProgressionData.Instance.PlayerGold && !boatUpgrade.IsGoing)
        {
			button.GetComponent<tk2dSlicedSprite>().color = Color.grey;
		}else{
			button.GetComponent<tk2dSlicedSprite>().color = Color.white;
		}
        if (boatUpgrade.IsGoing)
        {
			button.GetComponentInChildren<tk2dTextMesh>().text = "10";
			button.GetComponent<tk2dSlicedSprite>().SetSprite("button_squere");
			pearl.SetActive(true);
		}
		else{
			button.GetComponentInChildren<tk2dTextMesh>().text = "UPGRADE";
			button.GetComponent<tk2dSlicedSprite>().SetSprite("button_long_green");
			pearl.SetActive(false);
		}
	}
	
	public void FinishingUpgrade(){
		Debug.Log("Finish upgrade now level boat is " + BoatInventory.Instance.items.boatLevel);
		// The log shows the level from before UpgradeBoat. RefreshData then re-reads the new level
		// and its cost.
		BoatInventory.Instance.UpgradeBoat();
		button.GetComponent<tk2dSlicedSprite>().color = Color.white;
		RefreshData();
	}
	

	public void OnSpeedUpUpgrade(){
		boatUpgrade.FinishingUpgrade();
	}
	
}
