/*
 * Announces an unlocked location. It opens the window with the name from LocationModel and a
 * thumbnail chosen by id, plays the success animation, and switches to the unlock animation 0.5 s
 * later. ShowIdleAnimation closes it, clears the player's location-unlocked flag and asks for the
 * next reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUnlockLocation : MonoBehaviour 
{
	public Image sprite;
	public Text locName;
	
	public GameObject window;
	
	private Animator animate;
	
	static UIUnlockLocation _instance;

	public static UIUnlockLocation Instance {
		get {
			return _instance;
		}
	}
	
	
	public void Awake()
	{
		_instance = this;
		animate = window.GetComponent<Animator>();

    }
	
	public void OnEnable()
	{
		window.SetActive(false);
	}
	
	public void UnlockLocation(int id)
	{
		window.SetActive(true);
		LocationModel.LocationModelClass loc = LocationModel.Instance.GetLocsData(id);
		locName.text = loc.locName;
		// A "0" always precedes the id: id 3 loads "ui_map_thumb_03", and id 12 loads
		// "ui_map_thumb_012".
		sprite.sprite = Resources.Load <Sprite>("Assets/Textures/Sites/ui_map_thumb_0" + id);
		animate.Play("QuestSucces");
		
        Invoke("PlayIdle", 0.5f);
	}
	
	public void ShowIdleAnimation()
	{
		animate.Play ("QuestRewardIdle");
		
		window.SetActive(false);
		
		PlayerProgressionData.Instance._locUnlocked = false;

        CommonEventManager.Instance.CheckNextReward();
	}

    public void PlayIdle()
    {
        animate.Play("QuestUnlockSite");
    }
}
