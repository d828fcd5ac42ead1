/*
 * Wandering NPC guided by checkpoints: CheckPointClass calls SetDestination, which rerolls an
 * action. Non-moving actions reroll every 1.5 seconds, while walk or run holds until the next
 * checkpoint, and FixedUpdate steps toward dest only while the Animator is in its "run" or "walk"
 * state. Start sets depth from height between two NPCGenerator checkpoints, and a click plays a
 * fall or happy reaction before the rerolls resume. ShowText both plays the Animator state and
 * writes its label.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPCClass2 : MonoBehaviour {

    public Animator _anim;
    public Transform _model;

    public Text animText; 

    NPCManager.NPCState _curState; 

    private Transform dest;

    float minY;
    float maxY;
    float minZ; 
	float maxZ = -30; 

	// Use this for initialization
	void Awake () {
        // Until a checkpoint assigns one, dest is the NPC itself, so no step is taken.
        dest = transform; 
	}
	
    void Start()
    {
        // chkPos entries 14 and 2 supply the lower and upper y used to map height to depth.
        minY = NPCGenerator.Instance.chkPos[14].transform.position.y;
        maxY = NPCGenerator.Instance.chkPos[2].transform.position.y;

        // Linear map with minZ at 0: y at minY gives z 0, y at maxY gives -30, halfway gives -15.
        float newPositionZ = (transform.position.y - minY) / (maxY - minY) * (maxZ - minZ);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, newPositionZ);
    }

    public void SetDestination(Transform temp)
    {
        dest = temp;
        CheckAction(); 
    }

    void CheckAction()
    {
        // Integer roll 0–99: 0–33 casts a state from 0–7, 34–66 runs, 67–99 walks, about one third
        // each.
        float rand = Random.Range(0, 100);
        if (rand < 34)
        {
            _curState = (NPCManager.NPCState)(UnityEngine.Random.Range(0, 8));
        }

        else if (rand > 33 && rand < 67)
        {
            _curState = NPCManager.NPCState.ANIM_RUN;
        }
        else
        {
            _curState = NPCManager.NPCState.ANIM_WALK;
        }

        ShowText(_curState);

        // Walk and run stop the rerolls; any other state rolls again in 1.5 s.
        if (_curState != NPCManager.NPCState.ANIM_WALK && _curState != NPCManager.NPCState.ANIM_RUN)
        {
            Invoke("CheckAction", 1.5f);
        }
    }

    void ShowText(NPCManager.NPCState state)
    {
        switch(state)
        {
            case NPCManager.NPCState.ANIM_FALL :
                _anim.Play("fall");
                animText.text = "FALL";
                break;

            case NPCManager.NPCState.ANIM_HAPPY:
                _anim.Play("happy");
                animText.text = "HAPPY";
                break;

            case NPCManager.NPCState.ANIM_HAPPY_2:
                _anim.Play("happy_02");
                animText.text = "HAPPY 2";
                break;

            case NPCManager.NPCState.ANIM_IDLE:
                _anim.Play("idle");
                animText.text = "IDLE";
                break;

            case NPCManager.NPCState.ANIM_IDLE_LOOP:
                _anim.Play("idle_loop");
                animText.text = "IDLE LOOP";
                break;

            case NPCManager.NPCState.ANIM_RUN:
                _anim.Play("run");
                animText.text = "RUN";
                break;

            case NPCManager.NPCState.ANIM_SAD:
                _anim.Play("sad");
                animText.text = "SAD";
                break;
                
            case NPCManager.NPCState.ANIM_SMILE_AND_WAVE:
                _anim.Play("smile_and_wave");
                animText.text = "SMILE";
                break;
                
            case NPCManager.NPCState.ANIM_WALK:
                _anim.Play("walk");
                animText.text = "WALK";
                break;

            // Values without a case keep the current animation and only change the label.
            default:
                animText.text = "UNIDENTIFIED"; 
                break;
        }
    }

	public void FixedUpdate () {

        // Movement is gated on the Animator's current state on layer 0, not on _curState.
        if (!_anim.GetCurrentAnimatorStateInfo(0).IsName("run") 
            && !_anim.GetCurrentAnimatorStateInfo(0).IsName("walk")  )
        {
            return; 
        }


		float setx = 0;
		float set1 = 0;
		float set2 = 0;
		float set3 = 0; 

		// Each step takes a random 0.3–1 x amount; set1 carries its sign toward dest and set2
		// scales the slope by it to stay on the line, e.g. NPC (0,0), dest (-2,-1), set1 -0.5
		// gives set2 0.5 × -0.499 ≈ -0.25. Equal x values skip both branches.
		if (dest.position.x > this.transform.position.x)
		{
			setx = Random.Range (0.3f, 1);
			set1 = setx; 
			
			_model.localEulerAngles = new Vector3 (0, 0, 0);
			_model.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			
			set2 = (this.transform.position.y - dest.position.y) / (this.transform.position.x - dest.position.x) * (set1 + 0.001f);
            set3 = (this.transform.position.y - minY) / (maxY - minY) * (maxZ - minZ);
		}
		
		if (dest.position.x < this.transform.position.x)
		{
			setx = Random.Range (0.3f, 1);
			set1 = setx * -1; 
			
			_model.localEulerAngles = new Vector3 (0, 180, 0);
            _model.transform.localScale = new Vector3(0.4f, 0.4f, -0.4f);
			
			set2 = (this.transform.position.y - dest.position.y) / (this.transform.position.x - dest.position.x) * (set1 + 0.001f);
            set3 = (this.transform.position.y - minY) / (maxY - minY) * (maxZ - minZ);
		}
		
    
		this.transform.Translate (new Vector3 (setx, set2, 0));

	}

    public void OnMouseDown()
    {
        float rand = Random.Range(0, 100);
        // Integer roll of 0–50 out of 0–99, so a fall is chosen 51% of the time and happy 2
        // otherwise.
        if (rand <= 50f)
        {
            _curState = NPCManager.NPCState.ANIM_FALL; 
        }
        else
        {
            _curState = NPCManager.NPCState.ANIM_HAPPY_2;
        }

        ShowText(_curState);

        // Rerolls after 1.5 s even if the NPC was walking, which restarts the action cycle.
        Invoke("CheckAction", 1.5f);
    }
}
