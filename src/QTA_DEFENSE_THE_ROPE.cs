/*
 * Runs the rope-defence mini-game. Awake creates a pool for the fish prefab. Each frame a fish is
 * spawned every 1 to 2 seconds near the right edge, and a timer dial rotates from -155 to -22
 * degrees. The game ends through FinishQTA when the dial completes, when ReduceObject has been
 * called five times, or when ForceFail is called.
 */
using UnityEngine;
using System.Collections;

public class QTA_DEFENSE_THE_ROPE : MonoBehaviour {


	public Transform _timerObject;
	private float _t;
	/// <summary>
	/// _t grows by 1/50 per second, so the dial takes 50 seconds to reach its end angle.
	/// </summary>
	private float _timeSpeed = 50f;
	
	private Vector3 _endRot = new Vector3(0,0,-22);
	private Vector3 _startRot = new Vector3(0,0,-155);

	public FishDefenceObject _fishPrefab;
	public Transform _container;
	private float _spawnCountDown = 1f;
	private int _weight = 5;
	private bool _finishing = false;

	
	// Use this for initialization
	void Awake()
	{
		// The pool must exist before UpdateSpawner calls Spawn, which is why it is created in
		// Awake.
		ObjectPoolExtensions.CreatePool<FishDefenceObject>(_fishPrefab);
	}

	void Start () 
	{
		



	}

	IEnumerator FinishQTA()
	{
		// Every end condition may start this coroutine repeatedly, and this flag lets only the
		// first run continue.
		if(_finishing)
			yield break;
		_finishing = true;
		// Waits half a second, then reports the end with (0, 0f) and destroys the game object.
		yield return new WaitForSeconds(0.5f);
		EventManager.EndQTAMiniGameMethod(0,0f);
		
		Destroy(this.gameObject);
		
	}

	void UpdateTimer()
	{
		if(_t < 1)
		{
			_t += 1/_timeSpeed * Time.deltaTime;
			
			_timerObject.transform.localEulerAngles = Vector3.Lerp(_startRot,_endRot,_t);
		}
		else
		{
			// Once _t reaches 1 this starts FinishQTA on every frame until the object is destroyed;
			// only the first one goes on to finish.
			StartCoroutine(FinishQTA());
		}
	}
	
	public void ReduceObject()
	{
		// Each call lowers _weight from its starting 5, so the fifth call finishes the game.
		_weight--;
		
		if(_weight <= 0)
		{
			StartCoroutine(FinishQTA());
		}
	}
	
	public void ForceFail()
	{
		StartCoroutine(FinishQTA());
	}
	
	
	void UpdateSpawner()
	{
		_spawnCountDown -= 1 * Time.deltaTime;
		if(_spawnCountDown <= 0)
		{
			_spawnCountDown = Random.Range(1f,2f);
			
			
			
			FishDefenceObject _fish = _fishPrefab.Spawn<FishDefenceObject>();
			_fish.transform.parent = _container;
			_fish._qta = this;
			// Fish appear at x 3.3, on the right, and swim left toward the x <= -3 line where they
			// trigger ForceFail.
			_fish.transform.localPosition = new Vector3(3.3f,Random.Range(3f,-3f),0);
			
			
		}
	}

	// Update is called once per frame
	void Update () {
	
		UpdateSpawner();
		UpdateTimer();
	}
}
