/*
 * Moves a background fish toward a target point with Vector3.SmoothDamp, using the shared _target,
 * _velocity, _smoothDamp and _speed fields. Each frame, Update runs UpdateBehaviour, which moves
 * the fish in the Normal and CHASE_BAIT states. On arrival, ArriveOnTarget either picks a new
 * random point through ResetTarget and DetermineTarget or ends a scripted chase. In the ocean game
 * scene, a countdown starts that chase: the target jumps sideways, fish are told to escape, and
 * arrival zooms the camera, raises the boss release event and recycles this fish.
 */
using UnityEngine;

public class BahamutBg : Fish {  
	Vector3 _tp; 
	bool _chasePlayerBait;
	int _mDir = 1;
	/// <summary>
	/// Seconds until the first scripted chase in the ocean scene; later chases wait 10 seconds.
	/// </summary>
	float _chaseBaitCountDown = 3f;
	public override void ResetTarget () { 
		// The fish FishManager currently targets keeps its target, so a hooked fish is not
		// redirected here.
		if(FishManager.FishTarget == this)
			return;
		_isSpeedUp = false;
		switch(_emotion) {
			case FishManager.FishBehaviour.Angry:
				DetermineTarget(5f,10f,50f,80f,_isPulled,3f,3.2f,5.5f,7f);
			break;
			case FishManager.FishBehaviour.Fatique:
				DetermineTarget(5f,10f,20f,30f,_isPulled,20f,20.2f,30.5f,40f);
			break;
			case FishManager.FishBehaviour.Escape:
				EscapeTarget();
			break;
			case FishManager.FishBehaviour.Aquarium:
				_speed = Random.Range(5f,8f);
				_smoothDamp = Random.Range(3f,5f);
				DetermineTarget(-6f,6f,-4f,4f,false,10f,20f,20f,40f);
			break;
			default:
				DetermineTarget(0.2f,0.5f,200f,500f,false,0.5f,0.8f,1f,2f);
			break;
		}
	}

	protected override void CheckBait () {
		// The roll timer only runs down while wandering, so a fish already chasing does not
		// re-roll.
		if(_emotion == FishManager.FishBehaviour.Normal) {
			_rolldiceChaseBait -= 1f * Time.deltaTime;
		}
		if(_rolldiceChaseBait <= 0) {
			_rolldiceChaseBait = Random.Range(0.2f,0.8f);
			float value = Random.Range(0f,100f);
			_baitAffectRadius = 50f;
			// 90% chance, at most three chasing fish, and only within 50 units of the camera; a
			// failed roll retries after 0.2–0.8 s.
			if(value < 90f && FishManager._fishCountCB < 3
				&& Mathf.Abs(Vector3.Distance(_fish.transform.position,CameraFollowClass.Instance.transform.position)) <= _baitAffectRadius
			) {
				_emotion = FishManager.FishBehaviour.CHASE_BAIT;
				FishManager.AddFishCountCB();
				_attractedIcon.SetActive(true);
				_attractedIcon.GetComponent<Animator>().Play("Icon_FishAttracted");
				AudioManager.PlaySound("sfxFishAttractToBait");
				_rolldiceGiveUp = Random.Range(10f,50f);
				_speed = Random.Range(250f,300f);
				_smoothDamp = Random.Range(0.3f,0.8f);
			}
		}
	}



	protected override void DetermineTarget (float ymin = 0.2f, float ymax = 1f, float xmin = 2f, float xmax = 5f, bool pulled = false, 
		float slowMin = 0.5f, float slowMax = 0.8f, float fastMin = 1f, float fastMax = 2f ) {
		Vector3 pos = transform.position;

		int rndFastOrSlow = Random.Range(0,100);
		float xRangeMin = xmin;
		float xRangeMax = xmax;
		// 70% of rolls pair the _subtle range with the fastMin–fastMax speed; the rest pair the
		// _agresive range with slowMin–slowMax.
		if(rndFastOrSlow < 70) {
			xRangeMin = _subtleMin;
			xRangeMax = _subtleMax;
			_speed = Random.Range(fastMin,fastMax);
		} else  {
			xRangeMin = _agresiveMin;
			xRangeMax = _agresiveMax;
			_speed = Random.Range(slowMin,slowMax);
		}

		float rndDirX = Random.Range(xRangeMin,xRangeMax);
		// Only the fish FishManager targets uses the caller's xmin–xmax; other fish keep the range
		// picked above.
		if(FishManager.FishTarget != this) {
			rndDirX = Random.Range(xRangeMin,xRangeMax);
		} else
			rndDirX = Random.Range(xmin,xmax);

		float rndDirY = Random.Range(ymin,ymax);

		_approachTarget = Random.Range(2f,4f);
		rndFastOrSlow = Random.Range(0,100);
		int percentage = 50;
		if((rndFastOrSlow < percentage )) {
			rndDirX *= -1;
		} 

		rndFastOrSlow = Random.Range(0,100);
		if(rndFastOrSlow < 50) {
			rndDirY *= -1;
		}

		//first fish target always pull the fish
		if(FishManager.FishTarget == this) {
			// A pulled, non-angry target fish heads up; otherwise it heads down, so a rndDirY of
			// 0.3 becomes -0.3.
			if(pulled && this._emotion != FishManager.FishBehaviour.Angry) {
				rndDirY = Mathf.Abs(rndDirY) ;
			} else {
				rndDirY = Mathf.Abs(rndDirY) * -1;
			}
		}
		
		// The horizontal offset is applied only in Normal; other emotions move the target
		// vertically only.
		if(_emotion == FishManager.FishBehaviour.Normal) {
			pos.x += rndDirX;
		}
		
		pos.y += rndDirY;

		if(FishManager.FishTarget == this && _isBoss) {
			// Flashes when a boss target fish reverses its horizontal direction, for example from
			// 3.2 last time to -4.1 now.
			if(_lastXpos > 0 && rndDirX < 0
			|| _lastXpos < 0 && rndDirX > 0) {
				EventManager.StartQuickFlashEffectMethod(0f);
			}
		} 
		_lastXpos = rndDirX;
		_target.position = pos;
	}

	protected override void UpdateChasingBait () {
		// A camera above y = 0 ends the chase at once.
		if(CameraFollowClass.Instance.transform.position.y > 0) {
			_emotion = FishManager.FishBehaviour.Normal;
			GiveUpChasingBait();
			return;
		}
		_rolldiceGiveUp -= 1f * Time.deltaTime;
		if(_rolldiceGiveUp <= 0) {
			_emotion = FishManager.FishBehaviour.Normal;
			GiveUpChasingBait();
			return;
		}

		if(_isSpeedUp && _smoothDamp >0) {
			_smoothDamp -= 0.5f * Time.deltaTime;
		}

		// Within 2 units of the camera, the fish speeds up once, since _isSpeedUp blocks repeats.
		// In 90% of cases it lunges angrily with only 1.5–2 s left before it gives up.
		if(!_isSpeedUp && Vector3.Distance(_fish.transform.position,CameraFollowClass.Instance.transform.position) <= 2) {
			float value = Random.Range(0f,100f);
			if(value <= 90) {
				_anim.SetTrigger("Angry");
				_isSpeedUp = true;
				_rolldiceGiveUp = Random.Range(1.5f,2f);
				_speed = Random.Range(300,420f);
				_smoothDamp = Random.Range(0.3f,0.5f);
				_prefSmoothDamp = _smoothDamp;
			} else {
				_isSpeedUp = true;
				_speed = Random.Range(200,300f);
				_smoothDamp = Random.Range(1f,2f);
				_prefSmoothDamp = _smoothDamp;
			}
		}

			_target.position = CameraFollowClass.Instance.transform.position;

		_fish.transform.position = Vector3.SmoothDamp(_fish.transform.position,_target.position,ref _velocity,_smoothDamp,_speed);
		_fish.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(_velocity.y,_velocity.x) * 180 / Mathf.PI,Vector3.forward);
			_zrot = _fish.transform.eulerAngles.z;
			_tRot = _fish.transform.eulerAngles;
        // Flip(1) when the fish points left (z between 90 and 270), Flip(0) when it points right
        // again; _isFlip prevents repeated calls.
        if(_fish.transform.eulerAngles.z<-90 && !_isFlip ) {
          Flip(1);
        } else {
          if(_fish.transform.eulerAngles.z > 90 
          && _fish.transform.eulerAngles.z < 270 && !_isFlip) {
              Flip(1);
          } else if(_fish.transform.eulerAngles.z >= -90
          && _fish.transform.eulerAngles.z <= 90 && _isFlip) {
              Flip(0);
          } else if(_fish.transform.eulerAngles.z >= 270
          && _fish.transform.eulerAngles.z <= 360 && _isFlip) {
            Flip(0);
          }
        }
	}

	protected override void UpdateBehaviour() {
		if(_isCollected || _isFrozen)
            return;
		
		// CHASE_BAIT uses the same movement as Normal, so where _target is placed is what steers
		// the chase.
		switch(_emotion) {
			case FishManager.FishBehaviour.Normal:
				UpdateMovement();
			break;
			case FishManager.FishBehaviour.CHASE_BAIT:
				UpdateMovement();
			break;

		}
	}

	protected virtual void UpdateMovement() {
		_fish.transform.position = Vector3.SmoothDamp(_fish.transform.position,_target.position,ref _velocity,_smoothDamp,_speed);
        _fish.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(_velocity.y,_velocity.x) * 180 / Mathf.PI,Vector3.forward);
			_zrot = _fish.transform.eulerAngles.z;
			_tRot = _fish.transform.eulerAngles;
        if(_fish.transform.eulerAngles.z<-90 && !_isFlip ) {
          Flip(1);
        } else {
          if(_fish.transform.eulerAngles.z > 90 
          && _fish.transform.eulerAngles.z < 270 && !_isFlip) {
              Flip(1);
          } else if(_fish.transform.eulerAngles.z >= -90
          && _fish.transform.eulerAngles.z <= 90 && _isFlip) {
              Flip(0);
          } else if(_fish.transform.eulerAngles.z >= 270
          && _fish.transform.eulerAngles.z <= 360 && _isFlip) {
            Flip(0);
          }
        }

        // The arrival radius is _approachTarget, which DetermineTarget sets to 2–4 units.
        if(Vector3.Distance(_fish.transform.position,_target.position) <= _approachTarget) {
			ArriveOnTarget();
        }
	}
	void ArriveOnTarget() {
		// Ends the scripted chase: the camera zooms, ReleaseBossMethod is raised and this fish
		// returns to its pool.
		if(_chasePlayerBait) {
			_chasePlayerBait = false;
			InGameCameraClass.Instance.ZoomCameraTo(0.3f, 0.5f);
			EventManager.ReleaseBossMethod(9001);
			ObjectPoolExtensions.Recycle<BahamutBg>(this);
		} else {
			ResetTarget();
		}
	}

	protected override void Update () {
		// Inactive pooled fish do nothing.
		if(!_fish.gameObject.activeInHierarchy)
			return;
		UpdateBehaviour();
		// While _chasePlayerBait is set, the countdown waits until ArriveOnTarget clears it.
		if(GameController._currentGameScene == GameController.GameScene.OceanInGame && !_chasePlayerBait) {
			_chaseBaitCountDown -= 1 * Time.deltaTime;
			if(_chaseBaitCountDown <= 0f) {
				_chaseBaitCountDown = 10f;
				_chasePlayerBait = true;
				_emotion = FishManager.FishBehaviour.CHASE_BAIT;						
				_attractedIcon.SetActive(true);
				_attractedIcon.GetComponent<Animator>().Play("Icon_FishAttracted");

				Vector3 tPos = _target.localPosition;
				// Setting the target to local x = 20, with a 0.2 smooth time and top speed 50,
				// sends the fish sideways quickly.
				tPos.x = 20f;
				_target.localPosition = tPos;
				_smoothDamp = 0.2f;
				_speed = 50f;

				AudioManager.PlaySound("sfxBossExclamation");
				EventManager.SetAllFishEscapeMethod();
			}
			
		}
	}
}
