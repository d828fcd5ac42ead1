/*
 * Town NPC that, unless it is a COMPANION, gets a random skin and a state from NPCManager at
 * Start, then rerolls that state every 3–10 seconds through a coroutine that restarts itself.
 * While the state is walk or run, Update moves it horizontally, turning at x = 10 and x = -16.8.
 * SetAnimation holds a given state until ResetAnimation restarts the cycle.
 */
using UnityEngine;
using System.Collections;

public class NPCClass : MonoBehaviour {

    public Animator _anim;
    public Puppet2D_GlobalControl _ctrl;
    public NPCManager.NPCTYPE _type;
    public NPCManager.NPCState _state;
    public Transform _model;
    public int _NPC_ID;
    public SpriteRenderer[] _headSprite;
    public SpriteRenderer[] _bodySprite;

    bool _isFlip;
    float _baseSpeed = 1;
    float _speed = 1;

    void OnEnable()
    {

    }

    void Start () {

        switch (_type)
        {
            case NPCManager.NPCTYPE.COMPANION:
                break;
            default:
                ResetNPC();
                ResetSkin(); 
                break;
        }
	}

    void ResetNPC()
    {
        _state = NPCManager.Instance.GetTownStateAnimation();
        _anim.Play(NPCManager.Instance.GetAnimation(_state));
        // This random speed lasts until the first turning point, where _baseSpeed replaces it; the
        // sign follows the current facing.
        _speed = Random.Range(0.5f, 1.5f);
        if (_isFlip)
        {
            _speed *= -1.0f;
        }

		// Started by name so the StopCoroutine calls with the same string can stop it.
		StartCoroutine("PerformChangeState");
    }

    public void ResetAnimation()
    {
        StopCoroutine("PerformChangeState");
        ResetNPC();
    }

    public void SetAnimation(NPCManager.NPCState state)
    {
        StopCoroutine("PerformChangeState");
        _state = state;
        _anim.Play(NPCManager.Instance.GetAnimation(_state));
    }

    IEnumerator PerformChangeState()
    {
        // ResetNPC starts a new coroutine after the wait, so the reroll loop continues.
        yield return new WaitForSeconds(Random.Range(3.0f, 10.0f));
        ResetNPC();
    }
    public void SetSkin(int NPC_ID)
    {
        int i = 0;
        _NPC_ID = NPC_ID;

        for (i = 0; i < _headSprite.Length; i++)
        {
            // NPC_ID must be a valid index into the manager's sprite collection; head and body
            // parts share one material.
            _headSprite[i].material = NPCManager.Instance._myNPCSpriteCollection[NPC_ID]._mat;
        }

        for (i = 0; i < _bodySprite.Length; i++)
        {
            _bodySprite[i].material = NPCManager.Instance._myNPCSpriteCollection[NPC_ID]._mat;
        }
    }

    void ResetSkin()
    {
        int i = 0;
        // Integer Range gives 0–10, so the collection needs at least 11 entries.
        int rand = Random.Range(0, 11);

        for (i = 0; i < _headSprite.Length; i++)
        {
            _headSprite[i].material = NPCManager.Instance._myNPCSpriteCollection[rand]._mat;
        }

        for (i = 0; i < _bodySprite.Length; i++)
        {
            _bodySprite[i].material = NPCManager.Instance._myNPCSpriteCollection[rand]._mat;
        }
    }

    void UpdateMovement()
    {

        if (_speed > 0)
        {

        }
        else if (_speed < 0)
        {

        }

        

        // Beyond x = 10 it turns left at base speed and below -16.8 turns right; e.g. at x = 10.02
        // the speed becomes -1.
        if (transform.position.x > 10)
        {
            Flip(true);
            _speed = -_baseSpeed;
        }
        else if (transform.position.x < -16.8f)
        {
            Flip(false);
            _speed = _baseSpeed;
        }

        transform.position += Vector3.right * _speed * Time.deltaTime; 
    }

    void Flip(bool value)
    {
        // Already facing that way, so nothing changes.
        if (_isFlip == value)
        {
            return; 
        }

        if (value)
        {
            // Facing left rotates the model 180 degrees about y and negates its z scale; facing
            // right restores both.
            _model.localEulerAngles = new Vector3(0, 180, 0);
            _model.localScale = new Vector3(1, 1, -1);
            _isFlip = value; 
        }
        else
        {
            _model.localEulerAngles = new Vector3(0, 0, 0);
            _model.localScale = new Vector3(1, 1, 1);
            _isFlip = value;
        }
    }

    void CheckBehaviour()
    {
        switch(_state)
        {
            case NPCManager.NPCState.ANIM_RUN:
            case NPCManager.NPCState.ANIM_WALK:
                UpdateMovement(); 
                break;
        }
    }

    void Update()
    {
        if (_type == NPCManager.NPCTYPE.COMPANION)
        {
            return; 
        }

        CheckBehaviour(); 
    }
}
