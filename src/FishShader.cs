/*
 * Drives the shader properties on a fish renderer. It swaps the diffuse and glow textures, and
 * sets the glow colour either for silhouettes or to white for the full texture. It can also pulse
 * the glow between two colours each frame.
 */
using UnityEngine;

public class FishShader : MonoBehaviour { //Shader Code
	
	bool _enableAnimationShader = false;
	public Color _colors;
	Color _colorsA;
	Color _colorsB;
	public int currentIndex=0;
	int nextIndex;
	
	public float changeColourTime=2f;
	private float timer=0;
	private float clr=1;
	#region awake
	void Awake()
	{
		//Init Shader
		_colors = new Color(0,0,0,1f);
		//Shader Animation Colors
		_colorsA = new Color(0.5f,0.5f,0,0.4f);
		_colorsB = new Color(0.9f,0,0,0.4f);

	}
	#endregion awake
	
	#region start
	void Start () 
	{
	}
	#endregion

	#region shader_function
	public void ChangeTexture(string texturePath)
	{
		Texture2D tex =  (Texture2D)Resources.Load(texturePath, typeof(Texture2D));

		// Reading Renderer.material gives this renderer its own material instance, so these
		// changes affect only this fish; the same texture fills both slots.
		this.GetComponent<Renderer>().material.SetTexture("_DiffuseTex", tex);
		this.GetComponent<Renderer>().material.SetTexture("_GlowTex", tex);
		// Resets base and glow colours to white after the new texture is set.
		ShowFishTexture();
	}
	//No Texture, Show Glow Only
	public void SetColorShilouete(Color sColor)
	{
		_colors = sColor;
		this.GetComponent<Renderer>().material.SetColor("_GlowColor", _colors);
	}
	/// <summary>
	/// Sets the shilouete colour. 0 is black shilouete. 1 is white
	/// </summary>
	/// <param name="stype">Stype.</param>
	public void SetFishSilhouette(int stype)
	{
		// Any value other than 0 or 1 keeps the previous _colors and applies it again.
		switch(stype)
		{
		case 0:
			_colors = new Color(0,0,0,1f);
			break;
		case 1:
			_colors = new Color(1,1,1,1f);
			break;
		}
		this.GetComponent<Renderer>().material.SetColor("_GlowColor", _colors);
	}
	//DiffuseShader Shader Choice
	public void ShowFishTexture()
	{
		this.GetComponent<Renderer>().material.SetColor("_ColorBase", new Color(1,1,1,1));
		this.GetComponent<Renderer>().material.SetColor("_GlowColor", new Color(1,1,1,1));
	}
	#endregion shader_function
	
	#region update
	void Update () 
	{
		//Animation Glow
		if(!_enableAnimationShader)
			return;
		// Nothing here runs while _enableAnimationShader keeps its initial false. When it runs,
		// timer grows by one per second and Color.Lerp clamps it at 1, so after about a second
		// _colors equals an endpoint. Either branch below then swaps _colorsA and _colorsB and
		// resets timer, so the glow goes back and forth.
		timer += 1*Time.deltaTime;
		_colors = Color.Lerp(_colorsA, _colorsB, timer);
		this.GetComponent<Renderer>().material.SetColor("_GlowColor", _colors);
		
		if(_colors == _colorsA)
		{
			_colorsA = _colorsB;
			_colorsB = _colors;
			timer = 0;
			Debug.Log("_colors == _colorsA");
		}
		else if(_colors == _colorsB)
		{
			_colorsB = _colorsA;
			_colorsA = _colors;
			timer = 0;
			Debug.Log("_colors == _colorsB");
		}
	}
	#endregion update
}
