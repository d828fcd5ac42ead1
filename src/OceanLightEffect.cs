/*
 * Pulses a tiled sprite's alpha between 0 and 1 in a coroutine, changing it at 0.5 per second. _id
 * picks the starting state (1 starts opaque and fades out, any other value starts transparent) and
 * then tracks the direction, 0 for rising and 1 for falling.
 */
using UnityEngine;
using System.Collections;

public class OceanLightEffect : MonoBehaviour {
    public int _id;
    Color _color;
    tk2dTiledSprite _sprite;

	// Use this for initialization
	void Awake ()
    {
        _sprite = GetComponent<tk2dTiledSprite>();
    }

    void Start()
    {
        if (_id == 1)
            _color = new Color(1f, 1f, 1f, 1f);
        else
            _color = new Color(1f, 1f, 1f, 0f);
        StartCoroutine(FadeInFadeOut());
    }

    IEnumerator FadeInFadeOut()
    {
        while (gameObject.activeInHierarchy)
        {
            if (_id == 0 && _color.a <= 1f)
            {
                _color.a += 0.5f * Time.deltaTime;
                if (_color.a >= 1f)
                {
                    _color.a = 1f;
                    _id = 1;
                }
            }
            else if (_id == 1 && _color.a >= 0f)
            {
                _color.a -= 0.5f * Time.deltaTime;
                if (_color.a <= 0f)
                {
                    _color.a = 0f;
                    _id = 0;
                }
            }

            // The colour is written after each wait; at 0.5 per second a full fade from 0 to 1
            // takes about two seconds.
            yield return new WaitForSeconds(0.01f);
            _sprite.color = _color;
        }
    }

	// Update is called once per frame
	void Update ()
    {
        
    }
}
