/*
 * Builds the fishing-site, fuel-empty, shop, in-game IAP, credits, live-ops, settings and debug
 * menus. Each one is made with Menu and Frame, its child objects are created, and they are stored
 * in the menu components' fields. ShopRow lays out one priced row. TutorialAid reuses ShopRow for
 * the boost tutorial and keeps only the row's buy button, renamed, with the tutorial step added
 * and the button inactive. TownSettings calls Settings before it builds credits and live ops.
 * Several buttons are tied to methods through strings passed to Tap, or through a delegate's
 * method name, so the compiler does not catch a renamed method there.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>
		/// The fishing-site menu (UIFishingBoost): location and sites, the session boosters, its two tutorials,
		/// Play and Exit; then the fuel-empty prompt and the fuel counter.
		/// </summary>
		static void FishingSite(GameObject menus)
		{
			UIFishingBoost menu = Menu<UIFishingBoost>(menus, "FishingSite");
			GameObject frame = Frame(menu);
			// FishingBoostFrameSize sits on the menu object and is given the back and play
			// buttons' RectTransforms here, and the booster window below.
			FishingBoostFrameSize size = menu.gameObject.Add<FishingBoostFrameSize>();
			menu.backButton = Press(frame, "ExitButton", menu.OnClickBtnExit).gameObject;
			// The as cast yields null, not an exception, if the transform is not a RectTransform.
			size.backBtn = menu.backButton.transform as RectTransform;
			Button play = Press(frame, "PlayButton", menu.OnClickPlayButton);
			size.playBtn = play.transform as RectTransform;

			LocationController location = Rect<LocationController>("Location", frame);
			location.anim = location.gameObject.Add<Animator>();
			location.location = Rect<Image>("LocationImage", location.gameObject);
			location.locationName = Rect<Text>("LocationName", location.gameObject);
			location.locationDesc = Rect<Text>("LocationDesc", location.gameObject);
			location.locNum = Rect<Text>("LocationNumber", location.gameObject);
			location.leftArrow = Press(location.gameObject, "LeftArrowButton", location.OnLeftArrowClick).gameObject;
			location.rightArrow = Press(location.gameObject, "RightArrowButton", location.OnRightArrowClick).gameObject;

			FishingSiteControllerManager sites = location.siteControl = Rect<FishingSiteControllerManager>("Sites", frame);
			sites._unlockAreas = new GameObject[6];
			sites._highLightAreas = new GameObject[6];
			// Index i holds ClickSite(i + 1), so Site1 calls ClickSite1 and its Lock and Highlight
			// go to index 0 of the two six-slot arrays.
			UnityEngine.Events.UnityAction[] clicks = { sites.ClickSite1, sites.ClickSite2, sites.ClickSite3, sites.ClickSite4, sites.ClickSite5, sites.ClickSite6 };
			for (int i = 0; i < 6; i++)
			{
				GameObject site = Press(sites.gameObject, "Site" + (i + 1), clicks[i]).gameObject;
				sites._unlockAreas[i] = Rect("Lock", site);
				sites._highLightAreas[i] = Rect("Highlight", site);
			}

			size.boosterWindow = Rect("BoosterWindow", frame);
			GameObject boosters = Rect("SessionBoosters", size.boosterWindow);
			boosters.Add<SessionBoosterController>();
			// Ids 3 to 8 give six rows, Item3 to Item8. These are the same ids the shop's booster
			// rows use, while ids 1 and 2 are the fishing aid rows.
			for (int id = 3; id <= 8; id++)
			{
				SessionBoosterItem row = Rect<SessionBoosterItem>("Item" + id, boosters);
				row.gameObject.Add<Image>();
				row.itemSprite = Rect<Image>("ItemImage", row.gameObject);
				row.itemName = Rect<Text>("ItemName", row.gameObject);
				row.itemEffect = Rect<Text>("ItemEffect", row.gameObject);
				row.itemQuantity = Rect<Text>("ItemQuantity", row.gameObject);
				row.goldObject = Rect("GoldIcon", row.gameObject);
				row.buyButton = Rect<Image>("BuyButton", row.gameObject).gameObject.Add<Button>();
				// The price label here is named Label, while ShopRow names its price text Price.
				row.itemPrice = Rect<Text>("Label", row.buyButton.gameObject);
			}

			FishingSiteTutorial siteTutorial = Rect<FishingSiteTutorial>("FishingSiteTutorial", frame);
			menu.fishingSiteTutorial = siteTutorial.gameObject;
			siteTutorial.dialogParent = Rect("Dialog", siteTutorial.gameObject);
			siteTutorial.dialogFrame = Rect("DialogFrame", siteTutorial.dialogParent).transform;
			// The tutorial's site button calls the first site's handler as well as the tutorial's
			// OnClickSite.
			siteTutorial.btnSite = TutorialButton(siteTutorial.gameObject, "TutorialSiteButton", sites.ClickSite1, siteTutorial.OnClickSite);
			siteTutorial.btnPlay = TutorialButton(siteTutorial.gameObject, "TutorialPlayButton", siteTutorial.OnPlayClick, menu.OnClickPlayButton);

			BoostTutorial boostTutorial = Rect<BoostTutorial>("BoostTutorial", frame);
			menu.boostTutorial = boostTutorial.gameObject;
			boostTutorial.dialogParent = Press(boostTutorial.gameObject, "BoostTutorialDialog", boostTutorial.OnClick).transform;
			boostTutorial.dialogFrame = Rect("DialogFrame", boostTutorial.dialogParent.gameObject).transform;
			boostTutorial.dialogBox = Rect<Text>("DialogText", boostTutorial.dialogFrame.gameObject);
			// A FishingAidController of its own under the tutorial, separate from the shop's,
			// holds the rows TutorialAid builds.
			FishingAidController aids = Rect<FishingAidController>("TutorialAids", boostTutorial.gameObject);
			// Gloves use aid id 2 and the spear id 1, so these buttons come from rows Item2 and
			// Item1 under TutorialAids.
			boostTutorial.btnPower = TutorialAid(aids, 2, "TutorialGlovesButton", boostTutorial.OnClick);
			boostTutorial.btnSpear = TutorialAid(aids, 1, "TutorialSpearButton", boostTutorial.OnClick);
			boostTutorial.btnPlay = TutorialButton(boostTutorial.gameObject, "TutorialBoostPlayButton", boostTutorial.OnClickPlay, menu.OnClickPlayButton);

			UIFuelEmpty fuel = Menu<UIFuelEmpty>(menus, "FuelEmpty");
			GameObject fuelFrame = Frame(fuel);
			Press(fuelFrame, "YesButton", fuel.OnClickBtnYes);
			Press(fuelFrame, "ExitButton", fuel.OnClickBtnExit);
			SceneKit.Obj("FuelCounter").Add<FuelCounter>();
		}

		/// <summary>
		/// The shop (UIPremiumShop): fishing aids and boosters bought with gold, the booster ads pop-up; and the
		/// in-game IAP menu (UI_IAPInGameMenu) of the dashboard's gold, pearl and fuel buttons. Town and Ocean hold both.
		/// </summary>
		static void Shop(GameObject menus)
		{
			UIPremiumShop shop = Menu<UIPremiumShop>(menus, "Shop");
			GameObject frame = Frame(shop);
			Press(frame, "ExitButton", shop.OnClickBtnExit);
			GameObject aids = Rect("FishingAids", frame);
			aids.Add<FishingAidController>();
			// Rows for aid ids 1 and 2; the returned rows are not kept, unlike the booster rows
			// below.
			ShopRow(aids, 1);
			ShopRow(aids, 2);
			BoosterShopController boosters = Rect<BoosterShopController>("Boosters", frame);
			// The items list must already exist on BoosterShopController, or Add throws a
			// NullReferenceException.
			for (int id = 3; id <= 8; id++) boosters.items.Add(ShopRow(boosters.gameObject, id));
			UIPopUpBoosterAds ads = Rect<UIPopUpBoosterAds>("BoosterAdsPopUp", frame);
			boosters.popUpAdsConfirm = ads.gameObject;
			Press(ads.gameObject, "YesButton", ads.OnClickBtnYes);
			Press(ads.gameObject, "NoButton", ads.OnClickBtnNo);

			// The IAP menu hangs off its own root object, not the menus parent, and its menus all
			// sit inside Container.
			GameObject root = SceneKit.Obj("IAPMenu");
			UI_IAPInGameMenu iap = root.Add<UI_IAPInGameMenu>();
			iap._container = Rect("Container", root, false);
			iap._frameMenu = Rect("Frame", iap._container);
			// Tap names the handler by a string, so a rename of QuitButtonOnClick is not caught by
			// the compiler here.
			Tap(iap._frameMenu, "QuitButton", iap, "QuitButtonOnClick");
			iap._pearlMenu = Rect("PearlMenu", iap._frameMenu);
			iap._goldMenu = Rect("GoldMenu", iap._frameMenu);
			// The field named for stamina holds FuelMenu and the one named for fuel holds
			// FuelPackMenu.
			iap._staminaMenu = Rect("FuelMenu", iap._frameMenu);
			iap._fuelMenu = Rect("FuelPackMenu", iap._frameMenu);
			// The lambda reads UnibillService.Instance when tapped, not when the button is built,
			// and passes its product id to Purchase.
			Press(iap._pearlMenu, "BuyPearl1Button", () => UnibillService.Instance.Purchase("pearl_1"));
			Press(iap._pearlMenu, "BuyPearl2Button", () => UnibillService.Instance.Purchase("pearl_2"));
			Press(iap._goldMenu, "BuyGold1Button", () => UnibillService.Instance.Purchase("gold_1"));
			Press(iap._goldMenu, "BuyGold2Button", () => UnibillService.Instance.Purchase("gold_2"));
		}

		/// <summary>The boost tutorial's button that buys a fishing aid: the buy button of its shop row, which pays and adds
		/// the aid (FishingAidController), after the tutorial's step; built hidden.</summary>
		static GameObject TutorialAid(FishingAidController aids, int id, string name, UnityEngine.Events.UnityAction step)
		{
			// A full shop row is built under the aids controller, but only its buy button is
			// returned.
			Button buy = ShopRow(aids.gameObject, id).buyButton;
			// Only the button is renamed: for id 2 the row stays Item2 and its button becomes
			// TutorialGlovesButton.
			buy.name = name;
			buy.onClick.AddListener(step);
			buy.gameObject.SetActive(false);
			return buy.gameObject;
		}

		/// <summary>A shop row "Item&lt;id&gt;" with its buy button.</summary>
		static FishingAidItem ShopRow(GameObject parent, int id)
		{
			// The row name is "Item" followed by the id, so ids 3 to 8 give Item3 to Item8.
			FishingAidItem row = Rect<FishingAidItem>("Item" + id, parent);
			row.gameObject.Add<Image>();
			row.itemSprite = Rect<Image>("ItemImage", row.gameObject);
			row.itemName = Rect<Text>("ItemName", row.gameObject);
			row.itemEffect = Rect<Text>("ItemEffect", row.gameObject);
			row.itemQuantity = Rect<Text>("ItemQuantity", row.gameObject);
			// Rect makes the Image object, and the Button is added on that same object.
			row.buyButton = Rect<Image>("BuyButton", row.gameObject).gameObject.Add<Button>();
			row.itemPrice = Rect<Text>("Price", row.buyButton.gameObject);
			return row;
		}

		/// <summary>The Town's credits (UICredits) and live ops (UILiveOps, LiveOpsManager), after the settings and the debug panel.</summary>
		static void TownSettings(GameObject menus, InGame_UI dashboard)
		{
			// The shared settings and debug panel come first, then the menus only the Town builds
			// here.
			Settings(menus, dashboard);

			UICredits creditsMenu = Menu<UICredits>(menus, "Credits");
			GameObject credits = Frame(creditsMenu);
			CreditsData text = Rect<CreditsData>("CreditsText", credits);
			// The Text is added on the CreditsData object itself, not on a child.
			text.creditText = text.gameObject.Add<Text>();
			Press(credits, "ExitButton", creditsMenu.OnClickBtnBack);

			UILiveOps live = Menu<UILiveOps>(menus, "LiveOps");
			GameObject liveOps = Frame(live);
			Press(liveOps, "ExitButton", live.OnClickBtnBack);
			LiveOpsManager windows = Rect<LiveOpsManager>("LiveOpsWindows", liveOps);
			windows.FishTarget = Rect("FishTarget", windows.gameObject);
			windows.LiveOps = Rect("Competition", windows.gameObject);
			Press(windows.gameObject, "FishTargetTab", windows.FishButtonPressed);
			Press(windows.gameObject, "CompetitionTab", windows.LiveOpsButtonPressed);
			// The three competition buttons sit inside the Competition window but call handlers on
			// the UILiveOps menu, not on the windows manager.
			Press(windows.LiveOps, "Play3MinButton", live.PlayWWFEventCompetition3Min);
			Press(windows.LiveOps, "Play5MinButton", live.PlayWWFEventCompetition5Min);
			Press(windows.LiveOps, "Play10MinButton", live.PlayWWFEventCompetition10Min);
		}

		/// <summary>
		/// Settings (UISetting, SettingsController, the progress reset) and the debug panel: a button named after each
		/// DebugStateManager action, and the HUD's cheats. Town and Ocean hold both.
		/// </summary>
		static void Settings(GameObject menus, InGame_UI dashboard)
		{
			UISetting settings = Menu<UISetting>(menus, "Settings");
			GameObject frame = Frame(settings);
			Press(frame, "ExitButton", settings.OnClickBtnBack);
			SettingsController sound = Rect<SettingsController>("SettingsController", frame);
			sound.music = Press(sound.gameObject, "MusicButton", sound.OnButtonMusicPressed).GetComponent<Image>();
			sound.sound = Press(sound.gameObject, "SoundButton", sound.OnButtonSoundPressed).GetComponent<Image>();
			// The settings menu keeps the debug button's GameObject; the button calls the
			// dashboard's ActivateDebugMode.
			settings._debugButton = Press(frame, "DebugButton", dashboard.ActivateDebugMode).gameObject;
			// The reset button reaches the dashboard's ResetButtonOnClick by name, through a
			// string.
			Tap(frame, "ResetButton", dashboard, "ResetButtonOnClick");

			DebugStateManager debug = SceneKit.Make<DebugStateManager>("DebugStateManager");
			GameObject panel = Rect("Container", debug.gameObject);
			// Each string is used both as the Text object's name and as the field name passed to
			// SceneKit.Set along with that Text.
			foreach (string field in new[] { "_textState", "_textQuestSelected", "_textStateProgression", "_textStateCompleteProgression", "_textQuestCompleteList", "_textRodSelected", "_textRod", "_textRodLevel", "_playerLevel", "_textFish" })
				SceneKit.Set(debug, field, Rect<Text>(field, panel));
			UnityEngine.Events.UnityAction[] actions =
			{
				debug.AddStateEventProgression, debug.SubtractStateEventProgression, debug.ResetStateProgress, debug.UnlockRods,
				debug.SelectNextRod, debug.SelectPrevRod, debug.EquipSelectedRod, debug.GetAllRodInInventory, debug.AddCurrentRodLevel,
				debug.SubtractCurrentRodLevel, debug.AddPlayerLevel, debug.SubtractPlayerLevel, debug.SetFuelToTheMax,
				debug.ResetSelectedQuest, debug.ForceRestartEvent, debug.ResetToTown, debug.ResetToOcean, debug.ResetGame, debug.ExitDebugMode,
			};
			// For a method-group delegate, Method.Name is the method's name, so debug.ResetGame
			// yields a button named ResetGameButton; the 19 actions are pressed in array order.
			foreach (UnityEngine.Events.UnityAction action in actions) Press(panel, action.Method.Name + "Button", action);
			// The gold and pearl cheats call dashboard methods by name, not DebugStateManager
			// ones.
			Tap(panel, "AddGoldButton", dashboard, "AddGold");
			Tap(panel, "AddPearlButton", dashboard, "AddPearl");
		}
	}
}
