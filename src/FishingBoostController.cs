/*
 * Switches between two boost panels with a pair of tabs. The pressed tab and its text get the
 * light colours and its panel is shown, while the other tab is dimmed and its panel hidden.
 * Enabling always starts on the first tab. The listeners are removed on disable so re-enabling
 * does not stack them.
 */
using UnityEngine;

public class FishingBoostController : MonoBehaviour
{
	public tk2dUIItem tab0;
	public tk2dUIItem tab1;
	public tk2dTextMesh text0;
	public tk2dTextMesh text1;
	public GameObject Boost0;
	public GameObject Boost1;
	private int initZ;

	private void OnEnable()
	{
		tab0.OnReleaseUIItem += OnTab0Pressed;
		tab1.OnReleaseUIItem += OnTab1Pressed;
		OnTab0Pressed(tab0);
	}

	private void OnDisable()
	{
		tab0.OnReleaseUIItem -= OnTab0Pressed;
		tab1.OnReleaseUIItem -= OnTab1Pressed;
	}

	void OnTab0Pressed(tk2dUIItem item)
	{
		tab0.GetComponent<tk2dSlicedSprite>().color = new Color(0.87f,0.74f,0.51f);
		tab1.GetComponent<tk2dSlicedSprite>().color = new Color(0.565f,0.42f,0.30f);
		text0.color = new Color(0.996f,0.917f,0.663f);
		text1.color = new Color(0.565f,0.42f,0.30f);
		Boost0.SetActive(true);
		Boost1.SetActive(false);
	}

	void OnTab1Pressed(tk2dUIItem item)
	{
		tab1.GetComponent<tk2dSlicedSprite>().color = new Color(0.87f,0.74f,0.51f);
		tab0.GetComponent<tk2dSlicedSprite>().color = new Color(0.565f,0.42f,0.30f);
		text1.color = new Color(0.996f,0.917f,0.663f);
		text0.color = new Color(0.565f,0.42f,0.30f);
		Boost1.SetActive(true);
		Boost0.SetActive(false);
	}
}
