using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static partial class Prefabs
	{
		/// <summary>The Town Hall's quest giver (QuestSaloon spawns one per available quest, named "Quest&lt;id&gt;").</summary>
		public static UINPCQuest NPCQuest;
		/// <summary>A rod card of the rod lists (equipment and workshop), named "Rod&lt;inventId&gt;" when spawned.</summary>
		public static RodItem RodItem;
		/// <summary>A fish row of the encyclopedia, named "&lt;fishId&gt;-&lt;subId&gt;" when spawned.</summary>
		public static EncycloItem EncycloItem;
		/// <summary>A walking town NPC (NPCGenerator), named "NPC&lt;id&gt;": a tap on it plays a reaction, its icon opens its feature.</summary>
		public static NPCFaceChange TownNPC;
		/// <summary>The party NPC that NPCManager pools.</summary>
		public static NPCClass PartyNPC;

		/// <summary>The Town's prefabs. The boats that the workshop and the moored boat load are the Ocean's (RegisterOcean).</summary>
		static partial void RegisterTown()
		{
			NPCQuest = SceneKit.Prefab("NPCQuest", go =>
			{
				UINPCQuest npc = go.AddComponent<UINPCQuest>();
				npc._btn = Scenes.Rect("NPCButton", go).AddComponent<Button>();
				npc.npcSprite = npc._btn.gameObject.AddComponent<Image>();
				npc._btn2 = Scenes.Rect("ExclamationButton", go).AddComponent<Button>();
				npc.exclamation = npc._btn2.gameObject;
			}).GetComponent<UINPCQuest>();

			RodItem = SceneKit.Prefab("RodItem", go => RodCard(go)).GetComponent<RodItem>();

			EncycloItem = SceneKit.Prefab("EncycloItem", go =>
			{
				EncycloItem item = go.AddComponent<EncycloItem>();
				item.sprite = go.AddComponent<Image>();
				go.AddComponent<Button>();
				item.fishName = Scenes.Rect("FishName", go).AddComponent<Text>();
			}).GetComponent<EncycloItem>();

			TownNPC = SceneKit.Prefab("TownNPC", go =>
			{
				NPCFaceChange face = go.AddComponent<NPCFaceChange>();
				NPCClass2 walker = go.AddComponent<NPCClass2>();
				walker._anim = go.AddComponent<Animator>();
				walker._model = go.transform;
				walker.animText = SceneKit.Obj("StateLabel", go, false).AddComponent<Text>();
				go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
				SceneKit.Obj("IconButton", go).Button(face, "OnButtonPress");
			}).GetComponent<NPCFaceChange>();

			PartyNPC = SceneKit.Prefab("PartyNPC", go => go.AddComponent<NPCClass>()).GetComponent<NPCClass>();
		}

		/// <summary>A rod card on the object: the card is its own button, with level gauge, stars and labels.</summary>
		public static RodItem RodCard(GameObject go)
		{
			RodItem card = go.AddComponent<RodItem>();
			go.AddComponent<RodWorkshopItem>().rodItem = card;
			card.frame = go.AddComponent<Image>();
			card.button = go.AddComponent<Button>();
			card.levelGauge = Scenes.Rect("LevelGauge", go).AddComponent<Image>();
			card.level = Scenes.Rect("Level", go).AddComponent<Text>();
			card.rodName = Scenes.Rect("RodName", go).AddComponent<Text>();
			return card;
		}
	}
}
