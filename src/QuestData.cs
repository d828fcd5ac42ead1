/*
 * Plain data classes for a quest's narration, rewards and goals, filled only through their
 * constructors.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class QuestNar{
	public string textNar;
	
	public QuestNar(string text){
		textNar = text;
	}
}

public class  QuestReward{
	public int rewardGain;
	public int rewardValue;
	
	public  QuestReward(int gain, int value){
		rewardGain = gain;
		rewardValue = value;
	}
}

public class QuestGoal{
	public int itemName;
	public int itemValue;
	
	public QuestGoal(int name, int value){
		itemName = name;
		itemValue = value;
	}
}

/// <summary>
/// Unity serializes this class and QuestNar, but skips the reward and goal lists, since QuestReward
/// and QuestGoal lack the Serializable attribute.
/// </summary>
[System.Serializable]
public class QuestData{
	public int questId;
	public string questTitle;
	public string questNPC;
	public string questShortDesc;
	public string questDetail;
	public List<QuestReward> questReward = new List<QuestReward>();
	public List<QuestGoal> questGoal = new List<QuestGoal>();
	
	/// <summary>
	/// The lists passed in are stored as given, replacing the field initializers, so later changes
	/// by the caller show up here.
	/// </summary>
	public QuestData(int id, string title,  string NPC, string shortDesc, string detail, List<QuestReward> reward, List<QuestGoal> goal){
		questId = id;
		questTitle = title;
		questNPC = NPC;
		questShortDesc = shortDesc;
		questDetail = detail;
		questReward = reward;
		questGoal = goal;
	}
}
