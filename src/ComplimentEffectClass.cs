/*
 * Plays a one-shot rating popup. ShowCompliment picks the text sprite from an integer and starts
 * the PerformComplimentAnimation coroutine. That coroutine first resets the glow sprites to
 * transparent, then slides the text container up while iTween scales it in from zero, and fades
 * the text and glows in. It then shows the confetti, fades the glows out, lifts the container
 * while fading the text out, hides the confetti and calls Recycle.
 */
using UnityEngine;
using System.Collections;

public class ComplimentEffectClass : MonoBehaviour
{
    public GameObject _textContainer;
    public GameObject _confeti;
    public tk2dSprite _shining;
    public tk2dSprite _blink1;
    public tk2dSprite _blink2;
    public tk2dSprite _blink3;
    public tk2dSprite _complimentSprite;

    public iTween.EaseType _ease;
    public float _time;
    Color cStart = new Color(1, 1, 1, 0);
    Color cEnd = new Color(1, 1, 1, 1);
    
    Color cStart2 = new Color(1, 1, 1, 0);
    Color cEnd2 = new Color(1, 1, 1, 1);
    
    Color cEndOrigin = new Color(1, 1, 1, 0);
    Color cEndOrigin2 = new Color(1, 1, 1, 1);

    public float _wait = 2f;

	void Awake () {
	
	}
    void OnEnable()
    {
        
    }
    public void ShowCompliment(int type=0, bool shake =false)
    {
        // Values 0, 1 and 2 map to miss, nice and perfect; any other value keeps whatever sprite
        // was set before.
        switch(type)
        {
            case 0:
                _complimentSprite.SetSprite("ui_minigame_text_miss");
                break;
            case 1:
                _complimentSprite.SetSprite("ui_minigame_text_nice");
                break;
            case 2:
                _complimentSprite.SetSprite("ui_minigame_text_perfect");
                break;
        }

        // Each call starts its own coroutine, so overlapping calls run side by side on the same
        // sprites.
        StartCoroutine(PerformComplimentAnimation());
    }

    IEnumerator PerformComplimentAnimation()
    {
        _confeti.SetActive(false);
        _shining.color = new Color(1,1,1,0);
        _blink1.color = new Color(1, 1, 1, 0);
        _blink2.color = new Color(1, 1, 1, 0);
        _blink3.color = new Color(1, 1, 1, 0);
        _textContainer.transform.localPosition = new Vector3(0f,-0.5f, -0.01f);

        // The container starts at local y -0.5, so this moves it up to 0 over _time seconds while
        // the next line grows it from zero scale.
        iTween.MoveTo(_textContainer, iTween.Hash("y", 0f, "easetype", iTween.EaseType.linear, "time", _time, "islocal", true));
        iTween.ScaleFrom(_textContainer, iTween.Hash("y", 0f,"x", 0f,"z", 0f, "easetype", iTween.EaseType.linear, "time", _time, "islocal", true));

        float t = 0;
        // The fade speeds up as it goes: t gains acc*dt and acc gains 55*dt each step. With
        // dt=0.02, t becomes 0.02 and then 0.062, and acc becomes 2.1 and then 3.2. Color.Lerp
        // clamps t, so overshooting 1 still gives full alpha.
        float acc=1;
        while (  t < 1) 
        {
            t += acc*Time.deltaTime;
            acc += 55*Time.deltaTime;
            _complimentSprite.color = Color.Lerp(cStart, cEnd, t);
            _shining.color = Color.Lerp(cStart, cEnd, t);
            _blink1.color = Color.Lerp(cStart2, cEnd2, t);
            _blink2.color = Color.Lerp(cStart, cEnd, t);
            _blink3.color = Color.Lerp(cStart2, cEnd2, t);
            yield return new WaitForSeconds(0.01f);
        }
        t = 0;
        acc = 1;
        _confeti.SetActive(true);
		yield return new WaitForSeconds(0.01f);
		t = 0;
		acc = 1;
		while (  t < 1) 
		{
			t += acc*Time.deltaTime;
			acc += 50*Time.deltaTime;
			_shining.color = Color.Lerp(cEnd, cStart, t);
			_blink1.color = Color.Lerp(cEnd, cStart, t);
			_blink2.color = Color.Lerp(cEnd, cStart, t);
			_blink3.color = Color.Lerp(cEnd, cStart, t);
			yield return new WaitForSeconds(0.01f);
		}

        // The rise to y 0.5 is not awaited and runs alongside the text fade below.
        iTween.MoveTo(_textContainer, iTween.Hash("y", 0.5f, "easetype", iTween.EaseType.easeInQuad, "time", _time, "islocal", true));
        
		t = 0;
		// Because acc starts at 0, the first step adds nothing to t and the fade-out eases in more
		// gently.
		acc = 0;
		while (  t < 1) 
		{
			t += acc*Time.deltaTime;
			acc += 15*Time.deltaTime;
			_complimentSprite.color = Color.Lerp(cEnd, cStart, t);
			yield return new WaitForSeconds(0.01f);
		}
        _confeti.SetActive(false);

		yield return new WaitForSeconds(0f);
        this.Recycle();
    }

	void Start () 
    {
	
	}
	void Update () 
    {
	
	}
}
