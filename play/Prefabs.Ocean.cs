using UnityEngine;

namespace Play
{
	public static partial class Prefabs
	{
		/// <summary>The floating damage number that UIManager spawns.</summary>
		public static UITextAnim TextAnim;
		public static ComplimentEffectClass Compliment;
		public static ComboEffect Combo;
		/// <summary>The glow a fish of the best quality carries.</summary>
		public static GameObject FishQualityEffect;
		/// <summary>Bahamut in the background, which a tutorial step spawns (TutorialItem._fishPrefab): it charges the bait and releases the boss 9001.</summary>
		public static BahamutBg Bahamut;
		static GameObject[] _miniGames;
		/// <summary>A scene's copy of the mini-game list (QTAManager._prefabList).</summary>
		public static GameObject[] MiniGameList { get { return (GameObject[])_miniGames.Clone(); } }

		static partial void RegisterOcean()
		{
			TextAnim = SceneKit.Prefab("UITextAnim", go =>
			{
				go.AddComponent<Animator>().DefaultState = "UITextAnim";
				go.AddComponent<UITextAnim>()._text = go.Child("Text").AddComponent<UnityEngine.UI.Text>();
			}).GetComponent<UITextAnim>();
			Animator.DefineClip("UITextAnim", 1f, "EndTextAnimation");
			Compliment = SceneKit.Prefab("ComplimentEffect", go => go.AddComponent<ComplimentEffectClass>()).GetComponent<ComplimentEffectClass>();
			Combo = SceneKit.Prefab("ComboEffect", go => go.AddComponent<ComboEffect>()).GetComponent<ComboEffect>();
			FishQualityEffect = SceneKit.Prefab("FishQualityEffect", go => go.AddComponent<ParticleSystem>());
			_miniGames = MiniGames();
			Bahamut = SceneKit.Prefab("Bahamut", go =>
			{
				BahamutBg bahamut = go.AddComponent<BahamutBg>();
				bahamut._id = 9001;
				bahamut._isBoss = true;
				bahamut._anim = go.AddComponent<Animator>();
				bahamut._fish = go.Child("Fish").transform;
				bahamut._target = go.Child("Target").transform;
				bahamut._attractedIcon = go.Child("AttractedIcon");
				bahamut._attractedIcon.AddComponent<Animator>();
			}).GetComponent<BahamutBg>();
			Resources.Register("Assets/Prefabs/UIResult/FishResultPrefab", SceneKit.Prefab("FishResultPrefab", go => go.AddComponent<FishResultItem>()));
			Resources.Register("Assets/Prefabs/UIResult/FishResultBonusPrefab", SceneKit.Prefab("FishResultBonusPrefab", go => go.AddComponent<FishResultBonusItem>()));
			for (int boat = 1; boat <= 2; boat++)
				for (int level = 1; level <= 6; level++)
					Resources.Register("Assets/Boats/Boat_" + boat + level, SceneKit.Prefab("Boat_" + boat + level, go => go.AddComponent<BoatClass>()));

			Resources.Resolver = path => path.StartsWith(FishPath) ? FishPrefab(path.Substring(FishPath.Length)) : null;
		}

		const string FishPath = "Assets/Fishes/FishPrefabs/";

		/// <summary>The reel picture of each rod, named as ReelIngameManager looks it up ("D_0001" for rod D1).</summary>
		public static Sprite[] ReelSprites()
		{
			string[] rods = { "D_0001", "D_0002", "D_0003", "D_0004", "C_0001", "C_0002", "B_0001", "A_0001", "S_0001" };
			return System.Array.ConvertAll(rods, r => new Sprite { name = r });
		}

		/// <summary>A fish, for "<id:D4>_Prefab_<name>" (the legendary 8001 and 9001 are boss fish).</summary>
		static GameObject FishPrefab(string name)
		{
			return int.Parse(name.Substring(0, 4)) < 8001 ? FishPrefab<Fish>(name) : FishPrefab<FishBosses>(name);
		}

		/// <summary>A fish: the body that moves ("Fish", with its textured child and the mirrored "FishR" a boss turns) and carries the hook trigger, the mission and attraction marks, the research timer a tap collects in the Aquarium.
		/// A boss takes the bait at once; Bahamut (9001) hooks itself and is the location's event fish.</summary>
		static GameObject FishPrefab<T>(string name) where T : Fish
		{
			return SceneKit.Prefab(name, go =>
			{
				T fish = go.AddComponent<T>();
				fish._id = int.Parse(name.Substring(0, 4));
				fish._isBoss = fish._forceFishCatchBait = fish._id >= 8001;
				fish._isInstantHook = fish._isEventFish = fish._id == 9001;
				// The final fight's mini-game: fish 1 to 8 play types 1 to 8, the aquarium and legendary fish type 9.
				fish._QTA_Type = fish._id <= 8 ? fish._id : 9;
				fish._anim = go.AddComponent<Animator>();
				GameObject body = go.Child("Fish");
				fish._fish = body.transform;
				GameObject texture = body.Child("Texture");
				texture.AddComponent<MeshRenderer>();
				fish._textureShader = texture.AddComponent<FishShader>();
				texture.AddComponent<FishIlluminate>()._FishTexture = texture;
				fish._fishr = body.Child("FishR").transform;
				fish._mouth = body.Child("Mouth").transform;
				fish._attractedIcon = body.Child("AttractedIcon");
				fish._attractedIcon.AddComponent<Animator>();
				body.AddComponent<BoxCollider>().isTrigger = true;
				body.AddComponent<fishHooked>();
				fish._target = go.Child("Target").transform;
				GameObject research = go.Child("Research");
				FishResearchProgress progress = research.AddComponent<FishResearchProgress>();
				progress.parent = go;
				progress._fish = fish._fish;
				research.Button(progress, "CollectReward");
				fish._fishResearchProgress = progress;
			});
		}
	}
}
