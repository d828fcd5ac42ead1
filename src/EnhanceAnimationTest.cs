/*
 * Feeds the level bar's fill into the Animator's "Value" float every frame. It clears the
 * "Animated" flag, which the button sets, once the fill goes above half.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnhanceAnimationTest : MonoBehaviour 
{
	public Animator levelAnimate;
	public Image levelBar;

	public void OnButtonPressed()
	{
		levelAnimate.SetBool("Animated", true);
	}

	void OnEnable()
	{
		levelAnimate.SetFloat("Value", levelBar.fillAmount);
	}

	void Update()
	{
		levelAnimate.SetFloat("Value", levelBar.fillAmount);
		if(levelBar.fillAmount > 0.5f)
		{
			// The fill read before clearing the bool is written back, so the bar keeps the value
			// it had at that moment.
			float temp = levelBar.fillAmount;
			levelAnimate.SetBool("Animated", false);

			levelBar.fillAmount = temp;
		}
	}
}
