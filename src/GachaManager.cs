/*
 * Starts a chest purchase from the dashboard. The gold chest needs 5000 gold or a stored common
 * chest, and the premium chest needs 50 pearls or a stored premium chest. Either one records the
 * type, shows the gacha scene and hides the dashboard. BacktoScene later restores the dashboard
 * and plays the container animation for the recorded type. The free chest only plays its animation
 * and stamps the claim time.
 */
using UnityEngine;

public class GachaManager : MonoBehaviour {
	
	public Animator containerAnimate;
	public GameObject gacha;
	private int typeGacha = 0;

	public void OnEnable(){
		gacha.SetActive(false);  
	}

	public void OnGoldPress(){
		// This only checks that the player can afford the chest; the cost is charged elsewhere.
		if(PlayerProgressionData.Instance.PlayerGold >= 5000 || GachaInventory.Instance.QtyCommon > 0){
			AudioManager.PlaySound("sfxConfirm");
			typeGacha = 1;
			Debug.Log("CHANGE TYPE GACHA TO 1");
			gacha.gameObject.SetActive(true);
			AudioManager.PlaySound("sfx_gachadropcane");
			gacha.GetComponent<UI_Gatcha_Scene>().PlayAnimation(typeGacha);
			EventManager.HideDashBoardUIMethod();
			Invoke("CheckBackToScene",8.0f);
		}
	}
	public void OnPremiumPress(){
		if(PlayerProgressionData.Instance.PlayerPearl >= 50 || GachaInventory.Instance.QtyPremium > 0){
			AudioManager.PlaySound("sfxConfirm");
			typeGacha = 2;
			Debug.Log("CHANGE TYPE GACHA TO 2");
			gacha.gameObject.SetActive(true);
			AudioManager.PlaySound("sfx_gachadropcane");
			gacha.GetComponent<UI_Gatcha_Scene>().PlayAnimation(typeGacha);
			EventManager.HideDashBoardUIMethod();
			Invoke("CheckBackToScene",8.0f);
		}
	}
	void CheckBackToScene(){
	}
	public void BacktoScene(){
		EventManager.ShowDashBoardUIMethod();
		gacha.gameObject.SetActive(false);
		// typeGacha starts at 0, so calling this before any purchase plays the platinum container.
		if(typeGacha == 1){
			containerAnimate.Play("Container_Gold_Chest");
		}else{
			containerAnimate.Play("Container_Platinum_Chest");
		}
	}
	public void OnFreePress(){
		if(!DailyGachaGenerator.Instance.DailyGacha())return;
		containerAnimate.Play("Container_Daily_Chest");
		// The claim time is stamped only after DailyGacha confirms the reward is available.
		DailyGachaGenerator.Instance.SetLastTime();
		AudioManager.PlaySound("sfxConfirm");
	}
}
