/*
 * Plays the chest-opening animation for the chosen type. When the animation finishes, it rolls the
 * reward on the wooden set for type 1 or on the premium set for any other value, refreshes that
 * set's button and hides the treasure canvas.
 */
using UnityEngine;

public class GachaTreasure : MonoBehaviour {

	public GameObject canvasTreasure;
	private Animator animate;
	public GachaWoodenSet gachaWooden;
	public GachaPremiumSet gachaPremium;
	private int typeGacha;

	void Awake(){
		animate = GetComponent<Animator>();
	}

	public void PlayAnimation(int num){
		typeGacha = num;
		if(typeGacha == 1){
			animate.Play("Open");
		}else{
			animate.Play("Platinum_Chest_Open");
		}
	}

	public void SetType(int type){
		typeGacha = type;
	}

	public void FinishAnimation(){
		if(typeGacha == 1){
			gachaWooden.CalculateCommonRod();
			gachaWooden.CheckButton();
		}else{
			gachaPremium.CalculateCommonRod();
			gachaPremium.CheckButton();
		}
		canvasTreasure.SetActive(false);
	}
}
