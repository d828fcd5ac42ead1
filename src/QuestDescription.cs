/*
 * Fills a tk2d quest-detail panel with the title, long description, reward and catch progress of
 * one quest read from UIQuestData. QuestItem calls Render on the singleton when its entry is
 * selected.
 */
using UnityEngine;

public class QuestDescription : MonoBehaviour 
{
	private static QuestDescription instance;

	public tk2dTextMesh title;
	public tk2dTextMesh longDesc;
	public tk2dTextMesh progress;
	public tk2dTextMesh reward;

	private QuestModel.QuestStructure item;
	public static QuestDescription Instance { get { return instance; } }


	private void Awake()
	{
		// The singleton is the last instance to wake; Instance is null until then.
		instance = this;

	}

	private void OnEnable()
	{
		// Clears the progress text each time the panel opens, so the previous quest's progress is
		// not shown before Render runs.
		progress.text = string.Empty;
	}

	public void Render(int currentId)
	{
		ChangeTitle(currentId);
		ChangeDescription(currentId);
		ChangeReward(currentId);
		ChangeProgress(currentId);

	}
	public void ChangeTitle(int currentId)
	{

		// The looked-up quest is kept in a field, but only the title uses it.
		item = UIQuestData.Instance.GetQuestData(currentId);
		title.text = item.title;
		title.Commit();
	}
	public void ChangeDescription(int currentId)
	{
		longDesc.text = UIQuestData.Instance.GetQuestData (currentId).longDesc;
		longDesc.Commit();
	}
	public void ChangeReward(int currentId)
	{
		reward.text = "REWARD : " + UIQuestData.Instance.GetQuestData (currentId).reward;
		reward.Commit();
	}
	public void ChangeProgress(int currentId)
	{
		UIQuestData.PlayerQuestStructure item = UIQuestData.Instance.GetPlayerQuest(currentId);
		// tk2d text needs Commit to redraw.
		progress.text = "PROGRESS : " + item.currentFish + "/" + item.fishAmount;
		progress.Commit();
	}
}
