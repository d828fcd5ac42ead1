/*
 * A Fish subtype holding region bound fields; each frame's update is left to Fish.
 */
using UnityEngine;

public class AquariumFish : Fish {

	public float _minRegionPosX = -13.5f;
	public float _maxRegionPosX = 70f;
	public static float _minRegionPosY = -6f;
	public static float _maxRegionPosY = -75f;

	protected override void Update () {
	
		base.Update();
	}
	
}
