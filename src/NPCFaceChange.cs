/*
 * Gives an NPC the material chosen by the number in its object name, and opens a menu when certain
 * NPCs are pressed.
 */
using UnityEngine;

public class NPCFaceChange : MonoBehaviour {

	public SpriteRenderer[] _headSprite;
	public SpriteRenderer[] _bodySprite;
	int id;
	void Start () {
		// The name must be 'NPC' followed by an integer, set before Start; for example 'NPC7'
		// gives 7, which also indexes _myNPCSpriteCollection.
		id = int.Parse(name.Replace("NPC", string.Empty));
		ResetSkin(id);
	}

	void ResetSkin(int id){

		int i = 0;
		i = 0;
		for(; i<_headSprite.Length; i++){
			_headSprite[i].material = NPCManager.Instance._myNPCSpriteCollection[id]._mat;
		}

		i = 0;
		for(; i<_bodySprite.Length; i++){
			_bodySprite[i].material = NPCManager.Instance._myNPCSpriteCollection[id]._mat;
		}


	}

	public void OnButtonPress(){
		
		if(id == 2){
			Debug.Log("Widya icon is pressed");
			// The flag is true only during the scene-change call and is reset right after it.
			PlayerStatusData.Instance.toEncyclo = true;
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Equipment);
			PlayerStatusData.Instance.toEncyclo = false;
		}

		if(id == 8){
			Debug.Log("Rastaman icon is pressed");
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_LiveOps);
		}	
	}
}
