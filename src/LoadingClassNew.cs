/*
 * Persistent loading overlay. When the start-load-level event arrives, it shows the hidden
 * FrameTemplate child and asks UILoadingScreen to pick a screen. It then waits half a second,
 * loads the named level asynchronously and waits another half second. Finally it raises
 * LOADING_FINISH, hides the frame and destroys its own object. Instance returns the object that
 * passed the Awake check.
 */
using UnityEngine;
using System.Collections;

public class LoadingClassNew : MonoBehaviour
{

	private static LoadingClassNew _instance;

	private GameObject _container;
	private UILoadingScreen screenLoad;

	public static LoadingClassNew Instance
	{
		get
		{
			return _instance;
		}
	}
	
	// Use this for initialization
	void Awake()
	{
		// If loadingClass.Instance is already set, this object destroys itself before claiming
		// _instance or finding its children.
		if(loadingClass.Instance != null)
		{
			Destroy(gameObject);
			return;
		}

		_instance = this;

		// FrameTemplate must be a direct child; it starts hidden and is shown only while a level
		// loads.
		_container = transform.FindChild("FrameTemplate").gameObject;

		_container.SetActive(false);

		screenLoad = transform.GetComponent<UILoadingScreen>();
		
		DontDestroyOnLoad(this);
	}

	void OnEnable()
	{
		EventManager.onStartLoadLevelEvent += HandleonStartLoadLevelEvent;
	}

	void OnDisable()
	{
		EventManager.onStartLoadLevelEvent -= HandleonStartLoadLevelEvent;
	}
	
	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void HandleonStartLoadLevelEvent (string name)
	{

		_container.SetActive(true);
		screenLoad.ShowLoadingScene();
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
		// Logs the progress value after each short wait until the async load reports done.
		while(!asyncOp.isDone)
		{
			Debug.LogWarning("Progress : " + asyncOp.progress);
			yield return new WaitForSeconds(0.0001f);
		}
		yield return asyncOp;

		yield return new WaitForSeconds(0.5f);

		// LOADING_FINISH is raised while the frame is still visible, and only then is the overlay
		// hidden and removed.
		EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.LOADING_FINISH);
		_container.SetActive(false);
		Destroy(gameObject);
	}
}
