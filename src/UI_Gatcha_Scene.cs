/*
 * Plays the crane drop for a chest: Drop_Crane for type 1, Drop_Crane_02 for any other type. The
 * stored type is then handed to GachaTreasure either when the animation finishes or when it is
 * skipped. PlayAnimation must run first, since it sets the type that both exits pass on.
 */
using UnityEngine;

public class UI_Gatcha_Scene : MonoBehaviour {
	private Animator animate;
	private int typeGacha;
	public GameObject canvasTreasure;
	public GachaTreasure gachaTreasure;

	void Awake () {
		animate = GetComponent<Animator> ();
	}
	
	public void PlayAnimation (int num) {
		Debug.Log ("SHOULD HAVE PLAYED ANIMATION");
		typeGacha = num;
		if (typeGacha == 1) 
		{
			Debug.Log ("This is animation for golden gacha");
			animate.Play ("Drop_Crane");
		} 
		else 
		{
			Debug.Log ("This is animation for premium gacha");
			animate.Play ("Drop_Crane_02");
		}
	}

	public void FinishAnimation ()
	{
		canvasTreasure.SetActive (true);
		gachaTreasure.PlayAnimation (typeGacha);
		this.gameObject.SetActive (false);
	}
	
	public void OnSkipBtnPress ()
	{
		gachaTreasure.SetType (typeGacha);
		gachaTreasure.FinishAnimation ();
		this.gameObject.SetActive (false);
		// Skipping also stops the crane sound, which the normal finish does not do.
		AudioController.Stop ("sfx_treasurecrane");
	}
}
