/*
 * Fills one row of a fish result display. SetParameter stores the price, weight and rank. It
 * writes the formatted name, weight, rank letter, price and exp into the text meshes and commits
 * them. It then loads the fish sprite from the "fishId-fishSubId" path and shows or hides the
 * frame renderer. Rank numbers 1 to 5 become the letters D, C, B, A and S; any other rank shows an
 * empty string.
 */
using UnityEngine;

public class FishResultItem : MonoBehaviour
{
	public GameObject _frameFishName;
	public SpriteRenderer _fishAvatar;
	public tk2dTextMesh _textFishName;
	public tk2dTextMesh _textFishWeight;
	public tk2dTextMesh _textFishRank;
	public tk2dTextMesh _textFishPrice;
	public tk2dTextMesh _textFishExp;
	public tk2dSlicedSprite _frame;
	
	/// <summary>
	/// Holds the last values passed to SetParameter. The labels show formatted copies of them.
	/// </summary>
	public int _price;
	public float _weight;
	public int _rank;
	
	private bool Fade;
	private float FadeSpeed = 2;

	void Start ()
	{
	}

	public virtual void SetParameter (int fishId, int fishSubId, string sName, float weight, int rank, int price, int exp, bool spawnFrame = false)
	{
		_price = price;
		_weight = weight;
		_rank = rank;

		_textFishName.text = sName;
		// Rounds the weight to one decimal place: 3.46 becomes RoundToInt(34.6) = 35, and 35 / 10f
		// gives 3.5.
		_textFishWeight.text = string.Empty + Mathf.RoundToInt(weight * 10)/10f;
		_textFishRank.text = GetRank(rank);
		_textFishPrice.text = string.Empty + price;
		_textFishExp.text = string.Empty + exp;
		
		// Commit is called only after every text is assigned, so each mesh is rebuilt once with
		// its final string.
		_textFishName.Commit();
		_textFishWeight.Commit();
		_textFishRank.Commit();
		_textFishPrice.Commit();
		_textFishExp.Commit();

		// For fishId 3 and fishSubId 2 the path ends in "3-2". If nothing loads as a Sprite, the
		// `as` cast leaves the avatar sprite null.
		_fishAvatar.sprite = Resources.Load("Assets/Textures/Fish/" + fishId + "-" + fishSubId, typeof(Sprite)) as Sprite;
		if (spawnFrame)
		    _frame.GetComponent<Renderer>().enabled = true;
		else
		    _frame.GetComponent<Renderer>().enabled = false;
	}

	string GetRank (int rank)
	{
		string rankString = string.Empty;
		switch (rank)
		{
		case 1:
			rankString = "D";
			break;
		case 2:
			rankString = "C";
			break;
		case 3:
			rankString = "B";
			break;
		case 4:
			rankString = "A";
			break;
		case 5:
			rankString = "S";
			break;
		}

		return rankString;
	}

	public void ShowFishResultItem()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
