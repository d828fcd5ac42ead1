/*
 * Builds the gacha menu's objects in code and wires each component's fields and button handlers to
 * what it creates. One Animator, made on the container, is handed to the GachaManager and to the
 * gold, premium and free chest sets, so all of them drive the same state machine. Every chest
 * button, including the tutorial copies, routes through the manager's press handlers. The crane,
 * treasure, rod and item displays are made under the frame and given to the parts that show them.
 * Objects are made before the fields that need them, such as the chests before the treasure and
 * the gold tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>
		/// The gacha (UIGacha): the chest container (GachaManager; the daily chest's clip ends on
		/// GachaFreeSet.CalculateItem, so both sit on the container's Animator), the gold and premium chests,
		/// the crane and treasure animations, the rod and item shown, and the two gacha tutorials.
		/// </summary>
		static void TownGacha(GameObject menus)
		{
			SceneKit.Obj("DailyGachaGenerator").Add<DailyGachaGenerator>();
			UIGacha gacha = Menu<UIGacha>(menus, "Gacha");
			GameObject frame = Frame(gacha);
			Press(frame, "ExitButton", gacha.OnClickBtnBack);

			GameObject container = Rect("Container", frame);
			// Made before the manager and the chest sets so that this one reference can be stored
			// in each of them.
			Animator containerAnimator = container.Add<Animator>();
			GachaManager manager = container.Add<GachaManager>();
			manager.containerAnimate = containerAnimator;

			GachaWoodenSet gold = Rect<GachaWoodenSet>("GoldChest", container);
			// The gold chest gets an Animator of its own, yet its container field, like the other
			// sets', points at the container's shared one.
			gold.gameObject.Add<Animator>();
			gold.container = containerAnimator;
			// Press hands back the Button; btn1 keeps only that button's Image component, and the
			// same holds for the premium and free buttons.
			gold.btn1 = Press(gold.gameObject, "GoldChestButton", manager.OnGoldPress).GetComponent<Image>();
			gold.gold = Rect("GoldIcon", gold.gameObject);
			gold.price = Rect<Text>("Price", gold.gameObject);

			GachaPremiumSet premium = Rect<GachaPremiumSet>("PremiumChest", container);
			premium.container = containerAnimator;
			premium.btn1 = Press(premium.gameObject, "PremiumChestButton", manager.OnPremiumPress).GetComponent<Image>();
			premium.pearl = Rect("PearlIcon", premium.gameObject);
			premium.price = Rect<Text>("Price", premium.gameObject);

			GachaFreeSet free = container.Add<GachaFreeSet>();
			free.container = containerAnimator;
			// The free set keeps a reference to the gold chest set as well as its own button.
			free.wooden = gold;
			free.btn1 = Press(container, "FreeChestButton", manager.OnFreePress).GetComponent<Image>();
			free.btn1.transform.localPosition = new Vector3(300f, 0f, 0f);
			// The lock lies over the free chest, nearer the camera: while it shows, it takes the tap.
			GameObject freeLock = gacha.lockedFreeGacha = Rect("FreeChestLock", container);
			freeLock.transform.localPosition = new Vector3(300f, 0f, -1f);
			freeLock.Add<BoxCollider>().size = new Vector3(200f, 200f, 1f);

			UI_Gatcha_Scene crane = Rect<UI_Gatcha_Scene>("CraneScene", frame, false);
			crane.gameObject.Add<Animator>();
			manager.gacha = crane.gameObject;
			Press(crane.gameObject, "SkipButton", crane.OnSkipBtnPress);
			GachaTreasure treasure = Rect<GachaTreasure>("Treasure", frame, false);
			treasure.gameObject.Add<Animator>();
			// Chained assignment: the crane and the treasure both hold the treasure's own
			// GameObject as canvasTreasure.
			crane.canvasTreasure = treasure.canvasTreasure = treasure.gameObject;
			crane.gachaTreasure = treasure;
			treasure.gachaWooden = gold;
			treasure.gachaPremium = premium;

			// One RodShowGacha serves both paid chests; each set's rodShow field points at the
			// same display.
			RodShowGacha rodShow = gold.rodShow = premium.rodShow = Rect<RodShowGacha>("RodShow", frame, false);
			rodShow.animate = rodShow.gameObject.Add<Animator>();
			rodShow.rodName = Rect<Text>("RodName", rodShow.gameObject);
			rodShow.rodDamage = Rect<Text>("Damage", rodShow.gameObject);
			rodShow.rodHealth = Rect<Text>("LineStrength", rodShow.gameObject);
			rodShow.rodPower = Rect<Text>("RodPower", rodShow.gameObject);
			rodShow.locReq = Rect<Text>("LocationRequired", rodShow.gameObject);
			rodShow.siteReq = Rect<Text>("SiteRequired", rodShow.gameObject);
			rodShow.rodAbilites = new Text[3];
			// Two handlers go on the close button: the display's own OnClickExit and the manager's
			// BacktoScene.
			Press(rodShow.gameObject, "CloseRodButton", rodShow.OnClickExit, manager.BacktoScene);

			ItemShowGacha itemShow = free.itemShow = Rect<ItemShowGacha>("ItemShow", frame, false);
			itemShow.itemName = Rect<Text>("ItemName", itemShow.gameObject);
			itemShow.itemAmount = Rect<Text>("ItemAmount", itemShow.gameObject);
			itemShow.itemDesc = Rect<Text>("ItemDesc", itemShow.gameObject);
			Press(itemShow.gameObject, "CloseItemButton", itemShow.OnClickExit);

			GoldGachaTutorial goldTutorial = rodShow.tutorial = Rect<GoldGachaTutorial>("GoldGachaTutorial", frame);
			gacha.goldGachaTutorial = goldTutorial.gameObject;
			goldTutorial.woodenGacha = gold;
			goldTutorial.dialogParent = Press(goldTutorial.gameObject, "GoldTutorialDialog", goldTutorial.OnClick).transform;
			goldTutorial.dialogBox = Rect<Text>("DialogText", goldTutorial.dialogParent.gameObject);
			// The tutorial button carries the same OnGoldPress the real gold chest button uses,
			// plus the tutorial's OnGachaBtnClick.
			goldTutorial.gachaBtn = TutorialButton(goldTutorial.gameObject, "TutorialGoldChestButton", manager.OnGoldPress, goldTutorial.OnGachaBtnClick);
			goldTutorial.platinumHighlight = Rect("PremiumHighlight", goldTutorial.gameObject);

			GachaTutorial dailyTutorial = Rect<GachaTutorial>("DailyGachaTutorial", frame);
			gacha.dailyGachaTutorial = dailyTutorial.gameObject;
			dailyTutorial.dialogParent = Press(dailyTutorial.gameObject, "DailyTutorialDialog", dailyTutorial.OnClick).transform;
			dailyTutorial.dialogFrame = Rect("DialogFrame", dailyTutorial.dialogParent.gameObject);
			dailyTutorial.dialogBox = Rect<Text>("DialogText", dailyTutorial.dialogFrame);
			// As with the gold tutorial, the free chest's OnFreePress is reused, here together
			// with OnBtnGachaClick.
			dailyTutorial.btnGacha = TutorialButton(dailyTutorial.gameObject, "TutorialFreeChestButton", manager.OnFreePress, dailyTutorial.OnBtnGachaClick);
			dailyTutorial.blockerReward = Rect("RewardBlocker", dailyTutorial.gameObject);

			GachaPopUpConfirmation confirm = Rect<GachaPopUpConfirmation>("GachaPopUpConfirmation", frame, false);
			confirm.manager = manager;
			// The confirmation's yes and no are tk2dUIItem objects, not UI Buttons, and no handler
			// is attached to them here.
			confirm.btnYes = SceneKit.Make<tk2dUIItem>("ConfirmYesButton", confirm.gameObject);
			confirm.btnNo = SceneKit.Make<tk2dUIItem>("ConfirmNoButton", confirm.gameObject);
		}
	}
}
