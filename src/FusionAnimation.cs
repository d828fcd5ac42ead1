/*
 * Runs the end of a rod fusion. It puts both rods back at the world positions they had on Awake
 * and asks RodFusionManager to create the fused item. It then shrinks the circle and hides it
 * through an iTween callback.
 */
using UnityEngine;

public class FusionAnimation : MonoBehaviour 
{
	public GameObject baseRod;
	public GameObject sacrificeRod;
	public GameObject circle;

	private Vector3 baseinitPos;
	private Vector3 sacrificeinitPos;

	public void Awake()
	{
		baseinitPos = baseRod.transform.position;
		sacrificeinitPos = sacrificeRod.transform.position;
	}
	
	public void AnimateFusion()
	{
	}

	public void OnCompleteAnimation()
	{
		baseRod.transform.position = baseinitPos;
		sacrificeRod.transform.position = sacrificeinitPos;
		Debug.Log("Animation has finished, now create fusion item");
		RodFusionManager.Instance.CreateFusionItem();
		// When the circle has shrunk to 0.1 over one second, iTween calls HideCircle by name on
		// this object.
		iTween.ScaleTo(circle, iTween.Hash("x", 0.1f,
											"y", 0.1f,
											"time", 1f,
											"oncomplete", "HideCircle",
											"oncompletetarget", this.gameObject));
	}

	void ShowCircle()
	{
		Debug.Log("Showing circle");
		circle.SetActive(true);
	}

	void HideCircle()
	{
		circle.SetActive(false);
	}
}
