/*
 * Positions the boat horizontally by game scene: at x 0 in OceanBegin, and in OceanInGame
 * following the camera's y, clamped between -60 and -8.
 */
using UnityEngine;

public class OceanBoatClass : MonoBehaviour {
	void Start () {
	
	}
	void Update () {
	
		Vector3 position = this.transform.position;
		
		if (GameController._currentGameScene == GameController.GameScene.OceanBegin)
        {
			position.x = 0.0f;
			transform.position = position;
		}
        else if (GameController._currentGameScene == GameController.GameScene.OceanInGame) 
		{
			position.x = CameraFollowClass.Instance.transform.position.y;
			
			// Camera y -5 gives -8, -30 stays -30, and -70 gives -60.
			if (position.x > -8.0f) {
				position.x = -8.0f;
			} else if (position.x < -60.0f) {
				position.x = -60.0f;
			}
			
			transform.position = position;
		}
	}
}
