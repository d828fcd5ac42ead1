/*
 * Drives a cat that picks a random animation state every 1–5 seconds and, only while walking,
 * steps each physics tick toward a destination Transform that checkpoints assign through
 * SetDestionation; clicking the cat plays the joy state for 1–2 seconds before the random cycle
 * resumes.
 */
using UnityEngine;

public class CatAnimationController : MonoBehaviour {

    public Animator _anim;
    public Transform _model;

    CatManager.CATState _curState; 

    private Transform dest;

	// Use this for initialization
	void Awake () {
        // Until a checkpoint supplies one, the destination is the cat itself, so walking produces
        // no movement.
        dest = transform; 
	}
	
    void Start()
    {
        StartRandomEmotion(); 
    }

    public void SetDestionation(Transform temp)
    {
        dest = temp;
    }

    void StartRandomEmotion()
    {
        // Integer Range gives 0–99, so half the time the state is walk; otherwise one of the four
        // states is cast from 0–3, making walk 62.5% overall.
        float rand = Random.Range(0, 100);
        if (rand < 50f)
        {
            _curState = CatManager.CATState.CAT_WALK;
        }
        else
        {
            _curState = (CatManager.CATState)Random.Range(0, 4);
        }

        _anim.Play(CatManager.Instance.GetAnimation(_curState)); 
        float _duration = Random.Range(1f, 5f);
        // Re-invokes itself, so the random cycle keeps running for the cat's lifetime.
        Invoke("StartRandomEmotion", _duration); 
    }

	public float minSpeed;
	public float maxSpeed; 

	public void FixedUpdate () {

        if (_curState != CatManager.CATState.CAT_WALK)
        {
            return; 
        }

		float setx = 0;
		float set1 = 0;
		float set2 = 0; 

		// set2 scales the slope between cat and destination by the x step, keeping the cat on the
		// line toward dest; e.g. cat (0,0), dest (2,1), set1 0.2 gives set2 0.5 × 0.201 ≈ 0.1. If
		// both x values are equal neither branch runs and the cat stays put.
		if (dest.position.x > this.transform.position.x)
		{
			setx = Random.Range (minSpeed * -1, maxSpeed * -1);
			set1 = setx * -1; 

			_model.localEulerAngles = new Vector3 (0, 180, 0);
			_model.localScale = new Vector3(20, 20, -1);

			set2 = (this.transform.position.y - dest.position.y) / (this.transform.position.x - dest.position.x) * (set1 + 0.001f);

		}
		
		if (dest.position.x < this.transform.position.x)
		{
			setx = Random.Range (minSpeed * -1, maxSpeed * -1);
			set1 = setx; 
			
			_model.localEulerAngles = new Vector3 (0, 0, 0);
			_model.localScale = new Vector3(20, 20, 1);

			set2 = (this.transform.position.y - dest.position.y) / (this.transform.position.x - dest.position.x) * (set1 + 0.001f);
		}

		this.transform.Translate (new Vector3 (setx, set2, 0));

	}

    public void OnMouseDown()
    {
        Debug.Log("CAT IS CLICK"); 
        _curState = CatManager.CATState.CAT_JOY;
        _anim.Play(CatManager.Instance.GetAnimation(_curState));
        float _duration = Random.Range(1f, 2f);
        Invoke("StartRandomEmotion", _duration); 
    }
}
