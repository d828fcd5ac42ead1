/*
 * Slides the boat into view, and when the move ends tells the rest of the game that the boat has
 * arrived and the ocean scene begins.
 */
using UnityEngine;

public class BoatIngameClass : MonoBehaviour {

	public GameObject _boat;

	private static BoatIngameClass _instance;
	public static BoatIngameClass Instance
	{
		get{
			return _instance;
		}
	}

	void Awake(){
		_instance = this;
	}

	public void SetBoatArrieveAtScene(){
		// The boat starts at x 15 and eases to x 0 over four seconds; iTween then calls
		// OnBoatArrieveComplete on this object.
		_boat.transform.localPosition = new Vector3(15, -3.96f, -1.02f);
		iTween.MoveTo(_boat, iTween.Hash("x", 0f , "time", 4f,"easetype",iTween.EaseType.easeInOutQuad
		     ,"oncomplete","OnBoatArrieveComplete", "OnCompleteTarget",gameObject));
	}

	void Update() {

	}

	void OnBoatArrieveComplete(){

		EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.BOAT_ARRIVE);
		EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanBegin);
		InGame_UI.Instance.CheckQuest();
		EventManager.HideDashBoardUIMethod();
	}
}
