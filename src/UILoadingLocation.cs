/*
 * Loading-screen panel that shows a random location on Start. It fills in the name and description
 * and loads the sprite from "Loc_00" followed by the locId.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingLocation : MonoBehaviour 
{
	public Text locationName;
	public Text locationDesc;
	public Image locationSprite;

	// Use this for initialization
	void Start () 
	{
		// Starts at 1, so location index 0 is never shown. With 6 locations the pick is 1 to 5.
		int randomLocation = Random.Range(1, LocationModel.Instance.locs.Count);
		ShowLocation(randomLocation);
	}

	void ShowLocation(int random)
	{
		LocationModel.LocationModelClass data = LocationModel.Instance.GetLocsData(random);
		locationName.text = data.locName;
		locationDesc.text = data.locDesc;
		// locId 3 gives "Loc_003", while a two-digit id such as 12 gives "Loc_0012".
		locationSprite.sprite = Resources.Load("Assets/Textures/Sites/Loc_00" + data.locId, typeof(Sprite)) as Sprite;

		Debug.Log("Showing location " + random + " loc name " + data.locName);
	}
}
