/*
 * Only in the Ocean scene while the game scene is OceanInGame, this places the object on _target
 * at z -5 after the frame's updates. It then turns the object about z to face _startLine, offset
 * by _fixDegree.
 */
using UnityEngine;

public class RopeAlignClass : MonoBehaviour {

	public Transform _startLine;
	public Transform _target;

	private Quaternion _lookRotation;
	private Vector3 _direction;

	public float _fixDegree = -90f;

	// Use this for initialization
	void Start () {
	
	}

	void LateUpdate()
	{
		if (GameController._currentGameScene != GameController.GameScene.OceanInGame) return;

		if (Application.loadedLevelName == "Ocean") {
			TrackTarget();
		}
	}
	
	void TrackTarget () {
		transform.position = new Vector3(_target.position.x,_target.position.y,- 5f);

		float deltaY = _startLine.position.y - transform.position.y;
		float deltaX = _startLine.position.x - transform.position.x;

		float angleInRadians = Mathf.Atan2(deltaY,deltaX);
		
		// Example: with _startLine directly above, atan2 gives 90 degrees, and the default -90
		// offset yields a rotation of 0.
		float angleInDegrees = angleInRadians * 180/ Mathf.PI;

		transform.rotation = Quaternion.Euler(new Vector3(0,0,angleInDegrees + _fixDegree));
	}
}
