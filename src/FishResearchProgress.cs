/*
 * Runs one fish's research countdown in the aquarium scene. It follows its fish on screen, shows
 * the remaining time, and on collection rolls a reward for AquariumReward and removes the fish
 * from AquariumFishes. Start rebuilds the remaining time from the stored research start, so
 * research keeps counting while the scene is closed. Collecting early opens FishAquariumManager's
 * paid pop-up, whose confirm button calls back into FindPrize.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class manage the research progress.
/// </summary>
public class FishResearchProgress : MonoBehaviour {
	public Transform _fish;
	public GameObject parent;
	public tk2dTextMesh _time;
	public SpriteRenderer _Star;
	public SpriteRenderer timer;
	bool _isOnResearch;
	bool researchFinish;
	float _t;
	/// <summary>
	/// Added to the fish position every frame in Update, shifting the indicator by -0.5 on z.
	/// </summary>
	Vector3 _offset = new Vector3(0f, 0f, -0.5f);
	int inventId;
	int rarity;
	AquariumFishes.AquariumFishClass thisFish;
	
	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName != "Aquarium") {
			gameObject.SetActive(false);
		} else {
			// The parent is expected to be named "Aquarium" followed by the slot number, e.g.
			// "Aquarium3" gives slot 3; any other suffix makes int.Parse throw.
			inventId = int.Parse(parent.name.Replace("Aquarium", string.Empty));
			StartResearch ();
		}
	}
	
	/// <summary>
	/// Starts this research progress.
	/// </summary>
	void StartResearch(){
		System.TimeSpan diff = System.DateTime.Now.Subtract (new System.DateTime(2015, 1, 1, 0, 0, 0));
		double timedouble = diff.TotalSeconds;
		thisFish = AquariumFishes.Instance.GetFish (inventId);
		double doubleResearchTime = timedouble - thisFish._researchTime;
		rarity = FishModel.Instance.GetFishSubData(thisFish._id ,thisFish._subId).level;
		// Remaining seconds are the research length in minutes times 60, minus the seconds already
		// elapsed. For example, a 5-minute research started 120 s ago gives 300 - 120 = 180. If
		// the research ran out while the scene was closed, the result is negative and Update
		// finishes it on the first frame.
		_t = AquariumModel.Instance.GetAquariumData (rarity).time*60f - (float)doubleResearchTime;
		_time.gameObject.SetActive (true);
		_Star.gameObject.SetActive (false);
		_isOnResearch = true;
	}
	
	/// <summary>
	/// Collects the reward.
	/// </summary>
	void CollectReward(){
		// Unfinished research goes to the paid pop-up, which keeps this object so that its confirm
		// button can call FindPrize.
		if(researchFinish)
			FindPrize();
		else 
			FishAquariumManager.Instance.ShowPopUp(rarity, this);
	}
	
	/// <summary>
	/// Finds the prize.
	/// </summary>
	public void FindPrize(){
		FishModel.FishSubStructure fishData = FishModel.Instance.GetFishSubData(thisFish._id ,thisFish._subId);
		int tempRarity = fishData.level;

		AquariumModel.AquariumData aquaItem = AquariumModel.Instance.GetAquariumData (tempRarity);

		float random = Random.Range (0f, 100f);
		int temp = 0;
		// pReward is read as rising cumulative thresholds, and the first index whose value is at
		// least the roll wins. For example, thresholds 50, 80, 100 and a roll of 65 select index
		// 1. If no threshold is reached, index 0 is kept.
		for(int i=0; i<aquaItem.reward.Count; i++){
			if(random <= aquaItem.pReward[i]){
				temp = i;
				break;
			}
		}
		// The index serves as the AquaReward code, and the amount comes from the matching reward
		// entry.
		AquariumReward.Instance.GetAquariumReward (temp, aquaItem.reward[temp], tempRarity);

		// Unity carries out Destroy at the end of the frame, so the rest of this method still
		// runs.
		Object.Destroy (parent.gameObject);

		FishModel.FishSubStructure item = FishModel.Instance.GetFishSubData(thisFish._id, thisFish._subId);
		string fish = item.subName;
		string prize = string.Empty;
		if(temp == 0) {prize = "Gold";}
		if(temp == 1) {prize = "Pearl";}
		if(temp == 2) {prize = "Common Gacha";}
		if(temp == 3) {prize = "BoostItem";}
		if(temp == 4) {prize = "Rare Fish";}
		if(temp == 5) {prize = "Premium Gacha";}
		// Removal renumbers the remaining fish, so the fish is removed at its current index.
		AquariumFishes.Instance.RemoveFish (AquariumFishes.Instance.GetAllFishes().IndexOf(thisFish));

		AnalyticsEventManager.Instance.SendAnalytics("Finish_research", new Dictionary<string, object>
                                                   {
			{ "Research fish", fish},
			{ "Reward", prize }
		});
	}

	/// <summary>
	/// Sets the fish of this research.
	/// </summary>
	/// <param name="id">Identifier of the fish.</param>
	/// <param name="subId">Sub identifier of the fish.</param>
	public void SetFishId(int id, int subId){
		int level = FishModel.Instance.GetFishSubData(id, subId).level;
		AquariumModel.AquariumData aqua = AquariumModel.Instance.GetAquariumData(level);
	}
	
	
	/// <summary>
	/// Finishs this research.
	/// </summary>
	void ResearchComplete(){
		_Star.gameObject.SetActive (true);
		_time.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Converts float to time string.
	/// </summary>
	/// <returns>The time.</returns>
	/// <param name="toConvert">To convert.</param>
	/// <param name="format">Format.</param>
	/// <remarks>hold time in "00.0" || "#0:00.00"</remarks>
	public string FloatToTime(float toConvert, string format)
	{
		switch (format)
		{
		case "00.0":
			return string.Format("{0:00}:{1:0}", Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 10) % 10));
		case "#0.0":
			return string.Format("{0:#0}:{1:0}", Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 10) % 10));
		case "00.00":
			return string.Format("{0:00}:{1:00}", Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 100) % 100));
		case "00.000":
			return string.Format("{0:00}:{1:000}", Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 1000) % 1000));
		case "#00.000":
			return string.Format("{0:#00}:{1:000}", Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 1000) % 1000));
		case "#0:00":
			return string.Format("{0:#0}:{1:00}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60);
		case "#00:00":
			return string.Format("{0:#00}:{1:00}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60);
		case "0:00.0":
			return string.Format("{0:0}:{1:00}.{2:0}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 10) % 10));
		case "#0:00.0":
			return string.Format("{0:#0}:{1:00}.{2:0}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 10) % 10));
		case "0:00.00":
			return string.Format("{0:0}:{1:00}.{2:00}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 100) % 100));
		case "#0:00.00":
			return string.Format("{0:#0}:{1:00}.{2:00}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 100) % 100));
		case "0:00.000":
			return string.Format("{0:0}:{1:00}.{2:000}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 1000) % 1000));
		case "#0:00.000":
			return string.Format("{0:#0}:{1:00}.{2:000}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 1000) % 1000));
		// Used by Update. It gives hours, minutes, seconds and milliseconds, e.g. 3725.5 becomes
		// "01:2:05.500" because the minutes field has no leading zero.
		case "00:00:00.000":
			return string.Format("{0:00}:{1:#0}:{2:00}.{3:000}", Mathf.Floor(toConvert / 3600), Mathf.Floor((toConvert % 3600) / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 1000) % 1000));
		// Unknown format strings return "error" instead of throwing.
		default :
			return "error";
		}
	}
	
	/// <summary>
	/// Checks whole time of research.
	/// </summary>
	void Update(){
		transform.position = _fish.position + _offset;
		if (_isOnResearch) {
			// Counts down by real time each frame. At zero the timer hides, the star shows, and
			// researchFinish lets CollectReward pay out at no cost.
			_t -= 1f * Time.deltaTime;
			_time.text = FloatToTime (_t, "00:00:00.000");
			_time.Commit ();
			if (_t <= 0f) {
				_time.gameObject.SetActive (false);
				_isOnResearch = false;
				_Star.gameObject.SetActive(true);
				researchFinish = true;
			}
		}
	}
}
