/*
 * Runs a breakable button with 1000 health. Each tap punch-scales it and deals 100 damage, sliding
 * _healthGauge along x from 4 toward 0 in proportion to the health left. At zero it calls
 * _container.ReduceWeight and destroys itself, so ten taps break it. The fade-out in Update runs
 * only while _isFadeOut is set.
 */
using UnityEngine;

public class QTA_SmashButton : MonoBehaviour
{
    public tk2dSprite _button;
    public tk2dTextMesh _textButton;
    public QTA_Super_Smash_Boss _container;

    public Transform _healthGauge;

    private tk2dSpriteAnimator _shiningEffect;
    /// <summary>
    /// SetQTAParrent fills this field, while setDamage reports to the inspector-assigned
    /// _container.
    /// </summary>
    private QTA_Super_Smash_Boss _qta;


    private int _weigth = 1;
    private Color cStart = new Color(1, 1, 1, 1);
    private Color cEnd = new Color(1, 1, 1, 0);
    private float t = 0;
    private bool _isDestroy;
    private bool _isFadeOut;
    private float _health = 1000;
    private float _maxHealth = 1000;
    private Vector3 _startGauge = new Vector3(0, 0, 0);
    private Vector3 _endGauge = new Vector3(4f, 0, 0);

    void Awake()
    {
        _shiningEffect = transform.FindChild("ShiningStart").GetComponent<tk2dSpriteAnimator>();
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        _isDestroy = false;
        t = 0;
        iTween.EaseType _easeType = iTween.EaseType.punch;
        iTween.ScaleFrom(this.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "EasyType", _easeType));
        _shiningEffect.PlayFrom("ShiningBlinkingOnce", 0);
    }

    void OnDisable()
    {

    }

    void OnTap()
    {
        // The short 0.1-second punch lets fast taps follow each other, and OnCompleteExit restores
        // sprite 0 when it ends.
        iTween.PunchScale(this.gameObject, iTween.Hash("x", 0.2f, "y", 0.5f, "time", 0.1f,
                                               "oncomplete", "OnCompleteExit", "oncompletetarget", this.gameObject));
        _button.SetSprite(1);

        setDamage(100);
    }

    void OnCompleteExit()
    {
        _button.SetSprite(0);
    }

    void setDamage(float dmg)
    {
        _health -= dmg;
        // For example, the first tap takes health from 1000 to 900, giving perc 0.9 and a gauge x
        // of 3.6.
        float perc = _health / _maxHealth;

        if (_health <= 0)
        {
            _health = 0;
            _container.ReduceWeight();
            Destroy(this.gameObject);
        }

        // Destroy takes effect at the end of the frame, so the gauge is still moved to zero on the
        // breaking tap.
        _healthGauge.localPosition = Vector3.Lerp(_startGauge, _endGauge, perc);
    }

    public void SetWeight(int weight)
    {
        _weigth = weight;
        _textButton.text = "" + _weigth;
    }

    public void SetWeight(int weight,Color color)
    {
        _weigth = weight;
        _button.color = color;
        _textButton.text = "" + _weigth;
    }

    public void SetQTAParrent(ref QTA_Super_Smash_Boss qta)
    {
        _qta = qta;
    }

    // Update is called once per frame
    void Update()
    {
        if (!_isFadeOut) return;
        if (_isDestroy) return;

        if (t < 1)
        {
            _button.color = Color.Lerp(cStart, cEnd, t);
            _textButton.color = _button.color;
            _textButton.color2 = _button.color;
            _textButton.Commit();
            t += 5 * Time.deltaTime;
        }
        else
        {
            _button.color = cEnd;
            _textButton.color = _button.color;
            _textButton.color2 = _button.color;
            _textButton.Commit();
            _isFadeOut = false;

            _isDestroy = true;
            Destroy(this.gameObject, 0.3f);
        }
    }
}
