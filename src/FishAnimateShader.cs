/*
 * Scrolls the main texture of every listed renderer diagonally, subtracting speed times frame time
 * from the running _x and _y offsets each frame.
 */
using UnityEngine;

public class FishAnimateShader : MonoBehaviour {

	public Renderer[] _renderers;

	public tk2dTiledSprite _tl;

	private float _x;
	private float _y;

	public float _offsetSpeedX = 0.02f;
	public float _offsetSpeedY = 0.02f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		_x -= _offsetSpeedX*Time.deltaTime;
		_y -= _offsetSpeedY*Time.deltaTime;

		for (int i = 0; i < _renderers.Length; i++)
		{
			// Reading .material gives each renderer its own material instance, so this offset does
			// not change a shared material.
			_renderers[i].material.SetTextureOffset("_MainTex",new Vector2(_x,_y));
		}
	}
}
