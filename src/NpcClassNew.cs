/*
 * Drives a town NPC that wanders among sixteen checkpoints, switching between idle-type animations
 * and walks or runs to a neighbouring point. SetFirstPosition starts the loop. CheckAction picks
 * an animation, then either waits 1.5 seconds through Invoke and picks again, or calls
 * CheckMovement. CheckMovement picks a neighbour from a fixed graph and starts the MovingDirection
 * coroutine. When the coroutine ends, SetNewPos records the new point and calls CheckAction, so
 * the cycle keeps itself going. chkPoint must hold at least sixteen transforms in NPCPosition
 * order.
 */
using UnityEngine;
using System.Collections;

public class NpcClassNew : MonoBehaviour {

    enum NPCPosition{
		POS_1,POS_2,POS_3,POS_4,POS_5,POS_6,POS_7,POS_8
		,POS_9,POS_10,POS_11,POS_12,POS_13,POS_14,POS_15,POS_16            
	}

    public Transform chkPoint1;
    public Transform[] chkPoint;
    public Transform _model;	
    public Animator _anim;
    private int initPos; 
    private NPCPosition _curPos;
    private bool onClick;

    public void SetFirstPosition(){
		// Integer Range(0,16) gives 0 to 15, one for each NPCPosition value. Within this class,
		// only this method starts the wander loop.
		int rand = UnityEngine.Random.Range(0,16);
		transform.position = chkPoint[rand].position;
		_curPos = (NPCPosition)rand;

		CheckAction();
    	
	}

    void MoveToDestination(NPCPosition destination){

		int dest = (int)destination;
    	StartCoroutine("MovingDirection",dest);
    }

    IEnumerator MovingDirection(int dest){

    	float speed =  ResetSpeed();

    	float moveX = 0;
    	float moveY = 0;

    	// Facing left turns the model 180 degrees about y and flips its z scale; facing right
    	// restores both.
    	if(transform.position.x > chkPoint[dest].position.x){
    		moveX = -1;
    		_model.localEulerAngles = new Vector3(0,180,0);	      	
			_model.transform.localScale = new Vector3(1,1,-1);
    	}
    	else{
    		moveX = 1;
    		_model.localEulerAngles = new Vector3(0,0,0);
			_model.transform.localScale = new Vector3(1,1,1);
    	}

    	// The slope of the line to the target times moveX, so each step moves one unit in x and
    	// the matching amount in y.
    	moveY = ((transform.position.y - chkPoint[dest].position.y)/(transform.position.x - chkPoint[dest].position.x)) * moveX;

    	// The x gap is cut to an integer before dividing by the opposite sign of moveX, which
    	// gives the step count. From x 5.7 to x 2, moveX is -1 and the gap 3.7 becomes 3, so 3 / 1
    	// gives 3 steps and the NPC ends at x 2.7. A gap under one unit gives zero steps.
    	int time = (int)(transform.position.x - chkPoint[dest].position.x) / ((int)moveX * -1);

    	while(time > 0){
    		transform.Translate(new Vector3(moveX,moveY,0));
    		time--;
    		// Each step is followed by a wait of speed seconds, chosen per leg between 0.01 and
    		// 0.1, so speed varies from one move to the next.
    		yield return new WaitForSeconds(speed);
    	}

    	// The NPC counts as at dest once the steps end, even when the dropped fraction leaves it
    	// short.
    	SetNewPos(dest);
    }

    float ResetSpeed(){
    	return UnityEngine.Random.Range(0.01f,0.1f);
    }

    void SetNewPos(int pos){

    	_curPos = (NPCPosition)pos;

    	CheckAction();
    }

    void CheckAction(){

    	onClick = false;

    	float randAction = UnityEngine.Random.Range(0,100);


    	NPCManager.NPCState state = NPCManager.NPCState.ANIM_IDLE;

    	// randAction is a float from 0 to 100. Below 34, one of the first eight NPCState values is
    	// picked at random; from 34 up to 67 gives run, and the rest gives walk.
    	if(randAction < 34){
    		state = (NPCManager.NPCState)(UnityEngine.Random.Range(0,8));
    	}
    	else if(randAction > 33 && randAction < 67){ 
    		state = NPCManager.NPCState.ANIM_RUN;

    	}
    	else{
    		state = NPCManager.NPCState.ANIM_WALK;
    	}


		_anim.Play(NPCManager.Instance.GetAnimation(state));

        // Walk and run lead to a move, including when the random pick lands on them; any other
        // state waits 1.5 seconds and picks again.
        if(state != NPCManager.NPCState.ANIM_WALK && state != NPCManager.NPCState.ANIM_RUN)
        	Invoke("CheckAction",1.5f);
        else
        CheckMovement();

    }

	public void NPCPress(){

        // This only swaps the animation. A pending Invoke or a running move coroutine carries on
        // and plays its next animation over this one.
        _anim.Play(NPCManager.Instance.GetAnimation(NPCManager.NPCState.ANIM_FALL));
        Debug.Log("NPC is pressd");
    }

    void CheckMovement(){
    	float rand = 0;
    	// A point with one neighbour always goes there. Two-way points split near 51/49, three-way
    	// points near 34/33/33, and POS_2 splits four ways at about 25 each. For example, rand 50
    	// at POS_4 goes to POS_5.
    	switch(_curPos){
    		case NPCPosition.POS_1: // destpos 2

    			MoveToDestination(NPCPosition.POS_2);

    			break;
    		case NPCPosition.POS_2:// destpos 1 , 3 , 4 ,5

    			rand = UnityEngine.Random.Range(0,100);

    			// rand is a float, so between them the tests cover every value; the else takes
    			// anything from 76 up.
    			if(rand < 26){
    				MoveToDestination(NPCPosition.POS_1);
    			} else if(rand > 25 && rand < 51){
    				MoveToDestination(NPCPosition.POS_3); 
    			} else if(rand > 50 && rand < 76){
    				MoveToDestination(NPCPosition.POS_4);
    			} else {
    				MoveToDestination(NPCPosition.POS_5);

    			}

    			break;

    		case NPCPosition.POS_3: // destpos 2

    			MoveToDestination(NPCPosition.POS_2);

    			break;
    		case NPCPosition.POS_4: // destpos 2 ,5 ,6

    			rand = UnityEngine.Random.Range(0,100);

    			if(rand < 34){
    				MoveToDestination(NPCPosition.POS_2);
    			} else if(rand > 33 && rand < 67){
    				MoveToDestination(NPCPosition.POS_5); 
    			} else {
    				MoveToDestination(NPCPosition.POS_6);

    			}

    			break;

    		case NPCPosition.POS_5: // destpos 2 ,4

    			rand = UnityEngine.Random.Range(0,100);

    			if(rand < 51){
    				MoveToDestination(NPCPosition.POS_4);
    			} else {
    				MoveToDestination(NPCPosition.POS_2);

    			}

    			break;

    		case NPCPosition.POS_6: // destpos 4 , 7 , 8

    			rand = UnityEngine.Random.Range(0,100);

    			if(rand < 34){
    				MoveToDestination(NPCPosition.POS_4);
    			} else if(rand > 33 && rand < 67){
    				MoveToDestination(NPCPosition.POS_7);
    			} else {
    				MoveToDestination(NPCPosition.POS_8);

    			}

    			break;

    		case NPCPosition.POS_7: // destpos 6
    		
    			MoveToDestination(NPCPosition.POS_6);

    			break;

    		case NPCPosition.POS_8: // destpos 6 , 9 ,10

    			rand = UnityEngine.Random.Range(0,100);

    			if(rand < 34){
    				MoveToDestination(NPCPosition.POS_6);
    			} else if(rand > 33 && rand < 67){
    				MoveToDestination(NPCPosition.POS_9);
    			} else {
    				MoveToDestination(NPCPosition.POS_10);

    			}

    			break;

    		case NPCPosition.POS_9: // destpos 8, 10

    			rand = UnityEngine.Random.Range(0,100);

    			if(rand < 51){
    				MoveToDestination(NPCPosition.POS_8);
    			} else {
    				MoveToDestination(NPCPosition.POS_10);

    			}

    			break;


    		case NPCPosition.POS_10: // destpos 8, 9 , 11

    			rand = UnityEngine.Random.Range(0,100);

    			if(rand < 34){
    				MoveToDestination(NPCPosition.POS_8);
    			} else if(rand > 33 && rand < 67){
    				MoveToDestination(NPCPosition.POS_9);
    			} else {
    				MoveToDestination(NPCPosition.POS_11);

    			}

    			break;

    		case NPCPosition.POS_11: // destpos 10 , 12 , 13

    			rand = UnityEngine.Random.Range(0,100);

    			if(rand < 34){
    				MoveToDestination(NPCPosition.POS_10);
    			} else if(rand > 33 && rand < 67){
    				MoveToDestination(NPCPosition.POS_12); 
    			} else {
    				MoveToDestination(NPCPosition.POS_13);

    			}

    			break;

    		case NPCPosition.POS_12: // dest pos 11

    			MoveToDestination(NPCPosition.POS_11);

    			break;

    		case NPCPosition.POS_13: // dest pos 11, 14, 16

    			rand = UnityEngine.Random.Range(0,100);

    			if(rand < 34){
    				MoveToDestination(NPCPosition.POS_11);
    			} else if(rand > 33 && rand < 67){
    				MoveToDestination(NPCPosition.POS_16); 
    			} else {
    				MoveToDestination(NPCPosition.POS_14);

    			}

    			break;

    		case NPCPosition.POS_14: // destpos 13, 15

    			rand = UnityEngine.Random.Range(0,100);

    			if(rand < 51){
    				MoveToDestination(NPCPosition.POS_13);
    			} else {
    				MoveToDestination(NPCPosition.POS_15);

    			}

    			break;

    		case NPCPosition.POS_15: // destpos 14

    			MoveToDestination(NPCPosition.POS_14);

    			break;

    		case NPCPosition.POS_16: // destpos 13
    		
    			MoveToDestination(NPCPosition.POS_13);

    			break;
    	}
    }

  
}
