/*
 * Puts one location-dependent sprite on every background renderer once, at start, choosing it from
 * the player's current location.
 */
using UnityEngine;

public class BackgroundUpperManager : MonoBehaviour {
	public SpriteRenderer[] _backgroundSpriteList;
	public Sprite[] _spriteLocationList;

	// Use this for initialization
	void Start () {
		// The location is 1-based and the sprite array is 0-based, and anything at or below 0
		// falls back to index 0. So location 1 and location 0 both show the first sprite.
		int locationId = PlayerProgressionData.Instance._currentLocation - 1;
		if(locationId<0)locationId=0;
		// Indices 0 through 8 are written, so nine renderers must be assigned.
		_backgroundSpriteList[0].sprite = _spriteLocationList[locationId];
		_backgroundSpriteList[1].sprite = _spriteLocationList[locationId];
		_backgroundSpriteList[2].sprite = _spriteLocationList[locationId];
		_backgroundSpriteList[3].sprite = _spriteLocationList[locationId];
		_backgroundSpriteList[4].sprite = _spriteLocationList[locationId];
		_backgroundSpriteList[5].sprite = _spriteLocationList[locationId];
		_backgroundSpriteList[6].sprite = _spriteLocationList[locationId];
		_backgroundSpriteList[7].sprite = _spriteLocationList[locationId];
		_backgroundSpriteList[8].sprite = _spriteLocationList[locationId];
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
