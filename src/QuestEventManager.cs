using UnityEngine;

/// <summary>
/// Raiser for the quest counters, in EventManager's style: each catch (Type0), aquarium fish (Type1)
/// and fishing session (Type3, Type4) adds to the player's quests of that type in UIQuestData.
/// </summary>
public class QuestEventManager {

	public enum QuestType
	{
		Type0,
		Type1,
		Type2,
		Type3,
		Type4
	}

	public static void UpdateQuestMethods (QuestType questType, int amount) {
		if (UIQuestData.Instance == null) {
			return;
		}
		for (int i = 0; i < UIQuestData.Instance.items.Count; i++) {
			if (UIQuestData.Instance.items[i].type == (int)questType) {
				UIQuestData.Instance.AddCurrentFish(i, amount);
			}
		}
	}
}
