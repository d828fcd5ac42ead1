/*
 * Plays the opening animation of one of three chest animators, chosen by an id of 0, 1 or 2; any
 * other id plays nothing.
 */
using UnityEngine;

public class GachaAnimation : MonoBehaviour {

	public Animator woodenAnimate;
	public Animator goldAnimate;
	public Animator premiumAnimate;

	public void AfterFinish(int id){
		if(id == 0){
			woodenAnimate.Play("Open_02");
		}
		if(id == 1){
			goldAnimate.Play("Gold_Chest_Open");
		}
		if(id == 2){
			premiumAnimate.Play("Open");
		}

	}
}
