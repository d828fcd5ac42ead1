/*
 * Shows the catch result overlay for the most recent fish in PlayerStatusData. When enabled, it
 * subscribes to three EventManager events. A second later it reads the current quest, so later
 * results know whether to show quest progress. A FISH_HOOKED result switches to the OceanNewResult
 * scene and lights rank stars. The show-effect event reveals the Camera child with name, weight,
 * new-fish and record-weight markers and an optional quest panel, and the hide event clears and
 * hides it again.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class InGameResultEffect : MonoBehaviour
{
    GameObject _container;

    public UnityEngine.UI.Text _textName;
    public UnityEngine.UI.Text _textWeight;
    public GameObject _glare;

    public tk2dSprite _waterPrefab;
    public tk2dUIItem shareButton;

    void Awake()
    {
        // The overlay lives under a direct child named Camera, hidden until the show event.
        _container = transform.FindChild("Camera").gameObject;
        _container.SetActive(false);
        _textName.text = string.Empty;
        _textWeight.text = string.Empty;
    }

    void OnEnable()
    {
        EventManager.onShowFishingResultEvent += HandleonShowFishingResultEvent;
        EventManager.onShowInGameFishingResultEffectEvent += HandleonShowInGameFishingResultEffectEvent;
        EventManager.onHideInGameFishingResultEffectEvent += HandleonHideInGameFishingResultEffectEvent;
        StartCoroutine(PerformCheckQuest());
    }

    int amount;
    int totalAmount;
    bool inQuest;

    MainQuestModel.MainQuestClass quest;
    IEnumerator PerformCheckQuest ()
    {
        // Results shown before this second passes use whatever inQuest, quest and totalAmount
        // already hold, which on first enable is false and unset.
        yield return new WaitForSeconds(1);
        int currentQuest = QuestGenerator.Instance.CurrentQuest;
        // A quest id of 0 means no active quest; otherwise the catch counter restarts at 0 against
        // the new quest's target.
        if (currentQuest != 0)
        {
            inQuest = true;
            quest = MainQuestModel.Instance.GetQuest(currentQuest);
            totalAmount = quest._fishAmount;
            amount = 0;
        }
        else
        {
            inQuest = false;
        }
    }

    void OnDisable()
    {
        EventManager.onShowFishingResultEvent -= HandleonShowFishingResultEvent;
        EventManager.onShowInGameFishingResultEffectEvent -= HandleonShowInGameFishingResultEffectEvent;
        EventManager.onHideInGameFishingResultEffectEvent -= HandleonHideInGameFishingResultEffectEvent;
    }

    void HandleonShowFishingResultEvent(FishManager.FishResult fishResult)
    {
        switch (fishResult)
        {
            case FishManager.FishResult.FISH_HOOKED:
                StartCoroutine(ShowNewResult());
                break;
            case FishManager.FishResult.FISH_WIN:
                break;
            case FishManager.FishResult.FISH_LOST:
                break;
            case FishManager.FishResult.FISH_GIVE_UP:
                break;
            default:
                break;
        }
    }

    [SerializeField]
    public UnityEngine.UI.Text _fishProgress;

    [SerializeField]
    public UnityEngine.UI.Image npcSprite;
    [SerializeField]
    public UnityEngine.UI.Text questDesc;
    [SerializeField]
    public UnityEngine.UI.Text questId;
    [SerializeField]
    public UnityEngine.UI.Text fishNum;
    [SerializeField]
    public GameObject[] stars;
    [SerializeField]
    public GameObject newIcon;
    [SerializeField]
    public GameObject crownWeight;
    [SerializeField]
    public GameObject questView;
    [SerializeField]
    public RectTransform weightFrame;
    [SerializeField]
    public RectTransform buttonOk;

    IEnumerator ShowNewResult()
    {
        EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanNewResult);

        // Takes the last entry as the newest catch, so the list must be non-empty when this runs.
        PlayerFish playerFish = PlayerStatusData.Instance._playerFish[PlayerStatusData.Instance._playerFish.Count - 1];

        int fishId = playerFish.fishId;
        int fishSubId = playerFish.fishSubId;
        string name = playerFish.fishName;
        string subName = playerFish.fishSubName;
        // Rounds to one decimal place: 2.346 kg becomes 23.46, then 23, then 2.3.
        float weight = Mathf.RoundToInt(playerFish.fishWeight * 10) / 10f;
        int rank = playerFish.fishRank;

        ShowRank(rank);
        FishManager.Instance.SpawnFishForResultDisplay(fishId, fishSubId,true, 5);
        yield return new WaitForSeconds(1);
    }

    void ShowRank (int rank)
    {

        for (int i = 0; i < 5; i++)
        {
            // Stars are zero-based, so rank 0 lights one star and rank 4 lights all five, while a
            // negative rank lights none. The array needs at least five entries.
            if (i <= rank)
            {
                stars[i].SetActive(true);
            }
            else
            {
                stars[i].SetActive(false);
            }
        }
    }

    void OnShareButtonPressed (tk2dUIItem item)
    {

    }

    void HandleonShowInGameFishingResultEffectEvent ()
    {
        _container.SetActive(true);

        // amount counts only catches that QuestInGameManager flags with GetFish, and it resets
        // only when PerformCheckQuest finds an active quest.
        if (QuestInGameManager.Instance.GetFish)
        {
            amount++;
            QuestInGameManager.Instance.FinishGetFish();
        }

        // MoveFrom starts the glare at local y 1 and moves it back to its current position over
        // three seconds at constant speed.
        iTween.MoveFrom(_glare, iTween.Hash("y", 1f, "islocal", true, "time", 3f, "ease", iTween.EaseType.linear));
        PlayerFish playerFish = PlayerStatusData.Instance._playerFish[PlayerStatusData.Instance._playerFish.Count - 1];

        int fishId = playerFish.fishId;
        int fishSubId = playerFish.fishSubId;
        string name = playerFish.fishName;
        string subName = playerFish.fishSubName;
        float weight = Mathf.RoundToInt(playerFish.fishWeight * 10) / 10f;
        int rank =  playerFish.fishRank;

        if (inQuest)
        {
            ShowInQuestView();
        }
        else
        {
            ShowWithoutQuestView();
        }

        _textName.text = subName;
        // The rounded weight is shown with a KG suffix, for example 2.3KG.
        _textWeight.text = weight + "KG";

        // The flag is cleared once the icon shows, so the marker appears only for the first result
        // after the flag is set.
        if (EncyclopediaSave.Instance.isNew)
        {
            newIcon.SetActive(true);
            EncyclopediaSave.Instance.isNew = false;
        }
        else
        {
            newIcon.SetActive(false);
        }

        float max = EncyclopediaSave.Instance.GetMaxWeight(fishId, fishSubId);
        // This compares the rounded weight, and a tie with the stored maximum also shows the
        // crown.
        if (weight >= max)
        {
            crownWeight.SetActive(true);
        }
        else
        {
            crownWeight.SetActive(false);
        }
    }

    void ShowInQuestView ()
    {
        questView.SetActive(true);
        // To make room for the quest panel, the weight frame moves to y 89 and the OK button down
        // to y -361; ShowWithoutQuestView puts them at 56 and -145 instead.
        weightFrame.localPosition = new Vector3(weightFrame.localPosition.x, 89, weightFrame.localPosition.z);
        buttonOk.localPosition = new Vector3(buttonOk.localPosition.x, -361, buttonOk.localPosition.z);

        // quest comes from PerformCheckQuest, so this view depends on that lookup having run.
        questId.text = "QUEST " + quest._questId;
        fishNum.text = "CATCH " + quest._fishAmount;
        questDesc.text = quest._desc;
        // Progress reads as caught over required, for example 2/5.
        _fishProgress.text = amount.ToString() + "/" + totalAmount.ToString();

        // The NPC portrait path is built from the quest's avatar id.
        npcSprite.sprite = Resources.Load<Sprite>("Assets/Textures/NPC/ui_quest_" + quest._avatarId);
    }

    void ShowWithoutQuestView ()
    {
        questView.SetActive(false);
        weightFrame.localPosition = new Vector3(weightFrame.localPosition.x, 56, weightFrame.localPosition.z);
        buttonOk.localPosition = new Vector3(buttonOk.localPosition.x, -145, buttonOk.localPosition.z);
    }

    void HandleonHideInGameFishingResultEffectEvent ()
    {
        _textName.text = string.Empty;
        _textWeight.text = string.Empty;
        _container.SetActive(false);
    }

	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}
}
