/*
 * A quest board card for one NPC: ChangeData parses the quest id from the object's name after the
 * Quest prefix, loads that quest and picks the NPC sprite by its avatar id. Both buttons forward
 * clicks to the OnClick callback set by the owner.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class UINPCQuest : MonoBehaviour{

    public Image npcSprite;

	public GameObject exclamation;

    int myId;
    public MainQuestModel.MainQuestClass quest;

    public Action<UINPCQuest> OnClick;

    #region init
    public Button _btn;
    public Button _btn2;

    void OnEnable()
    {
        _btn.onClick.AddListener(() => {
            OnClick.Invoke(this);
        });

        _btn2.onClick.AddListener(() =>
        {
            OnClick.Invoke(this);
        });
    }

    void OnDisable()
    {
        // Listeners are added on every enable, so clearing them on disable keeps a click from
        // invoking OnClick more than once.
        _btn.onClick.RemoveAllListeners();
        _btn2.onClick.RemoveAllListeners();
    }

    #endregion

    public void ChangeData()
    {
        myId = int.Parse(name.Replace("Quest", string.Empty));
        quest = MainQuestModel.Instance.GetQuest(myId);
		npcSprite.sprite = CommonEventManager.Instance._NPCSprites[quest._avatarId];
    }

	public void OnChoosen(bool active){
		exclamation.SetActive (active);
	}

    public int MyId
    {
        get
        {
            return myId;
        }
    }

    public void Render(bool selected)
    {
        if (selected)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
