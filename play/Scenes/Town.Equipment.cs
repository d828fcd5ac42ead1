/*
 * Builds the equipment menu under the given parent, then a separate Encyclopedia root. Three tab
 * buttons each call menu.ChooseTab with their own tab. MenuWindow slots 0, 1 and 2 hold the
 * status, rods and encyclopedia windows, so tab i pairs with window i. Components built here are
 * handed to one another: the rods manager goes to the sort bar and to the equip tutorial, and the
 * encyclopedia list goes to the fish-type button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>
		/// Equipment (UIInventory) with its tabs (UIMenuController: Tab0 status, Tab1 rods, Tab2 encyclopedia)
		/// and their windows, the equip tutorial; then the encyclopedia screen of Menu_Encyclopedia (UIEncyclopedia).
		/// Town and Ocean hold both.
		/// </summary>
		static void Equipment(GameObject menus)
		{
			UIInventory inventory = Menu<UIInventory>(menus, "Inventory");
			GameObject frame = Frame(inventory);
			Press(frame, "ExitButton", inventory.OnClickBtnExit);
			UIMenuController menu = inventory.menu = Rect<UIMenuController>("Tabs", frame);
			// Both arrays hold 3 entries, and their indexes match: Tab1 goes with MenuWindow[1].
			menu.MenuWindow = new GameObject[3];
			TabGeneral[] tabs = new TabGeneral[3];
			for (int i = 0; i < 3; i++)
			{
				TabGeneral tab = tabs[i] = Rect<TabGeneral>("Tab" + i, menu.gameObject);
				tab.gameObject.Add<Image>();
				// The tab variable is declared inside the loop body, so each lambda captures its
				// own copy; the Tab2 button calls ChooseTab(tabs[2]).
				tab.gameObject.UIButton(() => menu.ChooseTab(tab));
			}
			// Only Tab1 and Tab2 get fields on the inventory. Tab0 is reached only through the tab
			// array and the menu.
			inventory.invent = tabs[1];
			inventory.encyclopedia = tabs[2];

			StatusManager status = Rect<StatusManager>("StatusWindow", frame);
			menu.MenuWindow[0] = status.gameObject;
			status.textLevel = Rect<Text>("Level", status.gameObject);
			status.encyPercent = Rect<Text>("EncyclopediaPercent", status.gameObject);
			// Three empty text slots for the rod's abilities; the details and the pop-up below get
			// the same.
			status.rodAbilities = new Text[3];
			status.equippedRod = Prefabs.RodCard(Rect("EquippedRod", status.gameObject));
			Press(status.gameObject, "EncyclopediaButton", status.OnEncyclopediaPressed);

			RodInventoryManager rods = Rect<RodInventoryManager>("RodsWindow", frame);
			menu.MenuWindow[1] = rods.gameObject;
			RodDetails details = rods.gameObject.Add<RodDetails>();
			details.abilites = new Text[3];
			details.rodnameBefore = Rect<Text>("EquippedRodName", rods.gameObject);
			details.rodnameAfter = Rect<Text>("SelectedRodName", rods.gameObject);
			rods.rodItem = Prefabs.RodItem;
			rods.itemParent = Rect("RodList", rods.gameObject).transform;
			Button equip = Press(rods.gameObject, "EquipButton", rods.OnButtonEquipPressed);
			// The equip button's Image and its Label text are stored on the rods manager.
			rods.btnEquip = equip.GetComponent<Image>();
			rods.equipText = Rect<Text>("Label", equip.gameObject);
			RodInventoryPopUp popUp = Rect<RodInventoryPopUp>("RodPopUp", rods.gameObject, false);
			rods.popUp = popUp.gameObject;
			popUp.abilities = new Text[3];
			popUp.rodName = Rect<Text>("RodName", popUp.gameObject);
			// Closing the pop-up only deactivates its object.
			Press(popUp.gameObject, "CloseButton", () => popUp.gameObject.SetActive(false));
			RodSortItemsManager sort = Rect<RodSortItemsManager>("Sort", rods.gameObject);
			sort.rodInvent = rods;
			// Each sort button's Image is kept on the sort bar.
			sort.btnSortLevel = Press(sort.gameObject, "SortLevelButton", sort.OnSortByLevelPressed).GetComponent<Image>();
			sort.btnSortNew = Press(sort.gameObject, "SortNewButton", sort.OnSortByNewPressed).GetComponent<Image>();

			// The window is held both locally and as MenuWindow[2].
			GameObject encyclopedia = menu.MenuWindow[2] = Rect("EncyclopediaWindow", frame);
			EncyclopediaItemManager fishes = encyclopedia.Add<EncyclopediaItemManager>();
			fishes.encyclo = Prefabs.EncycloItem;
			fishes.itemsParent = Rect("FishList", encyclopedia).transform;
			EncyclopediDetails fishDetails = fishes.details = Rect<EncyclopediDetails>("Details", encyclopedia);
			fishDetails.fishName = Rect<Text>("FishName", fishDetails.gameObject);
			fishDetails.fishDesc = Rect<Text>("FishDesc", fishDetails.gameObject);
			fishDetails.fishMaxWeight = Rect<Text>("MaxWeight", fishDetails.gameObject);
			fishDetails.spriteParent = Rect<Image>("FishImage", fishDetails.gameObject);
			// The fish-type button works through the encyclopedia list it is linked to.
			EncyclopediaChoosenFish types = encyclopedia.Add<EncyclopediaChoosenFish>();
			types.itemManager = fishes;
			types.titleType = Rect<Text>("FishType", encyclopedia);
			Press(encyclopedia, "FishTypeButton", types.OnButtonPressed);

			EquipTutorial tutorial = Rect<EquipTutorial>("EquipTutorial", frame);
			inventory.equipTutorial = tutorial.gameObject;
			tutorial.rodInvent = rods;
			// The tapped dialog object becomes dialogParent, and the dialog text is created under
			// it.
			tutorial.dialogParent = Press(tutorial.gameObject, "EquipTutorialDialog", tutorial.OnClick).gameObject;
			tutorial.dialogBox = Rect<Text>("DialogText", tutorial.dialogParent);
			tutorial.btnRod1 = TutorialButton(tutorial.gameObject, "TutorialRodButton", tutorial.OnClickRod1);
			tutorial.btnEquip = TutorialButton(tutorial.gameObject, "TutorialEquipButton", tutorial.OnEquipClick);
			tutorial.backButton = TutorialButton(tutorial.gameObject, "TutorialBackButton", tutorial.OnBackBtnClick);

			// A root object of its own, outside the menus parent.
			GameObject screen = SceneKit.Obj("Encyclopedia");
			UIEncyclopedia ui = screen.Add<UIEncyclopedia>();
			GameObject camera = Rect("Camera", screen);
			Rect("Blocker", screen);
			Press(camera, "ExitButton", ui.OnClickBtnExit);
			// This pop-up uses tk2d text and a tk2d UI item, not UnityEngine.UI.
			EncyclopediaPopUp fishPopUp = Rect<EncyclopediaPopUp>("FishPopUp", camera, false);
			fishPopUp.note = SceneKit.Make<tk2dTextMesh>("Note", fishPopUp.gameObject);
			fishPopUp.fishName = SceneKit.Make<tk2dTextMesh>("FishName", fishPopUp.gameObject);
			fishPopUp.exitButton = SceneKit.Make<tk2dUIItem>("PopUpExitButton", fishPopUp.gameObject);
		}
	}
}
