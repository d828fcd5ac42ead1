using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds one QuestIconItem per quest of UIQuestData, named "QuestIcon" and its index.
/// </summary>
public class QuestIconItemManager : MonoBehaviour {

	public QuestIconItem questIcon;
	public Transform iconParent;
	List<QuestIconItem> questIcons = new List<QuestIconItem>();

	static QuestIconItemManager _instance;
	public static QuestIconItemManager Instance {
		get { return _instance; }
	}

	void Awake () {
		_instance = this;
	}

	/// <summary>
	/// Replaces the icons with one for each quest; each icon reads its quest when it starts.
	/// </summary>
	public void UpdateQuestIcon () {
		foreach (QuestIconItem icon in questIcons) {
			Destroy(icon.gameObject);
		}
		questIcons.Clear();

		for (int i = 0; i < UIQuestData.Instance.items.Count; i++) {
			QuestIconItem icon = Instantiate(questIcon) as QuestIconItem;
			icon.name = "QuestIcon" + i;
			icon.transform.SetParent(iconParent);
			icon.transform.localPosition = new Vector3(0f, -i * 1.1f, 0f);
			questIcons.Add(icon);
		}
	}
}
