/*
 * Animates a clipped health trail. Each trail event stores the previous, current and maximum
 * health and restarts the timer, and Update then slides the clip rectangle's x from the previous
 * to the current health fraction minus one.
 */
using UnityEngine;

public class FishHealthGaugeTrail : MonoBehaviour {

    private tk2dClippedSprite _clip;
	private float _t = 0f;
	private float _speed = 0.6f;
	private float _lHealth = 0f;
	private float _mHealth = 0f;
	private float _cHealth = 0f;
	private float _lv = 0f;
	private float _gv = 0f;

	void Awake()
	{
        _clip = GetComponent<tk2dClippedSprite>();
	}

	void OnEnable () {
	EventManager.onUpdateFishHealthTrailEvent += HandleonUpdateFishHealthTrailEvent;
	}

    void OnDisable()
    {
        EventManager.onUpdateFishHealthTrailEvent -= HandleonUpdateFishHealthTrailEvent;
    }

	void HandleonUpdateFishHealthTrailEvent (float lHealth, float cHealth, float mHealth)
	{
		_lHealth = lHealth;
		_cHealth = cHealth;
		_mHealth = mHealth;
		_t = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(_t < 1)
		{
			// _t grows by deltaTime divided by 0.6, so the slide takes 0.6 seconds; with previous
			// 80, current 50 and maximum 100, x moves from -0.2 to -0.5.
			_t += ((float)(1/_speed)*Time.deltaTime);
			_lv = ((_lHealth/_mHealth)-1);
			_gv = ((_cHealth/_mHealth)-1);
			_clip.ClipRect = new Rect(Mathf.Lerp(_lv,_gv, _t),0,1,1);
		}
	}
}
