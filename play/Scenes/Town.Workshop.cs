/*
 * Builds the workshop menu: three panels (enhance, fuse, boat) switched by three tabs, then the
 * contents of each panel and the two tutorials. Each tab click calls controller.OnItemPressed with
 * that tab and sets every panel's active state, turning its own panel on and the other two off.
 * RodSlot, RodList and WorkshopPopUp are helpers the enhance and fuse panels both use, and each
 * panel gets its own copies. The fuse tutorial reuses tab 1's click, so it switches panels the way
 * a tap on that tab does.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>
		/// The workshop (UIWorkshop, workshopController): tabs Tab0 enhance, Tab1 fuse, Tab2 boat, each tab
		/// telling the controller and showing its panel; each rod panel with its own rod list (RodsInventoryShow),
		/// slots and pop-ups; the boat upgrade; the enhance and fuse tutorials.
		/// </summary>
		static void TownWorkshop(GameObject menus)
		{
			UIWorkshop workshop = Menu<UIWorkshop>(menus, "Workshop");
			GameObject frame = Frame(workshop);
			// The controller sits on the workshop menu's own object, not on the frame.
			workshopController controller = workshop.gameObject.Add<workshopController>();
			Press(frame, "ExitButton", workshop.OnClickBtnExit);

			RodEnhanceManager enhance = Rect<RodEnhanceManager>("Enhance", frame);
			// The fuse panel's rod list comes before its manager, so it wakes first and the manager's OnEnable narrows it to fusable rods.
			RodsInventoryShow fuseList = RodList(Rect("Fuse", frame, false));
			// The fusion manager shares the Fuse object with its rod list, so fuse.gameObject is
			// the Fuse panel.
			RodFusionManager fuse = fuseList.gameObject.Add<RodFusionManager>();
			BoatManager boat = Rect<BoatManager>("Boat", frame, false);
			// The order fixes the tab mapping: Tab0 shows enhance, Tab1 fuse, Tab2 boat.
			GameObject[] panels = { enhance.gameObject, fuse.gameObject, boat.gameObject };
			Button[] tabs = new Button[3];
			for (int i = 0; i < 3; i++)
			{
				TabGeneral tab = Rect<TabGeneral>("Tab" + i, frame);
				tab.gameObject.Add<Image>();
				// tab is declared inside the loop, so each lambda captures its own tab rather than
				// the last one.
				tabs[i] = tab.gameObject.UIButton(() => controller.OnItemPressed(tab));
				foreach (GameObject panel in panels)
				{
					bool show = panel == panels[i];
					// show is worked out before the lambda, and panel is a fresh variable on each
					// pass. So Tab1 gets three listeners: enhance off, fuse on, boat off.
					tabs[i].onClick.AddListener(() => panel.SetActive(show));
				}
			}

			enhance.gameObject.Add<Animator>();
			enhance.BaseRod = RodSlot("BaseSlot", enhance.gameObject);
			// Four sacrifice slots, SacrificeSlot1 to SacrificeSlot4, go into the list in that
			// order after the base slot.
			for (int i = 1; i <= 4; i++) enhance.SacrificeRods.Add(RodSlot("SacrificeSlot" + i, enhance.gameObject));
			enhance.rodBaseData = Rect<RodBaseDataItem>("BaseData", enhance.gameObject);
			enhance.rodInventShow = RodList(Rect("RodInventory", enhance.gameObject));
			enhance.popUp = WorkshopPopUp(enhance.gameObject);
			enhance.currentExp = Rect<Text>("CurrentExp", enhance.gameObject);
			RodLevelAnimation bar = enhance.rodAnim = Rect<RodLevelAnimation>("LevelBar", enhance.gameObject);
			bar.barLevel = Rect("Bar", bar.gameObject).transform as RectTransform;
			// The level bar reads the same rod list as the enhance panel.
			bar.inventoryShow = enhance.rodInventShow;
			bar.baseLevel = Rect<Text>("BaseLevel", bar.gameObject);
			bar.calculateLevel = Rect<Text>("PredictedLevel", bar.gameObject);
			bar.textExp = Rect<Text>("Exp", bar.gameObject);
			bar.rodLevel = Rect<Text>("RodLevel", bar.gameObject);
			Press(enhance.gameObject, "EnhanceButton", enhance.OnButtonFusePressed);

			Animator fuseAnimator = fuse.gameObject.Add<Animator>();
			fuse.BaseRod = RodSlot("BaseSlot", fuse.gameObject);
			fuse.SacrificeSlot = RodSlot("SacrificeSlot", fuse.gameObject);
			fuse.rodFusionBase = Rect<RodFusionBase>("FusionBase", fuse.gameObject);
			fuse.rodInventShow = fuseList;
			fuse.popUp = WorkshopPopUp(fuse.gameObject);
			RodFusionPopUp result = fuse.fusionPopUp = Rect<RodFusionPopUp>("FusionResult", fuse.gameObject);
			// The fusion result pop-up is given the fuse panel's Animator rather than one of its
			// own.
			result.animator = fuseAnimator;
			result.rodName = Rect<Text>("RodName", result.gameObject);
			result.rodDamage = Rect<Text>("Damage", result.gameObject);
			result.rodHealth = Rect<Text>("LineStrength", result.gameObject);
			result.rodPower = Rect<Text>("RodPower", result.gameObject);
			result.lvlReq = Rect<Text>("LevelRequired", result.gameObject);
			result.rodAbilites = new Text[3];
			Press(result.gameObject, "CloseButton", result.CloseThis);
			// The FusionAnimation object is created but not stored in any field.
			Rect<FusionAnimation>("FusionAnimation", fuse.gameObject);
			Press(fuse.gameObject, "FuseButton", fuse.OnButtonFusePressed);

			boat.itemParent = Rect("BoatView", boat.gameObject).transform;
			// The boat panel uses tk2d components made with SceneKit.Make rather than UI buttons
			// and texts.
			boat.button = SceneKit.Make<tk2dUIItem>("UpgradeButton", boat.gameObject);
			boat.button.gameObject.Add<tk2dSlicedSprite>();
			SceneKit.Make<tk2dTextMesh>("Label", boat.button.gameObject);
			boat.textName = SceneKit.Make<tk2dTextMesh>("BoatName", boat.gameObject);
			boat.textPrice = SceneKit.Make<tk2dTextMesh>("Price", boat.gameObject);
			boat.boatUpgrade = SceneKit.Make<BoatUpgradeAnimation>("UpgradeAnimation", boat.gameObject);
			boat.boatUpgrade.timer = SceneKit.Make<tk2dTextMesh>("Timer", boat.boatUpgrade.gameObject);
			BoatSpeedUpUpgrade speedUp = SceneKit.Make<BoatSpeedUpUpgrade>("SpeedUpPopUp", boat.gameObject, false);
			boat.popUpConfirmation = speedUp.gameObject;
			speedUp.buttonYes = SceneKit.Make<tk2dUIItem>("SpeedUpYesButton", speedUp.gameObject);
			speedUp.buttonNo = SceneKit.Make<tk2dUIItem>("SpeedUpNoButton", speedUp.gameObject);
			SceneKit.Make<BoatItem>("boat1", boat.gameObject).gameObject.Add<tk2dSprite>();

			EnhanceRodTutorial enhanceTutorial = Rect<EnhanceRodTutorial>("EnhanceRodTutorial", frame);
			workshop._enhanceTutorial = enhanceTutorial.gameObject;
			// Each tutorial gets its own panel's rod list: enhance here, fuse below.
			enhanceTutorial.rodManager = enhance.rodInventShow;
			enhanceTutorial.dialogParent = Press(enhanceTutorial.gameObject, "EnhanceTutorialDialog", enhanceTutorial.OnClick).transform;
			enhanceTutorial.dialogFrame = Rect("DialogFrame", enhanceTutorial.dialogParent.gameObject).transform;
			enhanceTutorial.dialogBox = Rect<Text>("DialogText", enhanceTutorial.dialogFrame.gameObject);
			// These buttons take one handler each, the tutorial's own, with no menu handler beside
			// it.
			enhanceTutorial.button1 = TutorialButton(enhanceTutorial.gameObject, "TutorialRod1Button", enhanceTutorial.ClickRod1);
			enhanceTutorial.button2 = TutorialButton(enhanceTutorial.gameObject, "TutorialRod2Button", enhanceTutorial.ClickRod2);
			enhanceTutorial.button3 = TutorialButton(enhanceTutorial.gameObject, "TutorialRod3Button", enhanceTutorial.ClickRod3);
			enhanceTutorial.button4 = TutorialButton(enhanceTutorial.gameObject, "TutorialRod4Button", enhanceTutorial.ClickRod4);
			enhanceTutorial.btnEnhance = TutorialButton(enhanceTutorial.gameObject, "TutorialEnhanceButton", enhanceTutorial.ClickEnhance);
			enhanceTutorial.playButton = TutorialButton(enhanceTutorial.gameObject, "TutorialGoToSeaButton", enhanceTutorial.GoToSea);

			FuseRodTutorial fuseTutorial = fuse.fuseTutorial = Rect<FuseRodTutorial>("FuseRodTutorial", frame);
			workshop._fuseTutorial = fuseTutorial.gameObject;
			fuseTutorial.rodManager = fuse.rodInventShow;
			fuseTutorial.dialogParent = Press(fuseTutorial.gameObject, "FuseTutorialDialog", fuseTutorial.OnClick).transform;
			fuseTutorial.dialogBox = Rect<Text>("DialogText", fuseTutorial.dialogParent.gameObject);
			// tabs[1].onClick.Invoke runs every listener on tab 1: OnItemPressed with that tab
			// plus the three panel toggles, so the fuse panel ends up showing.
			fuseTutorial.changeWindowBtn = TutorialButton(fuseTutorial.gameObject, "TutorialFuseTabButton", fuseTutorial.ClickChangeWindow, tabs[1].onClick.Invoke);
			fuseTutorial.btnRod1 = TutorialButton(fuseTutorial.gameObject, "TutorialFuseRodButton", fuseTutorial.OnClickRod1);
			fuseTutorial.btnFuse = TutorialButton(fuseTutorial.gameObject, "TutorialFuseButton", fuseTutorial.OnClickFuse);
		}

		/// <summary>A rod slot with its rod card, which shows the rod put in the slot.</summary>
		static FuseSlot RodSlot(string name, GameObject parent)
		{
			FuseSlot slot = Rect<FuseSlot>(name, parent);
			// slot.rodImage holds what Prefabs.RodCard returns for a new SlotRod child of the
			// slot.
			slot.rodImage = Prefabs.RodCard(Rect("SlotRod", slot.gameObject));
			return slot;
		}

		/// <summary>A list of owned rods on the object, spawned from the RodItem prefab.</summary>
		static RodsInventoryShow RodList(GameObject host)
		{
			// The list lives on the given host and spawns Prefabs.RodItem under a RodList child.
			RodsInventoryShow list = host.Add<RodsInventoryShow>();
			list.rodItem = Prefabs.RodItem;
			list.itemsParent = Rect("RodList", host).transform;
			return list;
		}

		/// <summary>
		/// Builds a "PopUp" under parent with a Message text and a CloseButton that calls the
		/// pop-up's OnClickExit; enhance and fuse each call it, so each panel holds its own pop-up.
		/// </summary>
		static PopUpWorkshop WorkshopPopUp(GameObject parent)
		{
			PopUpWorkshop popUp = Rect<PopUpWorkshop>("PopUp", parent);
			popUp.stringText = Rect<Text>("Message", popUp.gameObject);
			Press(popUp.gameObject, "CloseButton", popUp.OnClickExit);
			return popUp;
		}
	}
}
