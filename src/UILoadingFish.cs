/*
 * Loading-screen panel that shows a random fish sub-item on Start. It fills in the name and note
 * and loads the sprite from the same "fishId-fishSubId" path used for results.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingFish : MonoBehaviour 
{
	public Text fishName;
	public Image fishSprite;
	public Text fishDesc;
	
	// Use this for initialization
	void Start () 
	{
		// The integer Random.Range excludes Count, so every index from 0 to Count - 1 can be
		// picked.
		int randomFish = Random.Range(0, FishModel.Instance._fishSubItemList.Count);
		ShowFish(randomFish);
	}

	void ShowFish(int random)
	{
		FishModel.FishSubStructure data = FishModel.Instance._fishSubItemList[random];
		fishName.text = data.subName;
		fishDesc.text = data.note;
		fishSprite.sprite = Resources.Load("Assets/Textures/Fish/" + data.fishId + "-" + data.fishSubId, typeof(Sprite)) as Sprite;
		Debug.Log("Showing fish " + data.subName);
	}
}
