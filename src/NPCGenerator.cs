/*
 * On Start, fills the scene with pooled NPCs: one for each sprite-collection entry whose id is 9
 * or more, plus one for each unlocked NPC. Each is placed at a random checkpoint, and the objects
 * in catNPC are moved to random checkpoints too. The NPCFaceChange on each spawn reads its skin
 * from the name given here.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCGenerator : MonoBehaviour {

	public NPCFaceChange npc;
	public Transform[] chkPos;
	public Transform[] catNPC;
	private List<NPCFaceChange> npcs;
	private Transform npcParent;

	private static NPCGenerator _instance;

	public static NPCGenerator Instance{

		get{

			return _instance;

		}

	}

	void Awake(){

		_instance = this;
	}

	void OnEnable(){
		npcParent = GetComponent<Transform>();
	}

	void Start () {

		GenerateNPCS();
	}

	void GenerateNPCS(){
		ClearNPCS();
		CreateNPC();

		for (int i = 0; i < catNPC.Length; i++) {
			SetPosition(catNPC[i]);
		}
	}

	void CreateNPC(){

		npc.CreatePool();
		npcs = new List<NPCFaceChange>();

		// j counts spawned NPCs, so each new one is reached at npcs[j] right after Add.
		int j = 0;
		for (int i = 0; i < NPCManager.Instance._myNPCSpriteCollection.Length; i++) {
			
			// The name uses the array index i, not the id field, so NPCFaceChange later reads the
			// entry at that index.
			if(NPCManager.Instance._myNPCSpriteCollection[i].id >= 9){
				npcs.Add(npc.Spawn(new Vector3(0,0,0)));
				npcs[j].name = "NPC" + i;
				npcs[j].transform.SetParent(npcParent);
				npcs[j].transform.localScale = new Vector3(100f, 100f, 1f);
				SetPosition(npcs[j].GetComponent<Transform>());
				j++;
			}
		}

		for (int i = 0; i < PlayerProgressionData.Instance._npc_unlocked.Count; i++) {
			npcs.Add(npc.Spawn(new Vector3(0,0,0)));
			npcs[j].name = "NPC" + PlayerProgressionData.Instance._npc_unlocked[i];
			npcs[j].transform.parent = npcParent;
			npcs[j].transform.localScale = new Vector3(100f, 100f, 1f);
			SetPosition(npcs[j].GetComponent<Transform>());
			j++;
			Debug.Log("Spawn npc " + npcs[j - 1].name );

		}

		Debug.Log("TOTAL NPC UNLOCKED IS " + PlayerProgressionData.Instance._npc_unlocked.Count);
	}

	void SetPosition(Transform person){
		// Integer Random.Range excludes the upper bound, giving indices 0 to Length-1; several
		// NPCs can end up at the same checkpoint.
		int rand = Random.Range(0,chkPos.Length);
		person.transform.position = chkPos[rand].position;
	}

	void ClearNPCS(){
		// On the first call no list exists yet, so there is nothing to recycle.
		if(npcs == null)
			return;
		
		for (int i = 0; i < npcs.Count; i++) {
			npcs[i].Recycle();
		}

	}
}
