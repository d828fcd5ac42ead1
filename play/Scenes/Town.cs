using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Play
{
	/// <summary>
	/// The Town: the data layer, the loading screen, the disabled ocean parts, the cameras, the dashboard, the
	/// town map with its buildings, the story, the menus of each building and the town's ambience.
	/// Objects are made in the order their scripts must wake (FishManager and BattleSystem before GameController switches them off).
	/// </summary>
	public static partial class Scenes
	{
		static void Town()
		{
			DataLayer();
			LoadingScreen();
			TownClips();

			GameObject fishManager = SceneKit.Obj("FishManager");
			fishManager.Add<FishManager>();
			GameObject battleSystem = SceneKit.Obj("BattleSystem");
			battleSystem.Add<BattleSystem>();
			GameController game = SceneKit.Make<GameController>("GameController");
			game._fishManager = fishManager;
			game._battleSystem = battleSystem;
			game._mainCamera = SceneKit.Obj("MainCamera");
			game._mainCamera.Add<Camera>();

			Camera townCamera = SceneKit.Make<Camera>("TownCamera");
			Camera uiCamera = SceneKit.Make<Camera>("UICamera");
			SceneKit.Make<CameraFollowClass>("CameraFollow")._camera = townCamera.gameObject;
			Transform[] buildings = TownMap(out ScrollRect townScroll, out ScrollRect buttonScroll);
			InGame_UI dashboard = InGameUI();
			Dashboard(dashboard);

			TownStory(buildings, townCamera, uiCamera, townScroll, buttonScroll);
			GameObject menus = SceneKit.Obj("Menus");
			TownHall(menus);
			FishingSite(menus);
			Shop(menus);
			TownGacha(menus);
			TownWorkshop(menus);
			Equipment(menus);
			TownSettings(menus, dashboard);
			TownMeta();
		}

		/// <summary>The clips whose end calls a method (an animation event): each menu's exit, the gacha's crane and chests, the workshop's results.</summary>
		static void TownClips()
		{
			Animator.DefineClip("UIComeOut", 0.5f, "OnCompleteExit");
			Animator.DefineClip("Drop_Crane", 2f, "FinishAnimation");
			Animator.DefineClip("Drop_Crane_02", 2f, "FinishAnimation");
			Animator.DefineClip("Open", 1f, "FinishAnimation");
			Animator.DefineClip("Platinum_Chest_Open", 1f, "FinishAnimation");
			Animator.DefineClip("Container_Daily_Chest", 1f, "CalculateItem");
			Animator.DefineClip("UI_Enhanced_Animation", 1f, "AfterAnimation");
			Animator.DefineClip("UI_Fuse_Animation", 1f, "FinishAnimation");
		}

		/// <summary>
		/// The scrolling town: its background and, on a second scroll view kept in step, the building buttons
		/// (TownControlUI), the cat's achievement bar, the live-ops and encyclopedia shortcuts. Returns the
		/// buttons the story points at, indexed by CommonEventManager.EVENT_BUTTON_HIGHLIGHT.
		/// </summary>
		static Transform[] TownMap(out ScrollRect townScroll, out ScrollRect buttonScroll)
		{
			GameObject map = Rect("TownMap", null);
			townScroll = map.Add<ScrollRect>();
			map.Add<TownUIScroll>()._scrollPos = 1f;
			TownControlUI town = map.Add<TownControlUI>();
			GameObject content = Rect("Content", map);
			townBackgroundScrip background = content.Add<townBackgroundScrip>();
			background.background = Rect("Background", content).transform as RectTransform;
			background.scroll1 = townScroll;
			map.Add<TownAnimation>().workshopWheel = SceneKit.Obj("WorkshopWheel", content);

			GameObject layer = Rect("ButtonLayer", map);
			buttonScroll = background.scroll2 = layer.Add<ScrollRect>();
			GameObject buttons = Rect("Buildings", layer);
			background.background2 = buttons.transform as RectTransform;
			Transform[] refs =
			{
				buttons.transform,
				Press(buttons, "TownHallButton", town.TownHallOnClick).transform,
				Press(buttons, "WorkshopButton", town.WorkshopOnClick).transform,
				Press(buttons, "GachaButton", town.GachaOnClick).transform,
				Press(buttons, "ShopButton", town.ShopOnClick).transform,
				Press(buttons, "AquariumButton", town.AquariumOnClick).transform,
				Press(buttons, "FishingSiteButton", town.FishingSiteOnClick).transform,
			};
			Press(buttons, "BoatButton", town.PlayOnClick);
			Press(buttons, "LiveOpsButton", town.EventOnClick);
			Press(buttons, "FishclopediaButton", town.FishclopediaOnClick);
			Press(buttons, "AchievementButton", town.AchievementButtonClick);
			town._achievementProgressBar = Rect<Image>("AchievementProgressBar", buttons);
			town._tAchievementProgress = Rect<Text>("AchievementProgressText", buttons);
			return refs;
		}

		/// <summary>The shared HUD as the Town's dashboard: the counters and the buttons under its "Camera" child; the quest target, which the Town hides.</summary>
		static void Dashboard(InGame_UI ui)
		{
			GameObject camera = ui.transform.Find("Camera").gameObject;
			GameObject board = ui._UIDashBoard = SceneKit.Obj("Dashboard", camera);
			ui._txtGold = SceneKit.Make<tk2dTextMesh>("GoldText", board);
			ui._txtPearl = SceneKit.Make<tk2dTextMesh>("PearlText", board);
			ui._textFuel = SceneKit.Make<tk2dTextMesh>("FuelText", board);
			ui._textFuelTimer = SceneKit.Make<tk2dTextMesh>("FuelTimerText", board);
			ui._textLevel = SceneKit.Make<tk2dTextMesh>("LevelText", board);
			Tap(board, "SailButton", ui, "SailButtonOnClick");
			Tap(board, "SettingsButton", ui, "SettingButtonOnClick");
			Tap(board, "InventoryButton", ui, "InventoryButtonClick");
			Tap(board, "ArrowButton", ui, "ArrowButtonOnCLick");
			Tap(board, "GoldButton", ui, "CoinShopMenuClick");
			Tap(board, "PearlButton", ui, "PearlShopMenuClick");
			Tap(board, "FuelButton", ui, "StaminaShopMenuClick");
			ui._ScrollMenu = SceneKit.Obj("ScrollMenu", camera, false);
			GameObject target = ui._targetQuest = SceneKit.Obj("TargetQuest", camera);
			ui._textTarget = SceneKit.Make<tk2dTextMesh>("TargetText", target);
			ui._textTargetFishName = SceneKit.Make<tk2dTextMesh>("TargetFishName", target);
			ui._timeText = SceneKit.Make<tk2dTextMesh>("TimeText", target);
			ui._baitText = SceneKit.Make<tk2dTextMesh>("BaitText", target);
		}

		// ---- scene-building helpers of the Town ----

		/// <summary>A UI element: an object with a RectTransform (a root when parent is null).</summary>
		internal static GameObject Rect(string name, GameObject parent, bool active = true)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			if (parent != null) go.transform.SetParent(parent.transform, false);
			if (!active) go.SetActive(false);
			return go;
		}

		static T Rect<T>(string name, GameObject parent, bool active = true) where T : Component
		{
			return Rect(name, parent, active).AddComponent<T>();
		}

		/// <summary>A uGUI button (an Image with a Button) whose onClick calls the actions, as the inspector lists them.</summary>
		static Button Press(GameObject parent, string name, params UnityAction[] actions)
		{
			Button button = Rect<Image>(name, parent).gameObject.UIButton(actions[0]);
			for (int i = 1; i < actions.Length; i++) button.onClick.AddListener(actions[i]);
			return button;
		}

		/// <summary>A tutorial's button (Press), built hidden as the tutorial's ResetView leaves it until its step shows it.</summary>
		static GameObject TutorialButton(GameObject parent, string name, params UnityAction[] actions)
		{
			GameObject button = Press(parent, name, actions).gameObject;
			button.SetActive(false);
			return button;
		}

		/// <summary>A tk2d button that sends the method to the target's object.</summary>
		static tk2dUIItem Tap(GameObject parent, string name, Component target, string method)
		{
			return SceneKit.Obj(name, parent).Button(target, method);
		}

		/// <summary>The "FrameTemplate" that a menu (Scenes.Menu) shows on its screen.</summary>
		static GameObject Frame(Component menu)
		{
			return menu.transform.Find("FrameTemplate").gameObject;
		}

		/// <summary>A hidden window with an Animator, as the pop-ups that their scripts show.</summary>
		static GameObject Window(string name, GameObject parent)
		{
			GameObject window = Rect(name, parent, false);
			window.Add<Animator>();
			return window;
		}
	}
}
