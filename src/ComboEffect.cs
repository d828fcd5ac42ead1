/*
 * Plays a combo banner. The text slides in and fades up, confetti may appear, and then the text
 * slides up, fades out and the component calls Recycle on itself. StartComboEffect sets the label,
 * target colours and scale before starting the coroutine. Enabling the object also starts a run
 * with combo 1, using whatever target colours are currently stored.
 */
using UnityEngine;
using System.Collections;

public class ComboEffect : MonoBehaviour {

	public GameObject _textContainer;
	public tk2dTextMesh _textCompliment1;
	public tk2dTextMesh _textCompliment2;
	public GameObject _confeti;
	public tk2dSprite _shining;
	public iTween.EaseType _ease;
	public float _time;

	public float _wait = 2;
	
	/// <summary>
	/// Start colours are white at zero alpha, so every fade begins and ends transparent.
	/// </summary>
	private Color cStart = new Color(1,1,1,0);
	private Color cEnd = new Color(1,1,1,0);
	private Color cStart2 = new Color(1,1,1,0);
	private Color cEnd2 = new Color(1,1,1,0);
	
	private Color cEndOrigin = new Color(1,1,1,0);
	private Color cEndOrigin2 = new Color(1,1,1,0);

	void Awake(){
		cEndOrigin = _textCompliment1.color;
		cEndOrigin2 = _textCompliment1.color2;
	}
	// Use this for initialization
	void Start () {
	}

	void OnEnable(){
		StartCoroutine(PerformComboEffectAnimation(1));
	}
	public void StartComboEffect(int combo, bool shake = false){

		_textCompliment1.text = "COMBO " + combo;
		_textCompliment2.text = "COMBO " + combo;

		// Combos below 10 get yellow text at normal scale, and 10 and above get red text at 1.1
		// scale.
		if(combo < 10){
			cEnd = new Color(1,1,0,1);
			cEnd2 = new Color(1,1,5,1);
			_textCompliment1.scale = new Vector3(1,1,1);
			_textCompliment2.scale = new Vector3(1,1,1);
		}else{
			cEnd = new Color(1,0,0,1);
			cEnd2 = new Color(1,5,5,1);
			_textCompliment1.scale = new Vector3(1.1f,1.1f,1);
			_textCompliment2.scale = new Vector3(1.1f,1.1f,1);
		}
		
		// Commit applies the new text and scale to the meshes.
		_textCompliment1.Commit();
		_textCompliment2.Commit();
		StartCoroutine(PerformComboEffectAnimation(combo));
	}

	IEnumerator PerformComboEffectAnimation(int combo){
		_confeti.SetActive(false);
		_shining.gameObject.SetActive(false);
		// Resets the container slightly left of centre so every run slides in from the same spot.
		_textContainer.transform.localPosition = new Vector3(-2,0,-0.01f);
		iTween.MoveTo(_textContainer, iTween.Hash("x", 0f, 
		                                          "easetype", iTween.EaseType.easeOutQuad, 
		                                          "time" , _time,
		                                          "islocal", true, 
		                                          "delay", 0.07f));
		float t = 0;
		float acc = 1;
		// The fade-in speeds up: acc starts at 1 and grows by 10 per second, so t ≈ s + 5s². That
		// reaches 1 after about 0.36 seconds when the loop resumes every frame.
		while(t < 1){
			t += acc * Time.deltaTime;
			acc += 10 * Time.deltaTime;
			_textCompliment1.color = Color.Lerp(cStart, cEnd, t);
			_textCompliment1.color2 = Color.Lerp(cStart2, cEnd2, t);
			_textCompliment2.color = Color.Lerp(cStart, cEnd, t);
			_textCompliment2.color2 = Color.Lerp(cStart2, cEnd2, t);
			yield return new WaitForSeconds(0.01f);
		}

		t = 0;
		acc = 1;
		// The test is strictly above 10, so a combo of exactly 10 gets the red style but no
		// confetti.
		if(combo > 10){
			_confeti.SetActive(true);
		}
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(_textContainer, iTween.Hash("y", 1f, 
		                                          "easetype", iTween.EaseType.easeInQuad, 
		                                          "time" , _time,
		                                          "islocal", true));
		
		
		t = 0;
		acc = 0;
		// The fade-out starts from rest with acc growing by 25 per second, so t ≈ 12.5s². That
		// reaches 1 after about 0.28 seconds.
		while(t < 1){
			t += acc * Time.deltaTime;
			acc += 25 * Time.deltaTime;
			_textCompliment1.color = Color.Lerp(cEnd, cStart, t);
			_textCompliment1.color2 = Color.Lerp(cEnd2, cStart2, t);

			_textCompliment2.color = Color.Lerp(cEnd, cStart, t);
			_textCompliment2.color2 = Color.Lerp(cEnd2, cStart2, t);
			yield return new WaitForSeconds(0.01f);
		}

		_confeti.SetActive(false);

		yield return new WaitForSeconds(0);
		
		this.Recycle();
	}


	
	// Update is called once per frame
	void Update () {
	}
}
