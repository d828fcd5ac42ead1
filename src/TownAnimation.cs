/*
 * On start, loops an iTween half-turn about z on the workshop wheel.
 */
using UnityEngine;

public class TownAnimation : MonoBehaviour
{
	public GameObject workshopWheel;
	
	void Start()
	{
		iTween.RotateBy(workshopWheel, iTween.Hash("z", 0.5f, "looptype", iTween.LoopType.loop));
	}
}
