/*
 * Shows one quest as an icon with its name, progress and a completion tick. A tap slides its
 * details panel in or out. The quest id comes from the GameObject name and the quest data from
 * UIQuestData. The button listener is added on enable and removed on disable, so repeated enables
 * do not attach it twice.
 */
using UnityEngine;

public class QuestIconItem : MonoBehaviour {
	private tk2dSprite sprite;

	private tk2dUIItem button;
	public GameObject details;
	private bool isClicked;
	public GameObject checklist;
	public tk2dTextMesh fishName;
	public tk2dTextMesh fishProgress;
	bool isCompleted;
	private int myId;
	UIQuestData.PlayerQuestStructure item;
	
	void Awake() {
		button = GetComponent<tk2dUIItem>();
		sprite = GetComponent<tk2dSprite>();
	}
	
	void OnEnable() {
		button.OnReleaseUIItem += OnButtonPressed;
		// Snaps the details back to the closed x of -5.27 that RenderClicked also uses.
		details.transform.localPosition = new Vector3(-5.27f, details.transform.localPosition.y, details.transform.localPosition.z);
	}

	void Start() {
		// The name must be QuestIcon followed by an integer; for example, QuestIcon2 gives 2, and
		// other text makes int.Parse throw.
		myId = int.Parse(name.Replace("QuestIcon", string.Empty));
		item = UIQuestData.Instance.GetPlayerQuest(myId);
		fishName.text = item.questFish;
		// Shows current over target, e.g. 3/10.
		fishProgress.text = item.currentFish.ToString() + "/" + item.fishAmount.ToString();
		UpdateStatus();
		sprite.SetSprite("ui_quest_potrait_"+item.npcName);
	}
	
	void OnDisable() {
		button.OnReleaseUIItem -= OnButtonPressed;
	}
	
	private void OnButtonPressed(tk2dUIItem item)
	{
		Debug.Log("I'm pressed and myId is " + myId);
		// Taps are ignored outside the Town and OceanInGame scenes.
		if(GameController._currentGameScene != GameController.GameScene.Town
		   && GameController._currentGameScene != GameController.GameScene.OceanInGame)
			return;
		iTween.PunchScale(sprite.gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.2f));
		AudioManager.PlaySound("sfxSwitch");
		isClicked = !isClicked;
		RenderClicked();
	}
	public void UpdateStatus() {
		isCompleted = item.completed;
		Render();
	}
	
	void Render() {
		//Render unlock
		if(isCompleted) {
			checklist.SetActive(true);
		}
		else {
			checklist.SetActive(false);
		}
	}
	
	void RenderClicked() {
		if(isClicked) {
			// Open slides details to local x -0.11 with a spring ease; closed returns them to
			// -5.27; both moves take 0.2 seconds.
			iTween.MoveTo(details, iTween.Hash("x", -0.11, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.spring));
		}
		else {
			iTween.MoveTo(details, iTween.Hash("x", -5.27f, "time", 0.2f, "islocal", true));
		}
	}

	public void ResetClicked() {
		isClicked = false;
		RenderClicked();
	}
}
