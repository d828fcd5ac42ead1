/*
 * Runs the tension potion button: it shows the potion count and, during an ocean battle, turns on
 * the force power-up for 15 seconds. Using it needs the OceanBattle scene, no running cooldown,
 * and either the cheat flag or at least one potion. The count refreshes one second after each
 * enable, after each use and on entering battle mode, which also switches off the force power-up.
 */
using UnityEngine;
using System.Collections;

public class itemTensionPotion : MonoBehaviour {
	public CoolDownClass _coolDownObj;
	public tk2dTextMesh _textItem;

	// Use this for initialization
	void OnEnable () {
		StartCoroutine(PerformUpdateItem());
		_coolDownObj.gameObject.SetActive(false);
		_coolDownObj._isCoolingDown=false;
		EventManager.onUpdateEnterBattleModeEvent += HandleonUpdateEnterBattleModeEvent;
	}

	IEnumerator PerformUpdateItem()
	{
		yield return new WaitForSeconds(1f);
		UpdateItem();
	}

	void OnDisable() {
		EventManager.onUpdateEnterBattleModeEvent -= HandleonUpdateEnterBattleModeEvent;
	}

	void Start () {
		// Before event progression state 8 the whole item is hidden.
		if(PlayerProgressionData.Instance.EventProgressionState<8)
		{
			gameObject.SetActive(false);
		}
	}

	void HandleonUpdateEnterBattleModeEvent ()
	{
		EventManager.DeactivatePowerUpMethod(EventManager.Powerup.Force);
		UpdateItem();
	}

	void UpdateItem()
	{
		if(_textItem.text=="99")
		{
			_textItem.text = "0";
		}
		_textItem.text = "" + InventoryItemsData.Instance.GetInventoryItem(2).qty.ToString() ;
		_textItem.Commit();
	}

	void UseTensionPotion()
	{
		if(GameController._currentGameScene!=GameController.GameScene.OceanBattle)
		{
			return;
		}
		if(_coolDownObj._isCoolingDown)
		{return;}

		if(GameController._cheatPowerUp)
		{
			ActivateForcePowerUp();
		}
		else
		{
			if(InventoryItemsData.Instance.GetTentionPotion()>0)
			{
				ActivateForcePowerUp();
			}
		}
	}

	void ActivateForcePowerUp ()
	{
		
		AudioManager.PlaySound ("sfxConfirm");
		_coolDownObj.gameObject.SetActive(true);
		// UseTensionPotion is also called when the cheat flag allowed the activation.
		InventoryItemsData.Instance.UseTensionPotion();
		UpdateItem();
		BattleSystem.Instance.EnablePowerUpGlove();
		EventManager.ActivatePowerUpMethod(EventManager.Powerup.Force);
		_coolDownObj.StartCoolingDown();
		StartCoroutine(OnCoolDown());
	}
	
	IEnumerator OnCoolDown()
	{
		// Fifteen seconds after activation the glove and force power-up end; this coroutine does
		// not check the cooldown object.
		yield return new WaitForSeconds(15f);
		BattleSystem.Instance.DisablePowerUpGlove();
		EventManager.DeactivatePowerUpMethod(EventManager.Powerup.Force);
	}

	// Update is called once per frame
	void Update () {
	}
}
