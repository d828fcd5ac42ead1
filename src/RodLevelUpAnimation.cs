/*
 * Drives the rod experience bar on the level-up screen. SetBaseRod must run first: it stores the
 * rod with its current level and exp, and draws the bar at its saved percentage. Animate then
 * builds one ExpClass segment per level crossed and either starts StartAnimation or, for a maxed
 * rod, finishes at once. StartAnimation fills each segment in turn, notifying
 * RodLevelUpInGameManager on each new level and when done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class RodLevelUpAnimation : MonoBehaviour
{
	public RectTransform barLevel;
	public GameObject levelUp;
	public Text textExp;
	public Text rodLevel;
	public GameObject maxSign;
	
	private InventoryRodData.InventoryRod baseRod;
	
	private List<ExpClass> Exps;
	
	/// <summary>
	/// The bar's full width, captured before any resizing, turns 0–1 fractions into widths.
	/// </summary>
	private float initWidth;
	
	private int currentLevel;
	private int nextLevel;
	private float currentEXP;
	private int animCount;
	private float speedAnimation = 0.5f;
	
	
	void Awake ()
	{
		initWidth = barLevel.sizeDelta.x;
	}
	
	public void SetBaseRod (int id)
	{
		baseRod = InventoryRodData.Instance.GetInventoryRod (id);
		
		currentLevel = baseRod.level;
		currentEXP = InventoryRodData.Instance.GetExpByLevel (baseRod.inventId);
		
		Render (baseRod);
	}
	
	void Render (InventoryRodData.InventoryRod rod)
	{
		maxSign.SetActive (false);
		RenderLevelBar (rod.percentExp);
	}
	
	void RenderLevelBar (float percent)
	{
		barLevel.sizeDelta = new Vector2 (initWidth * percent, barLevel.sizeDelta.y);
	}
	
	public void Animate (float exp)
	{
		int next = baseRod.level;
		
		// The stored level is compared with baseRod.level read again now. Going from level 3 to
		// level 5 gives three segments; no level gain gives one.
		animCount = next - currentLevel + 1;
		
		Exps = new List<ExpClass> ();
		float totalExp = 0;
		
		// Example: current exp 40 with needs of 100 and 150, gain 180, one level up. Segment 0
		// runs 40 to 100 and totalExp becomes 60. Segment 1 ends at 180 - 60 = 120, within its
		// need of 150. With only one segment, the end is the gain plus the current exp.
		for (int i = 0; i < animCount; i++) {
			RodModel.RodLevel lvl = RodModel.Instance.GetRodLevelData (baseRod.rodId, currentLevel + i);
			
			float startExp = 0;
			float endExp = lvl.exp;
			
			// The last entry ends at the gained exp minus what the earlier levels used (plus the old
			// exp when it is also the first), clamped to that level's need.
			if (i == animCount - 1) {
				endExp = exp - totalExp + (i == 0 ? currentEXP : 0);
			}
			
			if (i == 0) {
				startExp = currentEXP;
				
				totalExp += lvl.exp - currentEXP;
			} else {
				totalExp += lvl.exp;
			}
			
			ExpClass obj = new ExpClass (startExp, Mathf.Clamp (endExp, 0, lvl.exp), lvl.exp, lvl.level);
			Exps.Add (obj);
        }
		
		// The segments are built even for a maxed rod, but the bar animation is skipped.
		// CompletedAnimation still runs, so the manager's Next button appears.
		if (InventoryRodData.Instance.IsMax (baseRod.inventId)) {
			maxSign.SetActive (true);
			textExp.gameObject.SetActive (false);
			
			CompletedAnimation ();
			
			return;
		}
		StartCoroutine (StartAnimation ());
	}

	IEnumerator ShowRodAnimation (float filter)
	{
		Vector2 size = barLevel.sizeDelta;
		float gap = barLevel.sizeDelta.x;
		
		while (gap < filter) {
			float timer = 0;
			while (timer < 0.01f) {
				yield return 0;
				timer += Time.deltaTime;
			}
			
			gap += 14.24f;
			
			size.x += 14.24f;
			
			if (barLevel.sizeDelta.x >= 500 && size.x >= 712f) {
				size.x = 0;
				EventManager.ShowLevelUpAnimationUIRodLevelUpMethod ();
			}
			
			barLevel.sizeDelta = size;
		}
		
		CompletedAnimation ();
	}
	
	IEnumerator StartAnimation ()
	{
		Debug.Log ("ANIMATION FOR ROD LEVEL UP + init width = " + initWidth);

		int i = 0;
		
		Vector2 size = barLevel.sizeDelta;
		size.x = 0;

		int startExp = (int)Exps [i].startExp;
		
		if (i == animCount - 1) {
			speedAnimation = 1f;
		} else {
			speedAnimation = 0.5f;
			
		}

		// speedAnimation is the seconds needed to fill a whole bar: 1 for the last segment and 0.5
		// otherwise. The timer starts at the fraction already filled, so 40 of 100 at 0.5 gives
		// 0.2.
		float timer = speedAnimation * (startExp / Exps [i].expReq);

		while (i < animCount) {

			// The current segment fills until the timer reaches its end fraction in the same time
			// units.
			if (timer < speedAnimation * (Exps[i].endExp/Exps[i].expReq)) {

				timer += Time.deltaTime;

				// The displayed exp comes from the timer fraction times the level's need, capped
				// at the segment's end value.
				startExp = Mathf.Clamp( (int)(Exps [i].expReq * (timer / speedAnimation)),0,(int)Exps[i].endExp);

				size.x = Mathf.Clamp(((timer/speedAnimation) * initWidth),0,initWidth);
				barLevel.sizeDelta = size;
			} else {
				// Moving to the next segment empties the bar, shows the new level and lets the
				// manager display that level's stats.
				i++;

				if (i == animCount) {
					break;
				}

				if (i == animCount - 1) {
					speedAnimation = 1f;
				} else {
					speedAnimation = 0.5f;
				}
				startExp = (int)Exps [i].startExp;

				size.x = 0;
				timer = 0;

				rodLevel.text ="Lv."+ Exps[i].level.ToString();

				RodLevelUpInGameManager.Instance.PlayRodLevelUp(Exps[i].level);
			}

			textExp.text = startExp.ToString() + " / " + Exps[i].expReq.ToString();
			barLevel.sizeDelta = size;
			// Waiting Time.deltaTime seconds gives roughly one frame between steps.
			yield return new WaitForSeconds(Time.deltaTime);
		}
		CompletedAnimation ();
	}

	void CompletedAnimation ()
	{
		RodLevelUpInGameManager.Instance.FinishAnimation();
	}
	
	/// <summary>
	/// One level's part of the animation. startExp and endExp are in exp units, and expReq is that
	/// level's full requirement, used to turn them into fractions.
	/// </summary>
	public class ExpClass
	{
		public float startExp;
		public float endExp;
		public float expReq;
		public int level;
		
		public ExpClass (float _startExp, float _endExp, float _expReq, int _level)
		{
			startExp = _startExp;
			endExp = _endExp;
			expReq = _expReq;
			level = _level;
		}
	}
}
