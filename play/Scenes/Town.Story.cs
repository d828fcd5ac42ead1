/*
 * Builds the story layer: the NPC event dialog with its building highlight, the after-quest dialog
 * with its spotlight, the reward and unlock pop-ups, the item pop-up, and the Town Hall's quest
 * menu. TownStory gets the building transforms, both cameras and both scroll views from its
 * caller. CommonEventManager and UIAfterQuestDialog are given the same buildings and cameras.
 * TownHall builds the quest giver list and a three-page quest dialog whose first two pages get
 * their fields here.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>
		/// The story: the NPC event dialog with its highlighted-building button (CommonEventManager,
		/// NPCCommonEvent), the after-quest dialog and its spotlight, the reward and unlock pop-ups and the
		/// pop-up of an item given (UiGetRod).
		/// </summary>
		static void TownStory(Transform[] buildings, Camera townCamera, Camera uiCamera, ScrollRect townScroll, ScrollRect buttonScroll)
		{
			GameObject root = Rect("StoryEvent", null);
			CommonEventManager events = root.Add<CommonEventManager>();
			// The story root gets its own Canvas, stored on the manager.
			events._canvas = root.Add<Canvas>();
			// The array is assigned, not copied, so the event manager and the after-quest dialog
			// share the one buildings array.
			events._buttonsRef = buildings;
			events._NPCSprites = new Sprite[8];
			events._TownButtons = new Sprite[6];
			// The town camera goes in as refCamera and the UI camera as thisCamera, the same
			// pairing the after-quest dialog gets below.
			events.refCamera = townCamera;
			events.thisCamera = uiCamera;
			events._rectScroll = townScroll;
			events._buttonRectScroll = buttonScroll;
			events._questManager = SceneKit.Make<QuestRewardManager>("QuestRewards", root);
			events._container = Rect("EventContainer", root);

			GameObject npc = Rect("NPCEvent", events._container);
			npc.Add<Animator>();
			// The NPC dialog component lives on the NPCEvent object and is also the manager's
			// _cEvent.
			NPCCommonEvent dialog = events._cEvent = npc.Add<NPCCommonEvent>();
			dialog._NpcDialog = Rect("NpcDialog", npc);
			dialog._avatarNPC = Rect<Image>("Avatar", dialog._NpcDialog);
			dialog._text = Rect<Text>("DialogText", dialog._NpcDialog);
			dialog._SysDialog = Rect("SystemDialog", npc, false);
			dialog._textSysHeader = Rect<Text>("Header", dialog._SysDialog);
			dialog._textSysHeader2 = Rect<Text>("Header2", dialog._SysDialog);
			dialog._textSysContent = Rect<Text>("Content", dialog._SysDialog);
			Press(npc, "DialogButton", dialog.DialogOnClick);

			Button highlight = Press(events._container, "HighlightButton", events.OnButtonClick);
			events._gbutton = highlight.gameObject;
			// The highlight button is kept twice, as its GameObject and as its Transform, and its
			// icon is a child Image.
			events._button = highlight.transform;
			events._buttonIcon = Rect<Image>("Icon", events._gbutton);

			GameObject after = Rect("AfterQuestDialog", null);
			after.Add<AfterQuestManager>();
			UIAfterQuestDialog afterDialog = after.Add<UIAfterQuestDialog>();
			afterDialog.window = Window("Window", after);
			afterDialog.npcSprite = Rect<Image>("NpcSprite", afterDialog.window);
			afterDialog.dialogText = Rect<Text>("DialogText", afterDialog.window);
			afterDialog.button = Press(afterDialog.window, "AfterQuestDialogButton", afterDialog.OnClick).gameObject;
			// The spotlight button's Transform is stored as imageMask; its click goes to
			// OnClickButton, while the window's button uses OnClick.
			afterDialog.imageMask = Press(after, "SpotlightButton", afterDialog.OnClickButton).transform;
			afterDialog.buttonsRef = buildings;
			afterDialog.refCamera = townCamera;
			afterDialog.thisCamera = uiCamera;

			GameObject popUps = Rect("PopUps", null);
			UIRewards rewards = SceneKit.Make<UIRewards>("RewardPopUp", popUps);
			// There are two windows: SingleReward with gold only and DoubleReward with gold and
			// pearls, each with its own collect button calling ShowIdleAnimation.
			rewards.singleReward = Window("SingleReward", rewards.gameObject);
			rewards.goldAmount = Rect<Text>("GoldAmount", rewards.singleReward);
			Press(rewards.singleReward, "CollectRewardButton", rewards.ShowIdleAnimation);
			rewards.doubleReward = Window("DoubleReward", rewards.gameObject);
			rewards.pGoldAmount = Rect<Text>("GoldAmount", rewards.doubleReward);
			rewards.pPearlAmount = Rect<Text>("PearlAmount", rewards.doubleReward);
			Press(rewards.doubleReward, "CollectRewardButton", rewards.ShowIdleAnimation);

			UIUnlockLocation location = SceneKit.Make<UIUnlockLocation>("UnlockLocationPopUp", popUps);
			location.window = Window("Window", location.gameObject);
			location.sprite = Rect<Image>("LocationImage", location.window);
			location.locName = Rect<Text>("LocationName", location.window);
			Press(location.window, "CollectLocationButton", location.ShowIdleAnimation);

			UIUnlockSite site = SceneKit.Make<UIUnlockSite>("UnlockSitePopUp", popUps);
			site.window = Window("Window", site.gameObject);
			site.locName = Rect<Text>("LocationName", site.window);
			site.blackScreen = Rect("BlackScreen", site.window).transform as RectTransform;
			// Lock1 to Lock6 each get an Animator; Add returns that Animator, so .gameObject turns
			// it back into the object stored in locks, a list that must already exist.
			for (int i = 1; i <= 6; i++) site.locks.Add(Rect("Lock" + i, site.window).Add<Animator>().gameObject);
			Press(site.window, "CollectSiteButton", site.ShowIdleAnimation);

			UiGetRod getItem = SceneKit.Make<UiGetRod>("GetItemPopUp", popUps);
			getItem.window = Window("Window", getItem.gameObject);
			getItem.sprite = Rect<Image>("ItemImage", getItem.window);
			getItem.itemName = Rect<Text>("ItemName", getItem.window);
		}

		/// <summary>The Town Hall (UIQuestLog): the quest givers of the progression state (QuestSaloon) and the quest dialog.</summary>
		static void TownHall(GameObject menus)
		{
			UIQuestLog log = Menu<UIQuestLog>(menus, "TownHall");
			GameObject frame = Frame(log);
			QuestSaloon saloon = Rect<QuestSaloon>("QuestSaloon", frame);
			// Prefabs.NPCQuest is the prefab for each quest giver in the list.
			saloon.NPC = Prefabs.NPCQuest;
			saloon.rect = Rect<ScrollRect>("NPCScroll", saloon.gameObject);
			saloon.gridNpc = Rect<GridLayoutGroup>("NPCList", saloon.rect.gameObject);
			// The grid's own transform is the parent the quest giver items go under.
			saloon.itemsParent = saloon.gridNpc.transform as RectTransform;
			saloon.backButton = Press(saloon.gameObject, "ExitButton", log.OnClickBtnBack).gameObject;
			saloon.dialogComingSoon = Rect<Text>("ComingSoon", saloon.gameObject).gameObject;
			// The field keeps only the GameObject, so the Text is fetched again to set its words.
			saloon.dialogComingSoon.GetComponent<Text>().text = "Coming soon";

			QuestDialogItem dialog = Rect<QuestDialogItem>("QuestDialog", saloon.gameObject, false);
			saloon.questDialog = dialog.gameObject;
			dialog.saloon = saloon;
			GameObject page1 = Rect("Page1", dialog.gameObject), page2 = Rect("Page2", dialog.gameObject);
			// The windows list is in page order, Page1 at index 0 to Page3 at index 2; Page3 gets
			// no fields here.
			dialog.windows.Add(page1);
			dialog.windows.Add(page2);
			dialog.windows.Add(Rect("Page3", dialog.gameObject));
			dialog.npcName = Rect<Text>("NPCName", dialog.gameObject);
			// The story scroll sits on page 1 with the rewards, and page 2 holds the fish, time,
			// bait and location targets.
			dialog.frameStory = Rect("StoryFrame", page1);
			dialog.frameStory.Add<ScrollRect>();
			dialog.story = Rect<Text>("Story", dialog.frameStory);
			dialog.scrollBar = Rect("ScrollBar", dialog.frameStory);
			dialog.goldReward = Rect<Text>("GoldReward", page1);
			dialog.expReward = Rect<Text>("ExpReward", page1);
			dialog.pearlReward = Rect<Text>("PearlReward", page1);
			dialog.fishName = Rect<Text>("FishName", page2);
			dialog.fishNum = Rect<Text>("FishAmount", page2);
			dialog.timeText = Rect<Text>("Time", page2);
			dialog.baitNum = Rect<Text>("Bait", page2);
			dialog.locationInput = Rect<Text>("Location", page2);
			dialog.fishSprite = Rect<Image>("FishImage", page2);
			Button next = Press(dialog.gameObject, "NextButton", dialog.OnButtonClick);
			// The dialog keeps the next button's Image and its Label text, not the Button itself.
			dialog.nextButton = next.GetComponent<Image>();
			dialog.btnText = Rect<Text>("Label", next.gameObject);
			// Refuse calls the saloon's OnRefuseClick, not a handler on the dialog.
			dialog.refuseBtn = Press(dialog.gameObject, "RefuseButton", saloon.OnRefuseClick).gameObject;
		}
	}
}
