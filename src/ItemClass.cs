/*
 * Pickup that pops out with a random sideways and upward push, falls under a per-step gravity, and
 * calls Recycle after 1.5 seconds or once it drops below y = -77. OnEnable rerolls the item kind
 * and resets all motion, so each enable starts fresh.
 */
using UnityEngine;

public class ItemClass : MonoBehaviour {

    enum _itemType
    {
        Gold,
        Experience,
        Stamina,
        Fuel,
        Pearl
    }
    
    bool _isCollected; 
    float _upForce;
    float _sideForce;
    bool _moveSide;
    tk2dSprite _sprite;

    _itemType _type;

    float _gravitation = 0.009f;
    float _upForceMax = 0.2f;
    float _sideForceMax = 0.05f;
    float _bottom = -4.0f;

    float _collectTimeCounter = 1.5f;
    float _collectTime = 1.5f; 
    int _itemValue = 1; 

    public ItemClass()
    {
    }

    protected virtual void Start()
    {

    }

    void OnEnable()
    {
        // The sprite must be fetched before RandomItem, which sets it.
        _sprite = GetComponent<tk2dSprite>();
        RandomItem(); 
        _collectTimeCounter = _collectTime;
        _gravitation = 0.009f;

        _sideForce = UnityEngine.Random.Range(_sideForceMax * -1, _sideForceMax);
        _upForce = UnityEngine.Random.Range(0.1f, _upForceMax);

        _isCollected = false;
        _moveSide = true;
    }

    void OnDisable()
    {
    }

    void RandomItem()
    {
        // Thresholds give pearl 5%, stamina 15%, gold 10% and experience 70%; Fuel is never chosen
        // here.
        float probability = Random.Range(0f, 100f);
        if (probability >= 95f)
        {
            _type = _itemType.Pearl; 
           _sprite.SetSprite("pick_pearl");
        }
        else if (probability >= 80f)
        {
            _type = _itemType.Stamina;
            _sprite.SetSprite("pick_stamina");
        }
        else if (probability >= 70f)
        {
            _type = _itemType.Gold;
            _sprite.SetSprite("ui_icon_gold_big");
        }
        else if (probability >= 0f)
        {
            _type = _itemType.Experience;
            _sprite.SetSprite("pick_star");
        }
    }

    void ResumeAnimation()
    {
    }

    void CollectItem()
    {
        if (_isCollected)
        {
            return;
        }

        AudioManager.PlaySound("sfxCatch");
        // Set before Recycle so a second call in the same enable cycle returns early.
        _isCollected = true;

        this.Recycle();
    }

    void FixedUpdate()
    {
        if (_isCollected)
        {
            return;
        }

        // Inside FixedUpdate Time.deltaTime is the fixed step, so this counts down in seconds.
        _collectTimeCounter -= 1.0f * Time.deltaTime;

        if (_collectTimeCounter <= 0)
        {
            _isCollected = true;
            //recycle
            this.Recycle();
        }

        transform.Translate(_sideForce, _upForce, 0);
        // Gravity takes 0.009 off the vertical push each step, e.g. a 0.2 push turns downward
        // after about 22 steps.
        _upForce -= _gravitation;

        if (transform.position.y < -5.0f)
        {
            // Below y = -5 the vertical step is held at a small constant fall instead of
            // accelerating.
            _upForce = -0.009f;
        }

        if (transform.position.y < -77.0f)
        {
            //recycle
            this.Recycle();
        }

        // The side push moves 0.001 per step toward zero and stops once it reaches or crosses it,
        // e.g. 0.05 fades out in about 50 steps.
        if (_moveSide)
        {
            if (_sideForce < 0)
            {
                _sideForce += 0.001f;

                if (_sideForce >= 0)
                {
                    _moveSide = false;
                }
            }
            else if (_sideForce > 0)
            {
                _sideForce -= 0.001f;
                if (_sideForce <= 0)
                {
                    _moveSide = false;
                }
            }
        }
    }
}
