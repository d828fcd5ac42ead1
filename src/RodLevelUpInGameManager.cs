/*
 * Runs the post-game rod level-up screen. The show-result event opens the background and the
 * FrameTemplate container and walks RodUsageManager's rod list by rodLoop. For each rod,
 * PerformRodLevelUp refreshes the item and stats, adds the gained exp and starts
 * RodLevelUpAnimation. That animation calls PlayRodLevelUp on each new level and FinishAnimation
 * at the end. FinishAnimation reveals the Next button, and NextRod either shows the next rod or
 * closes the screen once all have been shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RodLevelUpInGameManager : MonoBehaviour
{
	private GameObject _container;
	public RodItem _rodItem;

	public RodBaseDataItem rodBase;
	public RodLevelUpAnimation animation;
	public Text rodName;
	public Text rodDamage;
	public Text rodPower;
	public Text rodHealth;

	public Animator anim;

	public GameObject btnNext;

	public GameObject background;

	private int rodLoop = 0;

	public List<RodUsageManager.RodUsage> rodsUsed;



	private static RodLevelUpInGameManager _instance;

	public static RodLevelUpInGameManager Instance {
		get {
			return _instance;
		}
	}
	
	void Awake ()
	{
		_instance = this;
		// A child named FrameTemplate is required. It stays hidden until the result event opens
		// it.
		_container = transform.FindChild ("FrameTemplate").gameObject;
		_container.SetActive (false);
	}

	void OnEnable ()
	{
		EventManager.onShowRodLevelUpResultEvent += HandleonShowRodLevelUpResultEvent;

		// Each enable hides the Next button and background, so the screen opens only through the
		// event.
		btnNext.SetActive (false);

		background.SetActive(false);
	}

	void OnDisable ()
	{
		EventManager.onShowRodLevelUpResultEvent -= HandleonShowRodLevelUpResultEvent;
	}

	void Start ()
	{
	
	}

	void HandleonShowRodLevelUpResultEvent ()
	{
		Debug.Log("RHandleonShowRodLevelUpResultEvent RRRRRRRRRRRRRRRRRRRRRRRRRRRR");
		background.SetActive(true);
		_container.SetActive (true);
		
		ShowAllRods ();
	}


	public void ShowAllRods()
	{
		rodLoop = 0;
		// This shares the manager's List object instead of copying it, so later changes to that
		// list show up here.
		rodsUsed = RodUsageManager.Instance._rodItems;
		if (rodsUsed.Count > 0) {
			PerformRodLevelUp();
		}
		else{
			WaitAndClose();
		}
	}

	public void PlayRodLevelUp(int rLevel)
	{
		anim.Play("RoadLevelUp_Add_LVL");
		// rodLoop picks the rod. The stats shown are those for the level just reached, ahead of
		// the final values that FinishAnimation renders.
		InventoryRodData.InventoryRod rod = InventoryRodData.Instance.GetInventoryRod (rodsUsed[rodLoop]._rodId);
		
		RodModel.RodLevel rodLevel = RodModel.Instance.GetRodLevelData (rod.rodId, rLevel);

		rodDamage.text = rodLevel.damage.ToString ();
		rodPower.text = rodLevel.rodPower.ToString ();
		rodHealth.text = rodLevel.lineStrength.ToString ();
	}

	public void FinishAnimation()
	{
		InventoryRodData.InventoryRod rod = InventoryRodData.Instance.GetInventoryRod (rodsUsed[rodLoop]._rodId);
		RenderRodStats (rod);
		
		btnNext.SetActive (true);
	}

	public void NextRod()
	{
		Debug.Log("CLICK TO NEXT ROD");
		btnNext.SetActive (false);
		rodLoop++;
		// rodLoop is incremented before these checks. An empty list, or running past the last rod,
		// closes the screen.
		if (rodsUsed.Count == 0) {
			WaitAndClose();
			return;
		}
		
		if (rodLoop < RodUsageManager.Instance._rodItems.Count) {
			PerformRodLevelUp ();
			Debug.Log("Should have show animation for next rod " + rodLoop);
		} else {
			WaitAndClose ();
		}
	}

	void WaitAndClose()
	{
		// Closing is immediate: the idle state plays and both panels are hidden in the same call.
		anim.Play("RodLevelUpIdle");
		_container.SetActive (false);
		background.SetActive(false);
	}

	void PerformRodLevelUp ()
	{	

		Debug.Log("Perform rod level up " + rodLoop);
		
		anim.Play("RodLevelUpRight");
		
		InventoryRodData.InventoryRod rod = InventoryRodData.Instance.GetInventoryRod (rodsUsed[rodLoop]._rodId);
		
		// SetBaseRod reads the rod's level and exp before AddExp is called. Animate reads the
		// level again afterwards to count the levels crossed.
		rodBase.RefreshStats(rod.inventId);
		animation.SetBaseRod (rod.inventId);
		_rodItem.gameObject.name = "Rod" + rodsUsed[rodLoop]._rodId.ToString();
		_rodItem.ShowItemData ();
		
		RodModel.RodLevel rodLevel = RodModel.Instance.GetRodLevelData (rod.rodId, rod.level);
		RodModel.RodLevelEXP levelEXP = RodModel.Instance.GetLevelEXPData (rod.level);
		
		float expfilter = rod.percentExp * levelEXP.totalExp;
		
		RenderRodStats (rod);
		rodBase.AddExp(rodsUsed[rodLoop]._expGain);
		ShowAnimate(rodsUsed[rodLoop]._expGain);
	}

	void ShowAnimate (int exp)
	{

		Debug.Log ("This is showing animation level up");

		animation.Animate (exp);
		_rodItem.ShowItemData ();
	}
	
	/// <summary>
	/// Every stat is read from RodModel at the rod's stored level.
	/// </summary>
	void RenderRodStats (InventoryRodData.InventoryRod rod)
	{
		rodName.text = RodModel.Instance.GetRodData (rod.rodId).rodName;
		
		rodDamage.text = RodModel.Instance.GetRodLevelData (rod.rodId, rod.level).damage.ToString ();
		rodPower.text = RodModel.Instance.GetRodLevelData (rod.rodId, rod.level).rodPower.ToString ();
		rodHealth.text = RodModel.Instance.GetRodLevelData (rod.rodId, rod.level).lineStrength.ToString ();
	}
}
