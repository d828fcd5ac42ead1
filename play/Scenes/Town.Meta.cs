/*
 * Builds the town's ambient objects: the achievement dialog, the cat, the party and town NPCs, the
 * moored boats and the ad buttons. Town NPCs move between 15 trigger checkpoints in three rows of
 * five, and each checkpoint links to a side neighbour and to one in another row.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>
		/// The town's life: walking NPCs (NPCGenerator spawns them on one of 15 checkpoints, on rows shifted so
		/// that no two share an x, whose triggers send them on to a neighbour), the cat and its achievement
		/// dialog, the moored boat, the ad buttons.
		/// </summary>
		static void TownMeta()
		{
			GameObject dialogRoot = Rect("AchievementDialog", null);
			AchievementDialog dialog = dialogRoot.Add<AchievementDialog>();
			dialog.window = Rect("Window", dialogRoot, false);
			dialog.dialog = Rect<Text>("DialogText", dialog.window);
			Press(dialog.window, "AchievementCloseButton", dialog.OnButtonClose);

			GameObject life = SceneKit.Obj("TownLife");
			life.Add<CatManager>();
			NPCManager(life);
			// global:: is needed because the method NPCManager hides the type name inside Scenes;
			// if TownLife has no child named NPCManager, Find returns null and GetComponent
			// throws.
			life.transform.Find("NPCManager").GetComponent<global::NPCManager>()._NPCPrefab = Prefabs.PartyNPC;

			NPCGenerator generator = SceneKit.Make<NPCGenerator>("TownNPCs");
			generator.npc = Prefabs.TownNPC;
			CheckPointClass[] points = new CheckPointClass[15];
			generator.chkPos = new Transform[15];
			for (int i = 0; i < 15; i++)
			{
				points[i] = SceneKit.Make<CheckPointClass>("CheckPoint" + i, generator.gameObject);
				// Column is i % 5 and row is i / 5, with each row shifted 50 right; for example i
				// = 7 lands at x = -400 + 400 + 50 = 50, y = 0.
				points[i].transform.localPosition = new Vector3(-400f + 200f * (i % 5) + 50f * (i / 5), 200f - 200f * (i / 5), 0f);
				BoxCollider2D area = points[i].gameObject.Add<BoxCollider2D>();
				area.isTrigger = true;
				area.size = new Vector2(20f, 20f);
				generator.chkPos[i] = points[i].transform;
			}
			// A second loop is needed because the links read chkPos entries the first loop fills.
			// Column 0 links right and the others link left; rows 0 and 1 link down and row 2
			// links up. For example, 0 gives {1, 5} and 12 gives {11, 7}.
			for (int i = 0; i < 15; i++)
				points[i].nextChkPoint = new[] { generator.chkPos[i % 5 == 0 ? i + 1 : i - 1], generator.chkPos[i < 10 ? i + 5 : i - 5] };

			CatAnimationController cat = SceneKit.Make<CatAnimationController>("Cat");
			cat._anim = cat.gameObject.Add<Animator>();
			cat._model = cat.transform;
			cat.minSpeed = 0.02f;
			cat.maxSpeed = 0.05f;
			cat.gameObject.Add<BoxCollider2D>();
			generator.catNPC = new[] { cat.transform };

			GameObject dock = SceneKit.Obj("Dock");
			InGameBoatManager boats = dock.Add<InGameBoatManager>();
			boats._isInTown = true;
			boats._boatContainer = SceneKit.Obj("Boats", dock).transform;

			SceneKit.Obj("UnityAdManager").Add<UnityAdManager>();
			GameObject ads = Rect("Ads", null);
			TownAdsController video = ads.Add<TownAdsController>();
			Press(ads, "VideoAdButton", video.OnVideoButtonClick);
			video.adsCover = Rect("AdsCover", ads);
			CrossPromoteAdsManager promote = ads.Add<CrossPromoteAdsManager>();
			promote._bannerAds = Press(ads, "CrossPromoButton", promote.OnButtonBWCLick).GetComponent<Image>();
		}
	}
}
