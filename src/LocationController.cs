/*
 * Shows one location card at a time, with thumbnail, name, description and number. The arrows step
 * between location 1 and the player's furthest location. The start comes from the player's current
 * location, or from the active quest, in which case the arrows do nothing. Each Render passes the
 * location to FishingSiteControllerManager, which resets its site locks, and queues the idle
 * animation 0.7 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocationController : MonoBehaviour {
	public Image location;
	public Text locationName;
	public Text locationDesc;
	public Text locNum;
	public FishingSiteControllerManager siteControl;
	private int currentLoc;
	public Animator anim;
	public GameObject rightArrow;
	public GameObject leftArrow;

	void OnEnable()
	{
		if(QuestGenerator.Instance.CurrentQuest == 0)
		{
			currentLoc = PlayerProgressionData.Instance._currentLocation;
		}
		else
		{
			//SELECT SITE ACCORDING TO QUEST SITE // ADA QUEST
			MainQuestModel.MainQuestClass q = MainQuestModel.Instance.GetQuest(QuestGenerator.Instance.CurrentQuest);
			currentLoc = q._fishLocation;
		}
		Render();
	}

	public void Start()
	{
		Render();
	}

	public void OnLeftArrowClick()
	{
		// While a quest is active, the location is fixed to the quest's.
		if(QuestGenerator.Instance.CurrentQuest != 0)
			return;
		// The lower bound is location 1; the left arrow plays the rightward slide clip.
		if(currentLoc > 1)
		{
			currentLoc-=1;
			anim.Play("Ui_Fishing_Site_Right");
			Render();
		}
	}

	public void OnRightArrowClick()
	{
		if(QuestGenerator.Instance.CurrentQuest != 0)
			return;
		// The upper bound is the furthest location the player has reached.
		if(currentLoc < PlayerProgressionData.Instance.LastLoc)
		{
			currentLoc+=1;
			anim.Play("Ui_Fishing_Site_Left");
			Render();
		}
	}

	private void Render()
	{
		RenderImage();
		ShowData();
		SetLocation();
		// Gives the slide clip started by an arrow 0.7 seconds before switching back to the idle
		// clip.
		Invoke("ShowIdleAnimation",0.7f);
		RenderArrow();
	}
	
	private void SetLocation()
	{
		siteControl.SetLocationId(currentLoc);
	}

	private void RenderImage()
	{
		siteControl._locationId = currentLoc;
		location.sprite = Resources.Load<Sprite>("Assets/Textures/Sites/ui_map_thumb_0"+currentLoc);
	}

	private void RenderArrow()
	{
		if(currentLoc == 1)
		{
			leftArrow.SetActive(false);
		}
		else
		{
			leftArrow.SetActive(true);
		}

		// The right arrow hides at the same bound OnRightArrowClick enforces.
		if(currentLoc == PlayerProgressionData.Instance.LastLoc)
		{
			rightArrow.SetActive(false);
		}
		else
		{
			rightArrow.SetActive(true);
		}
	}

	private void ShowData()
	{
		LocationModel.LocationModelClass l = LocationModel.Instance.GetLocsData(currentLoc);
		locationName.text = l.locName;
		locationDesc.text = l.shortDesc;
		locNum.text = l.locId.ToString();
	}

	public void ShowIdleAnimation()
	{
		anim.Play("Ui_Fishing_Site_Idle");
	}
}
