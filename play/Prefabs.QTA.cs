using UnityEngine;

namespace Play
{
	public static partial class Prefabs
	{
		/// <summary>
		/// QTAManager's _prefabList: the mini-games the final fight starts, in the slots QTAManager reads (1 tap
		/// sequence, 2 swipe sequence, 3 fill the gauge, 4 double tap and swipe, 5 gesture, 8 flick fish up, 9 moving
		/// tap, 10 spinning, 11 shake); the slots of the modes nothing starts are left to blank placeholders.
		/// </summary>
		public static GameObject[] MiniGames()
		{
			GameObject[] list = new GameObject[18];
			QTA_Tap_Sequence_Pattern[] patterns = TapPatterns();
			list[1] = SceneKit.Prefab("QTA_TapSequence", go =>
			{
				QTA_Tap_Sequence game = go.AddComponent<QTA_Tap_Sequence>();
				game._qtaClass = go.AddComponent<QTAClass>();
				game._container = go.Child("Container").transform;
				game._patterns = patterns;
			});
			QTA_Swipe_Button arrow = SceneKit.Prefab("SwipeArrow", go =>
			{
				go.Child("ShiningStart").AddComponent<tk2dSpriteAnimator>();
				go.AddComponent<QTA_Swipe_Button>()._button = go.AddComponent<tk2dSprite>();
			}).GetComponent<QTA_Swipe_Button>();
			list[2] = SceneKit.Prefab("QTA_SwipeSequence", go =>
			{
				QTA_Swipe_Sequence game = go.AddComponent<QTA_Swipe_Sequence>();
				game._qtaClass = go.AddComponent<QTAClass>();
				game._container = go.Child("Container").transform;
				game._swipePrefab = arrow;
			});
			list[3] = SceneKit.Prefab("QTA_FillTheGauge", go =>
			{
				QTA_Fill_The_Gauge game = go.AddComponent<QTA_Fill_The_Gauge>();
				GameObject button = go.Child("FillButton");
				game._button = button.AddComponent<tk2dSprite>();
				button.Button(game, "TabButton");
			});
			list[4] = SceneKit.Prefab("QTA_DoubleTapSwipe", go =>
			{
				QTA_DoubleTap_n_Swipe game = go.AddComponent<QTA_DoubleTap_n_Swipe>();
				game._qtaClass = go.AddComponent<QTAClass>();
				GameObject a = go.Child("ButtonA"), b = go.Child("ButtonB");
				game._buttonA = a.AddComponent<tk2dSprite>();
				game._buttonB = b.AddComponent<tk2dSprite>();
				a.Button(game, "TapA");
				b.Button(game, "TapB");
				// The tension marker slides along the gauge into the goal bar (tag "qtaGoal"), which tells the game.
				GameObject marker = go.Child("TensionMarker");
				marker.AddComponent<BoxCollider>().size = new Vector3(0.2f, 1f, 1f);
				marker.AddComponent<QTA_DoubleTapHook>()._container = game;
				game._tensionGauge = marker.transform;
				game._goalObject = go.Child("Goal").transform;
				GameObject bar = game._goalObject.gameObject.Child("GoalBar");
				bar.tag = "qtaGoal";
				bar.AddComponent<BoxCollider>().isTrigger = true;
				game._goalBar = bar.transform;
			});
			list[5] = SceneKit.Prefab("QTA_Gesture", go =>
			{
				// The pad the player draws the gesture on; its recognition wins the game.
				go.Child("GesturePad").Button(go.AddComponent<QTA_GESTURE>(), "CheckVictory");
			});
			list[8] = SceneKit.Prefab("QTA_FlickFishUp", go =>
			{
				QTA_FLICK_FISH_UP game = go.AddComponent<QTA_FLICK_FISH_UP>();
				for (int i = 1; i <= 5; i++)
				{
					GameObject fish = go.Child("FlickFish" + i);
					fish.transform.localPosition = new Vector3(i - 3f, 0f, 0f);
					FIshFlickObject flick = fish.AddComponent<FIshFlickObject>();
					flick._container = game;
					fish.HoldButton(flick, "TouchDown", "TouchRelease");
				}
			});
			list[9] = SceneKit.Prefab("QTA_MovingTap", go =>
			{
				QTA_MOVING_TAP game = go.AddComponent<QTA_MOVING_TAP>();
				game._qtaClass = go.AddComponent<QTAClass>();
				game._container = go.Child("Container").transform;
				game._patterns = patterns;
			});
			list[10] = SceneKit.Prefab("QTA_Spinning", go =>
			{
				QTA_SPINNING game = go.AddComponent<QTA_SPINNING>();
				// The finger's mark ("Mop"), seen through the mini-game's camera (one unit a pixel, centred on the
				// wheel), sweeps through the boxes around the wheel: along the top to the right, along the bottom to
				// the left, up the left side, down the right side.
				GameObject view = go.Child("Camera");
				view.transform.localPosition = new Vector3(0f, 0f, -10f);
				GameObject mop = go.Child("Mop");
				mop.tag = "Mop";
				mop.AddComponent<MeshRenderer>();
				mop.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 10f);
				mop.AddComponent<MopClass>()._camera = view.AddComponent<Camera>();
				SpinBox(go, game, "SpinTop", QTA_SPINNING.SPINBOX_TYPE.TOP, new Vector3(50f, 150f, -5f), new Vector3(200f, 100f, 20f));
				SpinBox(go, game, "SpinBottom", QTA_SPINNING.SPINBOX_TYPE.BOTTOM, new Vector3(-50f, -150f, -5f), new Vector3(200f, 100f, 20f));
				SpinBox(go, game, "SpinLeft", QTA_SPINNING.SPINBOX_TYPE.LEFT, new Vector3(-180f, 50f, -5f), new Vector3(80f, 200f, 20f));
				SpinBox(go, game, "SpinRight", QTA_SPINNING.SPINBOX_TYPE.RIGHT, new Vector3(180f, -50f, -5f), new Vector3(80f, 200f, 20f));
			});
			list[11] = SceneKit.Prefab("QTA_Shake", go => go.AddComponent<QTA_Shake>());
			return list;
		}

		static void SpinBox(GameObject wheel, QTA_SPINNING game, string name, QTA_SPINNING.SPINBOX_TYPE type, Vector3 at, Vector3 size)
		{
			GameObject box = wheel.Child(name);
			box.transform.localPosition = at;
			BoxCollider collider = box.AddComponent<BoxCollider>();
			collider.isTrigger = true;
			collider.size = size;
			QTA_SPIN_BOX spin = box.AddComponent<QTA_SPIN_BOX>();
			spin._container = game;
			spin._type = type;
		}

		/// <summary>The numbered-button patterns of the tap games; pattern n (1 to 3, as they pick) holds n + 1 buttons.</summary>
		static QTA_Tap_Sequence_Pattern[] TapPatterns()
		{
			QTA_Tap_Button button = SceneKit.Prefab("TapButton", go =>
			{
				go.Child("ShiningStart").AddComponent<tk2dSpriteAnimator>();
				QTA_Tap_Button tap = go.AddComponent<QTA_Tap_Button>();
				tap._button = go.AddComponent<tk2dSprite>();
				tap._textButton = go.Child("Number").AddComponent<tk2dTextMesh>();
				go.Button(tap, "OnTap");
			}).GetComponent<QTA_Tap_Button>();
			QTA_Tap_Sequence_Pattern[] patterns = new QTA_Tap_Sequence_Pattern[4];
			for (int n = 0; n < patterns.Length; n++)
			{
				int buttons = n + 1;
				patterns[n] = SceneKit.Prefab("TapPattern" + n, go =>
				{
					QTA_Tap_Sequence_Pattern pattern = go.AddComponent<QTA_Tap_Sequence_Pattern>();
					pattern._buttonPrefab = button;
					pattern._buttonPos = new Vector3[buttons];
					for (int i = 0; i < buttons; i++) pattern._buttonPos[i] = new Vector3(i * 1.5f - buttons * 0.75f, (i % 2) * 1.5f, 0f);
				}).GetComponent<QTA_Tap_Sequence_Pattern>();
			}
			return patterns;
		}
	}
}
