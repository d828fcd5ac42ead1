/*
 * Loading-screen panel that shows one NPC picked at random on Start. It fills in the name and
 * description and loads the sprite from the "NPC_" path plus the npcId.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingCharacter : MonoBehaviour 
{
	public Text charName;
	public Text charDesc;
	public Image charSprite;

	// Use this for initialization
	void Start () 
	{
		// The integer Random.Range excludes its upper bound, so with 4 items the index is 0 to 3.
		int randomCharacter = Random.Range(0, NPCQuestModel.Instance.items.Count);
		ShowCharacter(randomCharacter);
	}

	void ShowCharacter(int random)
	{
		NPCQuestModel.NPCStructure data = NPCQuestModel.Instance.GetNPCData(random);
		charName.text = data.name;
		charDesc.text = data.desc;
		charSprite.sprite = Resources.Load("Assets/Textures/NPC/NPC_" + data.npcId, typeof(Sprite)) as Sprite;

		Debug.Log("Showing character " + data.name);
	}
}
