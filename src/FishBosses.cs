/*
 * Boss fish built on Fish that replaces target selection, bait chasing and per-frame behaviour
 * with its own numbers. Update runs only in the two ocean scenes: UpdateBehaviour first dispatches
 * on _emotion to battle movement, normal wandering, bait chasing, escape or catch handling, then
 * UpdateBahamutLimitMovement overwrites the target's x and the motion limits when this boss is the
 * hooked fish. _target is a shared Transform that DetermineTarget, the chase code and the limit
 * code all move, and the chase code pulls the fish toward it with SmoothDamp using _speed and
 * _smoothDamp.
 */
using UnityEngine;

public class FishBosses : Fish {

    private Vector3 _tp;
    /// <summary>
    /// Sweep direction for the hooked boss; starting at 1 sends the first sweep inside ±30 toward x
    /// = 60.
    /// </summary>
    int _mDir = 1;

    public FishBosses()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        // Fixed quality 4 and a very small bait radius, overriding what base.Awake set.
        _fishQuality = 4;
        _baitAffectRadius = 0.01f;
    }

    public override void ResetTarget()
	{
		// While this boss is the hooked fish, ResetTarget leaves its target unchanged.
		if (FishManager.FishTarget == this) {
			return;
		}

		_isSpeedUp = false;

		switch (_emotion) {
		// Arguments follow DetermineTarget's order: y range, x range, pulled flag, slow speed
		// band, fast speed band; Angry and Rage share values, while Fatique uses far larger
		// speeds.
		case FishManager.FishBehaviour.Angry:			DetermineTarget (5f, 10f, 50, 80, _isPulled, 3, 3.2f, 5.5f, 7);		break;
		case FishManager.FishBehaviour.Rage:			DetermineTarget (5f, 10f, 50, 80, _isPulled, 3, 3.2f, 5.5f, 7);		break;
		case FishManager.FishBehaviour.Fatique:			DetermineTarget (5f, 10f, 20, 30, _isPulled, 20, 20.2f, 30.5f, 40);	break;
		case FishManager.FishBehaviour.Escape:			EscapeTarget ();													break;
		default:										DetermineTarget (0.2f, 0.5f, 200f, 500f, false,0.5f, 0.8f, 1f, 2);	break;
		}
	}

    protected override void DetermineTarget(float ymin = 0.2f, float ymax = 1f, float xmin = 2f, float xmax = 5f, bool pulled = false,
                                            float slowMin = 0.5f, float slowMax = 0.8f, float fastMin = 1f, float fastMax = 2)
    {
        
        Vector3 temptarget = transform.position;

        int rand = Random.Range(0, 100); 
        float mySpeedMin = xmin;
        float mySpeedMax = xmax;

        // 70% of rolls pair the subtle x range with the fast speed band, 30% the aggressive range
        // with the slow band; e.g. for Angry the speed is 5.5–7 at 70% odds.
        if (rand < 70)
        {
            mySpeedMin = _subtleMin;
            mySpeedMax = _subtleMax;
            _speed = Random.Range(fastMin, fastMax);
        }
        else
        {
            mySpeedMin = _agresiveMin;
            mySpeedMax = _agresiveMax;
            _speed = Random.Range(slowMin, slowMax);
        }

        float xOffset = Random.Range(mySpeedMin, mySpeedMax);

        // Only the hooked fish uses the xmin–xmax passed in; other fish reroll from the range
        // chosen above.
        if (FishManager.FishTarget != this)
        {
            xOffset = Random.Range(mySpeedMin, mySpeedMax);
        }
        else
        {
            xOffset = Random.Range(xmin, xmax);
        }

        float yOffset = Random.Range(ymin, ymax);

        _approachTarget = UnityEngine.Random.Range(2f, 4f);

        rand = Random.Range(0, 100);
        int _chance = 50; 
        // Each axis offset gets a random sign at even odds.
        if (rand < _chance)
        {
            xOffset *= -1;
        }

        rand = Random.Range(0, 100);
        if (rand < 50)
        {
            yOffset *= -1;
        }

        // For the hooked fish the vertical sign is forced: upward while pulled unless Angry,
        // otherwise downward.
        if (FishManager.FishTarget == this)
        {
            if (pulled && _emotion != FishManager.FishBehaviour.Angry)
            {
                yOffset = Mathf.Abs(yOffset);
            }
            else
            {
                yOffset = Mathf.Abs(yOffset) * -1;
            }
        }


        // x moves only in Normal; in battle emotions the target shifts vertically, yet xOffset
        // still feeds the flash check and _lastXpos.
        if (_emotion == FishManager.FishBehaviour.Normal)
        {
            temptarget.x += xOffset; 
        }

        temptarget.y += yOffset; 


        if (FishManager.FishTarget == this)
        {
            // A flash fires when the hooked fish's horizontal offset changes sign from the
            // previous call, e.g. 60 then -55; a zero on either side fires nothing.
            if ((_lastXpos > 0 && xOffset < 0) || (_lastXpos < 0 && xOffset > 0))
            {
                EventManager.StartQuickFlashEffectMethod(0);
            }
        }

        _lastXpos = xOffset; 
        _target.position = temptarget;
    }

    protected override void UpdateChasingBait()
    {
        // Once the camera's y goes above 0 the boss drops the chase and returns to Normal.
        if (CameraFollowClass.Instance.transform.position.y > 0)
        {
            _emotion = FishManager.FishBehaviour.Normal;
            GiveUpChasingBait();
        }
        else
        {
            // After a charge starts, smoothing shrinks by 0.5 per second while positive, so
            // SmoothDamp closes in faster.
            if (_isSpeedUp && _smoothDamp > 0)
            {
                _smoothDamp -= 0.5f * Time.deltaTime;
            }

            if (!_isSpeedUp)
            {
                // Within 2 units of the camera a one-time charge is rolled: 90% plays the Angry
                // trigger with smoothing 0.3–0.5 and a give-up roll of 1.5–2, 10% charges at the
                // same 30–40 speed with slower 1–2 smoothing.
                if (Vector3.Distance(_fish.transform.position, CameraFollowClass.Instance.transform.position) <= 2f)
                {
                    float _dice = UnityEngine.Random.Range(0f, 100f);

                    if (_dice <= 90f)
                    {
                        _anim.SetTrigger("Angry");
                        _isSpeedUp = true;
                        _rolldiceGiveUp = UnityEngine.Random.Range(1.5f, 2.0f);
                        _speed = UnityEngine.Random.Range(30.0f, 40.0f);
                        _smoothDamp = UnityEngine.Random.Range(0.3f, 0.5f);
                        _prefSmoothDamp = _smoothDamp;
                    }
                    else
                    {
                        _isSpeedUp = true;
                        _speed = UnityEngine.Random.Range(30.0f, 40.0f);
                        _smoothDamp = UnityEngine.Random.Range(1.0f, 2.0f);
                        _prefSmoothDamp = _smoothDamp;
                    }
                }
            }

            _target.position = CameraFollowClass.Instance.transform.position;

            _fish.transform.position = Vector3.SmoothDamp(
                _fish.transform.position,
                _target.position, ref _velocity, _smoothDamp, _speed);

            // Points the fish along its velocity; Atan2 returns radians, converted to degrees
            // about z.
            _fish.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(_velocity.y, _velocity.x) * (float)(180.0f / Mathf.PI), Vector3.forward);

            _zrot = _fish.transform.eulerAngles.z;
            _tRot = _fish.transform.eulerAngles; 

            // Angles below -90 or strictly between 90 and 270 call Flip(1), and -90 to 90 or 270
            // to 360 call Flip(0), each only when _isFlip differs.
            if (_fish.transform.eulerAngles.z < -90)
            {
                if (!_isFlip)
                {
                    Flip(1);
                }
            }
            else if (_fish.transform.eulerAngles.z > 90 && _fish.transform.eulerAngles.z < 270)
            {
                if (!_isFlip)
                {
                    Flip(1);
                }
            }
            else if (_fish.transform.eulerAngles.z >= -90 && _fish.transform.eulerAngles.z <= 90)
            {
                if (_isFlip)
                {
                    Flip(0);
                }
            }
            else if (_fish.transform.eulerAngles.z >= 270 && _fish.transform.eulerAngles.z <= 360)
            {
                if (_isFlip)
                {
                    Flip(0);
                }
            }
        }
    }

    protected override void UpdateBehaviour()
    {
        if (_isCollected || _isFrozen) return;


        switch (_emotion)
        {
            case FishManager.FishBehaviour.Angry:
            case FishManager.FishBehaviour.Fatique:
            case FishManager.FishBehaviour.Rage:
                UpdateBattleMovement(); 
                break;
            case FishManager.FishBehaviour.Normal:
                Debug.Log("FishManager.FishBehaviour.Normal:"); 
                CheckBait(); 
                UpdateMovement();
                // After normal movement the target is set to the camera position.
                _target.position = CameraFollowClass.Instance.transform.position;
                break;
            case FishManager.FishBehaviour.CHASE_BAIT:
                Debug.Log("FishManager.FishBehaviour.CHASE_BAIT:");
                // Until a charge starts, chase speed and smoothing are set every frame before
                // UpdateChasingBait, which may then change them.
                if (!_isSpeedUp)
                {
                    _speed = 400f;
                    _smoothDamp = 0.3f;
                }
                _target.position = CameraFollowClass.Instance.transform.position;
                UpdateChasingBait(); 
                break;
            case FishManager.FishBehaviour.Escape:
                UpdateMovement();
                break;
            case FishManager.FishBehaviour.Dead:
                UpdateCatched();
                break;
        }
    }

    private void UpdateBahamutLimitMovement()
    {
        // Runs every frame after UpdateBehaviour for the hooked boss, so smoothing 10, speed 15
        // and the target x here replace what that call set; the target's y is kept.
        if (FishManager.FishTarget == this) { 
        _smoothDamp = 10;
        _speed = 15f;

        _tp = _target.position;
            // Past ±30 the target jumps to the other side (e.g. x = 35 sets target -20 and
            // direction -1); inside ±30 it heads for ±60 by _mDir, so the boss sweeps between both
            // edges.
            if(_fish.position.x > 30 )
            {
                _tp.x = -20.0f;
                _mDir = -1; 
            }
            else if(_fish.position.x < -30 )
            {
                _tp.x = 20.0f;
                _mDir = 1;
            }
            else
            {
                if(_mDir == 1)
                {
                    _tp.x = 60.0f;
                }
                else
                {
                    _tp.x = -60.0f;
                }
            }

            _target.position = _tp;

            // Keeps the boss just under x = 60 on the right.
            if (_fish.position.x > 60)
            {
                Vector3 temp = _fish.position;
                temp.x = 59.9f;
                _fish.position = temp; 
            }
        }
    }

    protected override void Update()
    {
        //limit checks
        switch (GameController._currentGameScene)
        {
            case GameController.GameScene.OceanInGame:
            case GameController.GameScene.OceanBattle:
                UpdateBehaviour();
                UpdateBahamutLimitMovement();
                break;
        }
    }
}
