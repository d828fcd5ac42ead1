using System;
using System.Linq;
using UnityEngine;

namespace Play
{
	/// <summary>The scenes the game loads by name, built as their scene files would hold them.</summary>
	public static partial class Scenes
	{
		/// <summary>Engine.SceneLoader: builds the named scene, then fills the references left blank.</summary>
		public static void Build(string name)
		{
			Prefabs.Register();
			switch (name)
			{
				case "StartScene": StartScene(); break;
				case "Town": Town(); break;
				case "Ocean": Ocean(); break;
				case "Aquarium": Aquarium(); break;
				default: Debug.LogError("Scene '" + name + "' couldn't be loaded"); return;
			}
			var scene = Engine.Roots.SelectMany(r => r.transform.Walk()).ToList();
			SceneKit.Complete(scene);
			scene = Engine.Roots.SelectMany(r => r.transform.Walk()).ToList();
			SceneKit.AutoFill(scene, scene);
		}

		/// <summary>
		/// The data layer that every scene holds, first so that its singletons are set before the
		/// other scripts wake: the tables, then the player's saved data.
		/// </summary>
		static GameObject DataLayer()
		{
			GameObject data = SceneKit.Obj("DataLayer");
			GameObject models = data.Child("Models");
			models.Add<MainQuestModel>();
			models.Add<EventProgressionModel>();
			models.Add<EventCommonModel>();
			models.Add<DialogFinishModel>();
			models.Add<FishModel>();
			models.Add<FishingSiteModel>();
			models.Add<LocationModel>();
			models.Add<NPCQuestModel>();
			models.Add<RodModel>();
			models.Add<RodAbilityModel>();
			models.Add<ItemsModel>();
			models.Add<IAPModel>();
			models.Add<BoatModel>();
			models.Add<AquariumModel>();
			models.Add<LoadingScreenModel>();
			models.Add<QuestModel>();
			models.Add<DailyQuestModel>();
			models.Add<LiveOpsCase1Model>();
			GameObject player = data.Child("Player");
			player.Add<PlayerProgressionData>();
			player.Add<PlayerStatusData>();
			player.Add<QuestGenerator>();
			player.Add<InventoryRodData>();
			player.Add<InventoryItemsData>();
			player.Add<GachaInventory>();
			player.Add<BoatInventory>();
			player.Add<EncyclopediaSave>();
			player.Add<AquariumFishes>();
			player.Add<AchievementManager>();
			player.Add<UIQuestData>();
			data.Child("Audio").Add<AudioManager>();
			return data;
		}

		/// <summary>The HUD that Town, Ocean and Aquarium share: the dashboard and counters in "Camera", and the reel of the equipped rod.</summary>
		static InGame_UI InGameUI()
		{
			GameObject ui = SceneKit.Obj("InGame_UI");
			GameObject reel = ui.Child("Camera").Child("ReelButton");
			reel.Add<SpriteRenderer>();
			reel.Child("ButtonHandler").Add<tk2dSprite>();
			reel.Add<ReelIngameManager>()._rodList = Prefabs.ReelSprites();
			InGame_UI inGameUI = ui.Add<InGame_UI>();
			inGameUI._reelBase = reel.Add<ReelBase>();
			inGameUI._FishingReel = reel;
			return inGameUI;
		}

		/// <summary>The NPC animations and skins (11 or more, as NPCClass picks from 0 to 10) that the NPCs of a scene take. NPCGenerator
		/// always spawns the entries of id 9 or more: the walkers 9 to 11, Widya (2, the encyclopedia) and Rastaman (8, live ops),
		/// whom PlayerProgressionData.AddNpcUnlocked never adds.</summary>
		static void NPCManager(GameObject parent)
		{
			global::NPCManager npcs = parent.Child("NPCManager").Add<global::NPCManager>();
			npcs._myNPCSpriteCollection = new NPCSpriteCollection[12];
			for (int i = 0; i < npcs._myNPCSpriteCollection.Length; i++)
				npcs._myNPCSpriteCollection[i] = new NPCSpriteCollection { id = i == 2 || i == 8 ? 9 + i : i, _name = "NPC " + i, _mat = new Material { name = "NPC_" + i } };
		}

		/// <summary>The loading screen with its tip pages, which each scene holds for the next load.</summary>
		static void LoadingScreen()
		{
			GameObject loading = SceneKit.Obj("LoadingScreen");
			GameObject frame = loading.Child("FrameTemplate");
			UILoadingScreen screen = loading.Add<UILoadingScreen>();
			screen.loadingScreen.Add(SceneKit.Make<UILoadingCharacter>("LoadingCharacter", frame, false).gameObject);
			screen.loadingScreen.Add(SceneKit.Make<UILoadingConservation>("LoadingConservation", frame, false).gameObject);
			screen.loadingScreen.Add(SceneKit.Make<UILoadingFish>("LoadingFish", frame, false).gameObject);
			screen.loadingScreen.Add(SceneKit.Make<UILoadingLocation>("LoadingLocation", frame, false).gameObject);
			screen.loadingScreen.Add(SceneKit.Make<UILoadingMechanic>("LoadingMechanic", frame, false).gameObject);
			loading.Add<LoadingClassNew>();
		}

		static void StartScene()
		{
			DataLayer();
			SceneKit.Obj("DataModelSingleton").Add<DataModelSingleton>();
			// The Amazon service, which scripts find with FindObjectOfType, is kept with the analytics manager.
			GameObject analytics = SceneKit.Obj("AnalyticsEventManager");
			analytics.Add<AmazonMobileAnalyticsService>();
			analytics.Add<AnalyticsEventManager>();
			SceneKit.Obj("GameSettingsSet").Add<GameSettingsSet>();
			SceneKit.Obj("PlayTimeCounterManager").Add<PlayTimeCounterManager>();
			GameObject iap = SceneKit.Obj("UnibillService");
			iap.Add<UnibillService>();
			iap.Add<PurchasedScript>();
			LoadingScreen();
			SceneKit.Obj("StartGame").Add<StartGame>();
		}
	}
}
