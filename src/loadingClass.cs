/*
 * Keeps one persistent loading screen across scene loads. On the start-load event it shows its
 * Camera child and waits half a second. It then loads the named level asynchronously while moving
 * the loading bar from y -1 toward y 1 by load progress. After another half second it raises the
 * loading-finished action and hides the screen.
 */
using UnityEngine;
using System.Collections;

public class loadingClass : MonoBehaviour 
{
	private static loadingClass _instance;
	public static loadingClass Instance
	{
		get{return _instance;}
	}

	private GameObject _container;
	
	public Transform _loadingBar;

	void Awake()
	{
		// A second copy destroys its own object, leaving the first instance in place.
		if(Instance!=null)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		_container = transform.FindChild("Camera").gameObject;
		_container.SetActive(false);
		DontDestroyOnLoad(this);
	}

	void OnEnable () 
	{
		EventManager.onStartLoadLevelEvent += HandleonStartLoadLevelEvent;
	}
	
	void OnDisable () 
	{
		EventManager.onStartLoadLevelEvent -= HandleonStartLoadLevelEvent;
	}

	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
	}

	void HandleonStartLoadLevelEvent (string name)
	{
		_container.SetActive(true);
		LoadLevel(name);
	}

	void LoadLevel(string name)
	{
		StartCoroutine(GoLoadLevel(name));
	}
	
	IEnumerator GoLoadLevel(string name)
	{
		yield return new WaitForSeconds(0.5f);

		AsyncOperation asyncOp = Application.LoadLevelAsync(name);
		
		Vector3 _posStart = new Vector3(0,-1,0);
		Vector3 _posMid = new Vector3(0,-0.5f,0);
		Vector3 _posEnd = new Vector3(0,1,0);

		float p=0;
		while (!asyncOp.isDone) 
		{
			Debug.LogWarning("Progress : " + asyncOp.progress);
			p = asyncOp.progress;
			// Progress 0.45 puts the bar at y -0.1; after the loop the bar is set to y 1.
			_loadingBar.localPosition = Vector3.Lerp(_posStart,_posEnd,p);
			yield return new WaitForSeconds(0.0001f); 
		}
		_loadingBar.localPosition = _posEnd;
		
		yield return asyncOp;
		
		yield return new WaitForSeconds(0.5f);

		EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.LOADING_FINISH);
		_container.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	}
}
