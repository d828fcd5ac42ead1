/*
 * Keeps one scene-surviving instance reachable through Instance; any later copy destroys its own
 * game object in Awake.
 */
using UnityEngine;

public class DataModelSingleton : MonoBehaviour {

	private static DataModelSingleton _instance;
	public static DataModelSingleton Instance
	{
		get
		{
			return _instance;
		}
	}

	// Use this for initialization
	void Awake () {
	
		if (Instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
	}
}
