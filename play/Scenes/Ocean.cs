/*
 * Builds the Ocean scene as a tree of GameObjects. The data layer and loading screen come first,
 * then the World objects: fish, battle, cameras, hook, background and NPCs. After that it adds the
 * GameController, the shared HUD plus the battle HUD, effects, the scripted tutorial, the QTA
 * mini-games, the results screens and the menus. Objects built early are passed to later steps:
 * inGameUI goes to Dashboard, OceanTutorial and Settings; hookButton goes to the camera follow and
 * the tutorial; lucasInAction goes to the effects. That makes the order of the steps matter. Once
 * this returns, Build passes every root to SceneKit.Complete and SceneKit.AutoFill.
 */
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
			Transform fishContainer = world.Child("FishContainer").transform;
			// The fish container set here is the same transform the camera follow receives below,
			// so both work on one set of fish.
			FishManager fishes = fishManager.Add<FishManager>();
			fishes._fishContainer = fishContainer;
			// A one-element effects array holding the quality effect prefab.
			fishes._fishEffectsPrefab = new[] { Prefabs.FishQualityEffect };
			fishManager.Add<OceanSpecialEventManager>();
			GameObject battle = world.Child("BattleSystem");
			// BattleSystem, LineClass and TensionArrowClass all sit on the BattleSystem object.
			// Its LineBreak child gets a sprite and an animator, and that animator becomes the
			// line-break animation.
			BattleSystem battleSystem = battle.Add<BattleSystem>();
			GameObject lineBreak = battle.Child("LineBreak");
			lineBreak.Add<tk2dSprite>();
			battleSystem._lineBreakAnim = lineBreak.Add<tk2dSpriteAnimator>();
			battle.Add<LineClass>();
			battle.Add<TensionArrowClass>();
			GameObject camera = world.Child("MainCamera");
			// Unity's Camera.main looks cameras up by this tag.
			camera.tag = "MainCamera";
			// An orthographic size of 10 is half the view height, so the camera shows 20 world
			// units from top to bottom.
			camera.Add<Camera>().orthographicSize = 10f;
			camera.Add<tk2dCamera>();
			camera.Add<CameraShake>();
			InGameCameraClass inGameCamera = camera.Add<InGameCameraClass>();
			Transform cursor = world.Child("CamCursor").transform;
			GameObject follow = world.Child("CameraFollow");
			follow.Add<MeshRenderer>();
			CameraFollowClass cameraFollow = follow.Add<CameraFollowClass>();
			cameraFollow._camera = camera;
			// One cursor transform is shared by both camera scripts, so a move made through either
			// script is seen by the other.
			cameraFollow._camCursor = inGameCamera._cameraCursor = cursor;
			cameraFollow._fishContainer = fishContainer;
			inGameCamera._cameraFollow = follow;
			// The bait's hook, where the camera follow is: a fish body at the bait (z 0 to -5) overlaps it.
			follow.tag = "Hook";
			// The box is centred on the follow object and 20 deep, so it spans z from -10 to 10
			// around it. That covers the bait's z range of 0 to -5.
			follow.Add<BoxCollider>().size = new Vector3(1f, 1f, 20f);
			world.Child("PlayerInput").Add<PlayerInput>();
			world.Child("Boat").Add<BoatIngameClass>();
			world.Child("InGameBoatManager").Add<InGameBoatManager>();
			world.Child("Bahamut").Add<BahamutAppears>();
			BackgroundParallaxManager background = world.Child("Background").Add<BackgroundParallaxManager>();
			// Three parallel arrays, one slot per background layer (8 in each). The slots are left
			// null for the fill pass that Build runs afterwards.
			background._bgs = new Transform[8];
			background._bgAnim = new Animator[8];
			background._bases = new Transform[8];
			world.Child("Gradient").Add<OceanGradient>();
			world.Child("SideCoral").Add<SideCoralClass>();
			world.Child("BackgroundFish").Child("Fish");
			world.Child("BackgroundFish").Add<BackgroundFish>();
			// The NPC manager and its skins go under World.
			NPCManager(world);

			GameObject controller = SceneKit.Obj("GameController");
			// The controller is given the fish manager, battle and camera objects built above,
			// which is why it comes after World.
			GameController gc = controller.Add<GameController>();
			gc._fishManager = fishManager;
			gc._battleSystem = battle;
			gc._mainCamera = camera;
			controller.Add<QuestInGameManager>();
			controller.Add<UIManager>()._textAnimPrefab = Prefabs.TextAnim;
			controller.Add<RodUsageManager>();

			InGame_UI inGameUI = InGameUI();
			Dashboard(inGameUI);
			// TapToStart is attached here rather than in InGameUI, so in this file only the Ocean
			// gets the start button. OceanTutorial's step 0-2 targets it, so it has to exist
			// before that call.
			inGameUI._startButton = inGameUI.gameObject.Child("Camera").Child("TapToStart");
			inGameUI._startButton.Button(inGameUI, "TapToStartFishing");

			GameObject hud = SceneKit.Obj("BattleHUD");
			GameObject hookButton = hud.Child("HookButton", false);
			// The HookButton component both receives the HookTabbed tap and is the button the
			// camera follow is given.
			hookButton.Button(hookButton.Add<HookButton>(), "HookTabbed");
			cameraFollow._hookedButton = hookButton;
			hud.Child("BattleWarning").Child("WarningAnimation").Add<tk2dSpriteAnimator>();
			hud.Child("BattleWarning").Add<BattleWarning>();
			hud.Child("BattleGauge").Add<BattleGauge>();
			hud.Child("FishHealthGaugeTrail").Add<FishHealthGaugeTrail>();
			hud.Child("RodHealthGaugeTrail").Add<RodHealthGaugeTrail>();
			// Five empty star slots.
			hud.Child("RarirtyStars").Add<RarirtyStars>().Stars = new GameObject[5];
			hud.Child("DoubleForceIcon").Add<DoubleForceIcon>();
			GameObject spear = hud.Child("SpearButton");
			spear.Button(spear.Add<ItemDamagePotion>(), "UseDamagePotion");
			GameObject gloves = hud.Child("GlovesButton");
			gloves.Button(gloves.Add<itemTensionPotion>(), "UseTensionPotion");
			hud.Child("BreakCountdown").Add<BreakCountdownClass>();
			hud.Child("TapToAttractFish").Add<TapToAttractFish>();
			GameObject reel = inGameUI._FishingReel;
			// The reel and its ButtonHandler sprite come from InGameUI. Here the battle system
			// takes that sprite and the reel itself.
			battleSystem._rellButton = reel.transform.Find("ButtonHandler").GetComponent<tk2dSprite>();
			battleSystem._rellBase = reel;
			// Pressing the reel calls ReelInDown and releasing it calls ReelInUpRelease. The
			// tutorial's hold step targets this same reel.
			reel.HoldButton(battleSystem, "ReelInDown", "ReelInUpRelease");
			hud.Child("Avatar").Add<UIInGameAvatar>();
			hud.Child("RodLimit").Add<RodLimit>();
			hud.Child("QuickMenu").Add<InGameQuickMenu>();
			hud.Child("Lucas").Child("Lukas").Add<Animator>();
			hud.Child("Lucas").Add<LucalInGame>();
			GameObject lucasInAction = hud.Child("LucasInAction", false);
			lucasInAction.Add<LucasInAction>();
			// Inside Scenes, the name NPCManager refers to the static method, so the type has to
			// be written as global::NPCManager.
			hud.Child("Companion").Child("_npc").Add<NPCClass>()._type = global::NPCManager.NPCTYPE.COMPANION;
			NPCCompanion companion = hud.Child("Companion").Add<NPCCompanion>();
			companion.gameObject.Child("Balloon").Button(companion, "OnClickCompanionBalloon");

			GameObject effects = SceneKit.Obj("Effects");
			// The effect receives the LucasInAction object from the HUD and an Animator added to
			// it.
			InGameEffect effect = effects.Add<InGameEffect>();
			effect._complimentEffect = Prefabs.Compliment;
			effect._comboEffect = Prefabs.Combo;
			effect._lucasInAction = lucasInAction;
			effect._lucasInActionAnim = lucasInAction.Add<Animator>();
			Animator.DefineClip("LucasInAction", 1f, "EndLucasAction");
			effects.Child("ComplimentIngameEffect").Add<ComplimentIngameEffect>();
			effects.Child("CinematicFrame").Add<CinematicFrameEffect>();
			effects.Child("SpeedLine").Add<SpeedLineEffect>();
			effects.Child("Shining").Add<ShiningEffectClass>();
			effects.Child("CriticalHit").Add<CriticalHitEffect>();
			effects.Child("FishLost").Add<FishLostEffect>();
			effects.Child("BreakLine").Add<BreakLineEffect>();

			// Runs after inGameUI._startButton, the reel and hookButton exist, because the
			// tutorial's steps read them at the moment they are built.
			OceanTutorial(inGameUI, hookButton);

			GameObject qta = SceneKit.Obj("QTAManager");
			qta.Add<QTAManager>()._prefabList = Prefabs.MiniGameList;
			GameObject miniGameTutorial = qta.Child("MiniGameTutorial");
			MiniGameTutorialManager tutorial = miniGameTutorial.Add<MiniGameTutorialManager>();
			tutorial._container = miniGameTutorial.Child("Container");
			tutorial._container.Child("OK").Button(tutorial, "OnClickOK");
			string[] helps = { "TapSequenceHelp", "SwipeSequenceHelp", "FillTheGaugeHelp", "MovingTapHelp", "RhythmTapHelp" };
			// ConvertAll keeps the order, so entry i of the tutorial list is the child named
			// helps[i]; for example, index 2 is FillTheGaugeHelp.
			tutorial._minigameTutorialList = System.Array.ConvertAll(helps, help => tutorial._container.Child(help, false));

			GameObject results = SceneKit.Obj("Results");
			results.Child("UiFishResult").Add<UiFishResult>();
			GameObject result = results.Child("UIResult");
			GameObject resultFrame = result.Child("Camera").Child("Anchor (UpperCenter)").Child("Frame");
			resultFrame.Child("FrameFish").Child("FishResultItemsContainer");
			// UIResult sits on UIResult. Its play-again button supplies the collider and the
			// sliced sprite, while the back button is bound to a delegate.
			UIResult uiResult = result.Add<UIResult>();
			GameObject playAgain = resultFrame.Child("PlayAgainButton");
			playAgain.Button(uiResult, "ClickPlayButton");
			uiResult._playAgainCollider = playAgain.Add<BoxCollider>();
			uiResult._playButton = playAgain.Add<tk2dSlicedSprite>();
			uiResult._backToTownButton = Rect("BackToTownButton", resultFrame).UIButton(uiResult.ClickBackButton);
			GameObject levelUp = results.Child("RodLevelUp");
			GameObject levelUpFrame = levelUp.Child("FrameTemplate");
			RodLevelUpInGameManager rodLevelUp = levelUp.Add<RodLevelUpInGameManager>();
			// The rod card is built under RodItem, and the card's own object also holds the
			// RodBaseDataItem.
			rodLevelUp._rodItem = Prefabs.RodCard(Rect("RodItem", levelUpFrame));
			rodLevelUp.rodBase = rodLevelUp._rodItem.gameObject.Add<RodBaseDataItem>();
			rodLevelUp.btnNext = levelUpFrame.Child("NextRodButton");
			rodLevelUp.btnNext.Button(rodLevelUp, "NextRod");

			GameObject menus = SceneKit.Obj("Menus");
			// A pause and a bait-empty menu, each wired to its buttons. The pause menu also holds
			// back-to-town and debug buttons.
			UIPause pause = Menu<UIPause>(menus, "UIPause");
			Frame(pause).Child("BackButton").Button(pause, "OnClickBtnBack");
			pause._backToTownButton = Rect("BackToTownButton", Frame(pause)).UIButton(pause.OnClickBackToTown);
			UIBaitEmpty baitEmpty = Menu<UIBaitEmpty>(menus, "UIBaitEmpty");
			Frame(baitEmpty).Child("YesButton").Button(baitEmpty, "OnClickBtnYes");
			Frame(baitEmpty).Child("ExitButton").Button(baitEmpty, "OnClickBtnExit");
			Animator.DefineClip("UIComeOut", 0.5f, "OnCompleteExit");
			// The debug button calls inGameUI.ActivateDebugMode, and its object is kept on the
			// pause menu.
			pause._debugButton = Press(Frame(pause), "DebugButton", inGameUI.ActivateDebugMode).gameObject;
			// Shop, Equipment and Settings are built under the same Menus root. Settings also
			// receives the HUD.
			Shop(menus);
			Equipment(menus);
			Settings(menus, inGameUI);
		}

		/// <summary>A menu: its script, its Animator, and the "FrameTemplate" child it shows on its screen.</summary>
		static T Menu<T>(GameObject parent, string name) where T : Component
		{
			GameObject go = parent.Child(name);
			go.Child("FrameTemplate");
			// Both the Animator and T are added to the named child, and the component T is what
			// the caller receives.
			go.Add<Animator>();
			return go.Add<T>();
		}
	}
}
