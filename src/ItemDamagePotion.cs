/*
 * Drives a damage potion button during ocean battles: it shows the count of item 1, and on use
 * spends one, turns on BattleSystem's double damage and starts a cooldown. Update counts the
 * effect down and then clears the double damage flag, the cooldown and the indicator. Entering
 * battle mode refreshes the count and sends a power-up deactivation for DAMAGE_BOOSTER.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemDamagePotion : MonoBehaviour {

	public CoolDownClass _coolDownObj;
	public tk2dTextMesh _textItem;
	public tk2dSpriteAnimator _anim;


	bool _isActivate = false;
	float _powerUpCountDown =0f;
	float _powerUpCountDownMax = 15f; //in seconds

    protected void OnEnable()
    {
        _coolDownObj.gameObject.SetActive(false);
        _coolDownObj._isCoolingDown = false;
		_anim.GetComponent<Renderer>().enabled = false;

        EventManager.onUpdateEnterBattleModeEvent += HandleonUpdateEnterBattleModeEvent;

        StartCoroutine(PerformUpdateItem());  
    }


    IEnumerator PerformUpdateItem()
    {
        // The count is read one second after enabling rather than immediately.
        yield return new WaitForSeconds(1f);
        UpdateItem();
    }

    protected void OnDisable()
    {
        EventManager.onUpdateEnterBattleModeEvent -= HandleonUpdateEnterBattleModeEvent;
    }

    void HandleonUpdateEnterBattleModeEvent()
    {
        UpdateItem();

		//--deactivate after enter battle
		EventManager.DeactivatePowerUpMethod((int)InventoryItemsData.BOOSTER_ITEM.DAMAGE_BOOSTER);

    }

    void UpdateItem()
    {
        if (_textItem.text == "99")
        {
            _textItem.text = "0";
        }
        // Sets the text to the current quantity of item id 1; Commit makes tk2d rebuild the mesh
        // with it.
        _textItem.text = string.Empty + InventoryItemsData.Instance.GetInventoryItem(1).qty.ToString();
        _textItem.Commit();
    }

    void UseDamagePotion()
    {

		// Ignored outside the OceanBattle scene and while cooling down; the cheat flag skips the
		// stock check.
		if (GameController._currentGameScene != GameController.GameScene.OceanBattle) 
		{
			return;
		}

		Debug.Log ("Use DamagePotion");
		if (_coolDownObj._isCoolingDown) 
		{
			return;
		}
        Debug.Log("_coolDownObj._isCoolingDown = "+_coolDownObj._isCoolingDown);



		if (GameController._cheatPowerUp) {
			ActivateDamagePotion ();
		} else {

			if (InventoryItemsData.Instance.GetDamagePotion () > 0) {
				ActivateDamagePotion ();
			}
		}
    }

	void ActivateDamagePotion()
	{
		Debug.Log ("damage potion = " + InventoryItemsData.Instance.GetDamagePotion ());
		AudioManager.PlaySound ("sfxConfirm");
		_coolDownObj.gameObject.SetActive(true);
		// Spends one unit and saves before the label is refreshed, so the shown count already
		// reflects the use.
		InventoryItemsData.Instance.UseDamagePotion();
		UpdateItem();
		_coolDownObj.StartCoolingDown();


		//ChangeEffect
		BattleSystem.Instance._powerUpDoubleDamage = true;

		// With a max of 15, the effect lasts 15 seconds of scaled time, counted down in Update.
		_powerUpCountDown = _powerUpCountDownMax;
		_isActivate = true;

	}
	void Start () {
		_isActivate = false;
        // The button stays hidden until progression state reaches 8.
        if (PlayerProgressionData.Instance.EventProgressionState < 8)
        {
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
		if (_isActivate) 
		{
			_powerUpCountDown -= 1f*Time.deltaTime;
			if(_powerUpCountDown <= 0f)
			{
				_isActivate = false;
                _coolDownObj._isCoolingDown = false;

				_anim.GetComponent<Renderer>().enabled = false;
				BattleSystem.Instance._powerUpDoubleDamage = false;

				_coolDownObj.gameObject.SetActive(false);

			}
		}
	}
}
