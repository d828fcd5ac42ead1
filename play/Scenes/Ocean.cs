using UnityEngine;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>The Ocean: the boat, the bait and the fish, the battle, the mini-games and the run's menus.</summary>
		static void Ocean()
		{
			DataLayer();
			LoadingScreen();

			GameObject world = SceneKit.Obj("World");
			GameObject fishManager = world.Child("FishManager");
			fishManager.Add<FishManager>();
			fishManager.Add<OceanSpecialEventManager>();
			GameObject battle = world.Child("BattleSystem");
			battle.Add<BattleSystem>();
			battle.Add<LineClass>();
			battle.Add<TensionArrowClass>();
			GameObject camera = world.Child("MainCamera");
			camera.tag = "MainCamera";
			camera.Add<Camera>().orthographicSize = 10f;
			camera.Add<tk2dCamera>();
			camera.Add<InGameCameraClass>();
			GameObject follow = world.Child("CameraFollow");
			follow.Add<MeshRenderer>();
			follow.Add<CameraFollowClass>();
			world.Child("PlayerInput").Add<PlayerInput>();
			world.Child("Boat").Add<BoatIngameClass>();
			world.Child("InGameBoatManager").Add<InGameBoatManager>();
			world.Child("Bahamut").Add<BahamutAppears>();
			BackgroundParallaxManager background = world.Child("Background").Add<BackgroundParallaxManager>();
			background._bgs = new Transform[8];
			background._bgAnim = new Animator[8];
			background._bases = new Transform[8];
			world.Child("Gradient").Add<OceanGradient>();
			world.Child("SideCoral").Add<SideCoralClass>();
			world.Child("BackgroundFish").Child("Fish");
			world.Child("BackgroundFish").Add<BackgroundFish>();
			NPCManager(world);

			GameObject controller = SceneKit.Obj("GameController");
			GameController gc = controller.Add<GameController>();
			gc._fishManager = fishManager;
			gc._battleSystem = battle;
			gc._mainCamera = camera;
			controller.Add<QuestInGameManager>();
			controller.Add<UIManager>()._textAnimPrefab = Prefabs.TextAnim;
			controller.Add<RodUsageManager>();

			InGameUI();

			GameObject hud = SceneKit.Obj("BattleHUD");
			hud.Child("HookButton").Add<HookButton>();
			hud.Child("BattleWarning").Child("WarningAnimation").Add<tk2dSpriteAnimator>();
			hud.Child("BattleWarning").Add<BattleWarning>();
			hud.Child("BattleGauge").Add<BattleGauge>();
			hud.Child("FishHealthGaugeTrail").Add<FishHealthGaugeTrail>();
			hud.Child("RodHealthGaugeTrail").Add<RodHealthGaugeTrail>();
			hud.Child("RarirtyStars").Add<RarirtyStars>();
			hud.Child("DoubleForceIcon").Add<DoubleForceIcon>();
			hud.Child("ItemDamagePotion").Add<ItemDamagePotion>();
			hud.Child("ItemTensionPotion").Add<itemTensionPotion>();
			hud.Child("BreakCountdown").Add<BreakCountdownClass>();
			hud.Child("TapToAttractFish").Add<TapToAttractFish>();
			hud.Child("Avatar").Add<UIInGameAvatar>();
			hud.Child("RodLimit").Add<RodLimit>();
			hud.Child("QuickMenu").Add<InGameQuickMenu>();
			hud.Child("Lucas").Add<LucalInGame>();
			hud.Child("LucasInAction").Add<LucasInAction>();
			hud.Child("Companion").Child("_npc").Add<NPCClass>()._type = global::NPCManager.NPCTYPE.COMPANION;
			hud.Child("Companion").Add<NPCCompanion>();

			GameObject effects = SceneKit.Obj("Effects");
			InGameEffect effect = effects.Add<InGameEffect>();
			effect._complimentEffect = Prefabs.Compliment;
			effect._comboEffect = Prefabs.Combo;
			effects.Child("ComplimentIngameEffect").Add<ComplimentIngameEffect>();

			GameObject events = SceneKit.Obj("OceanEventManager");
			events.Child("Camera");
			OceanEventManager oceanEvents = events.Add<OceanEventManager>();
			oceanEvents._tutorialItemContainer = new TutorialItems[11];
			for (int i = 0; i < oceanEvents._tutorialItemContainer.Length; i++)
				oceanEvents._tutorialItemContainer[i] = events.Child("Tutorial" + i).Add<TutorialItems>();
			events.Add<GestureManager>();

			GameObject qta = SceneKit.Obj("QTAManager");
			qta.Add<QTAManager>();
			qta.Child("MiniGameTutorial").Add<MiniGameTutorialManager>();

			GameObject results = SceneKit.Obj("Results");
			results.Child("UiFishResult").Add<UiFishResult>();
			GameObject result = results.Child("UIResult");
			result.Child("Camera").Child("Anchor (UpperCenter)").Child("Frame").Child("FrameFish").Child("FishResultItemsContainer");
			result.Add<UIResult>();
			GameObject levelUp = results.Child("RodLevelUp");
			levelUp.Child("FrameTemplate");
			levelUp.Add<RodLevelUpInGameManager>();

			GameObject menus = SceneKit.Obj("Menus");
			Menu<UIPause>(menus, "UIPause");
			Menu<UIBaitEmpty>(menus, "UIBaitEmpty");
			Menu<UIInventory>(menus, "UIInventory");
			Menu<UISetting>(menus, "UISetting");
			Menu<UIPremiumShop>(menus, "UIPremiumShop");
		}

		/// <summary>A menu: its script, its Animator, and the "FrameTemplate" child it shows on its screen.</summary>
		static T Menu<T>(GameObject parent, string name) where T : Component
		{
			GameObject go = parent.Child(name);
			go.Child("FrameTemplate");
			go.Add<Animator>();
			return go.Add<T>();
		}
	}
}
