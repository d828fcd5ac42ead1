using System;
using System.Reflection;
using UnityEngine;
using Step = OceanEventManager.TutorialItem;
using Type = OceanEventManager.OCEAN_EVENT_TYPE;
using On = EventManager.EVENT_ACTION;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>
		/// The scripted Ocean tutorial (OceanEventManager): its dialog, the UI camera whose raycast mask a step
		/// narrows to the layer of the control to tap, the rod pop-up of a reward, and the inspector-built scripts of the
		/// progression states 0 to 4 (Tutorial0-4). The quest scripts Tutorial5-10 are empty: no job needs them.
		/// </summary>
		static void OceanTutorial(InGame_UI inGameUI, GameObject hookButton)
		{
			// The UI camera that the steps' taps go through (each step's _cam) is on the tutorial's object.
			GameObject events = SceneKit.Obj("OceanEventManager");
			events.Add<Camera>();
			events.Add<tk2dUICamera>();
			GameObject dialog = events.Child("Camera").Child("Dialog");
			OceanEventManager tutorial = events.Add<OceanEventManager>();
			tutorial._dialog = dialog;
			tutorial._textDialog = dialog.Child("Text").Add<tk2dTextMesh>();
			tutorial._textAvatarName = dialog.Child("Name").Add<tk2dTextMesh>();
			tutorial._Avatar = dialog.Child("Avatar").Add<SpriteRenderer>();
			tutorial._dialogClick = dialog.Child("DialogButton").Add<tk2dUIItem>();
			tutorial._avatarSprites = new Sprite[Enum.GetValues(typeof(OceanEventManager.DIALOG_NPC_TYPE)).Length];
			events.Add<GestureManager>();

			UiGetRod getRod = SceneKit.Make<UiGetRod>("GetItemPopUp");
			getRod.window = getRod.gameObject.Child("Window", false);
			getRod.window.Add<Animator>();

			Step StepOf(Type type, string text, On on = On.NONE, GameObject target = null, Action<Step> set = null)
			{
				Step step = (Step)Activator.CreateInstance(typeof(Step), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { 0 }, null);
				step._type = type;
				step._useDialog = text != null;
				step._dialog = text;
				step._activateOnEvent = on;
				step._cam = events.transform;
				step._object = target?.transform;
				step._useFocus = step._showGesture = target != null;
				set?.Invoke(step);
				return step;
			}
			void Wait(Step step) { step._waitAfterThisEvent = true; }
			// A dialog that holds the game (time scale 0) until it is tapped, and sends its step's analytics.
			Action<Step> Pause(int analyticId = 0, bool wait = true)
			{
				return step => { step._waitAfterThisEvent = wait; step._useTimeScale = true; step._timeScale = 0f; step._isSendAnalityc = analyticId > 0; step._tutorialAnalyticId = analyticId; };
			}

			Step[][] scripts =
			{
				// 0, the first run: cast, hook, hold the reel, the first catch, then a rod and back to the Town.
				new[]
				{
					StepOf(Type.DIALOG_CLICK, "Tutorial 0-1 (tap DialogButton)", On.LOADING_FINISH),
					StepOf(Type.CLICK_BUTTON, "Tutorial 0-2 (tap TapToStart)", On.NONE, inGameUI._startButton, Wait),
					StepOf(Type.CLICK_BUTTON, "Tutorial 0-3 (tap HookButton)", On.FISH_HOOKED, hookButton, Pause(1)),
					StepOf(Type.HOLD_ONCE, "Tutorial 0-4 (hold ReelButton)", On.START_BATTLE, inGameUI._FishingReel, Wait),
					StepOf(Type.DIALOG_CLICK, "Tutorial 0-5 (tap DialogButton)", On.FISH_CATCHED, null, Pause(2, false)),
					StepOf(Type.WAIT, "Tutorial 0-6 (rod D1)", On.NONE, null, step => { step._isGiveReward = true; step._rewardId = "0-D1"; step._forceBackToTown = true; }),
					// Read but skipped: a reward step also consumes the step after it (OceanEventManager.CheckReward).
					StepOf(Type.WAIT, null),
				},
				// 1, the first quest run: the tension gauge, then two catches.
				new[]
				{
					StepOf(Type.DIALOG_CLICK, "Tutorial 1-1 (tap DialogButton)", On.START_BATTLE, null, Pause()),
					StepOf(Type.DIALOG_CLICK, "Tutorial 1-2 (tap DialogButton)", On.FISH_CATCHED, null, Pause(6)),
					StepOf(Type.DIALOG_CLICK, "Tutorial 1-3 (tap DialogButton)", On.FISH_CATCHED, null, Pause(7)),
				},
				// 2, input back on: the bait count, then what is left of it after a catch.
				new[]
				{
					StepOf(Type.DIALOG_CLICK, "Tutorial 2-1 (tap DialogButton)", On.LOADING_FINISH, null, Pause(9)),
					StepOf(Type.DIALOG_CLICK, "Tutorial 2-2 (tap DialogButton)", On.FISH_CATCHED, null, Pause(10)),
				},
				// 3, shown at once: the time limit, then the odd fish of the quest.
				new[]
				{
					StepOf(Type.DIALOG_CLICK, "Tutorial 3-1 (tap DialogButton)", On.NONE, null, step => { Wait(step); step._isSendAnalityc = true; step._tutorialAnalyticId = 13; }),
					StepOf(Type.DIALOG_CLICK, "Tutorial 3-2 (tap DialogButton)", On.FISH_CATCHED, null, Pause(8)),
				},
				// 4, quest 5, shown at once with input off: Bahamut's teaser (its mark moves the script on), then the cast,
				// Bahamut in the background, whose charge releases the boss 9001; the boss lost, rod D2 and back to the Town.
				new[]
				{
					StepOf(Type.WAIT, null, On.NONE, null, step => step._spawnBahamutAppear = true),
					StepOf(Type.DIALOG_CLICK, "Tutorial 4-1 (tap DialogButton)", On.NONE, null, Wait),
					StepOf(Type.DIALOG, "Tutorial 4-2 (Bahamut)", On.TROW_BAIT, null, step => { step._spawnFishTutorial = true; step._fishPrefab = Prefabs.Bahamut; step._spawnPosition = new Vector3(-20f, -20f, 0f); }),
					StepOf(Type.DIALOG_CLICK, "Tutorial 4-3 (tap DialogButton)", On.BAHAMUT_RELEASED),
					StepOf(Type.WAIT, null, On.NONE, null, step => { step._isGiveReward = true; step._rewardId = "0-D2"; step._forceBackToTown = true; }),
					StepOf(Type.WAIT, null),
				},
			};
			tutorial._tutorialItemContainer = new TutorialItems[11];
			for (int i = 0; i < tutorial._tutorialItemContainer.Length; i++)
			{
				tutorial._tutorialItemContainer[i] = events.Child("Tutorial" + i).Add<TutorialItems>();
				if (i < scripts.Length) tutorial._tutorialItemContainer[i]._items = scripts[i];
			}
		}
	}
}
