using UnityEngine;

public class QTAClass : MonoBehaviour {

	/// <summary>
	/// Fixed at 4; no code here changes it.
	/// </summary>
	int _difficulity = 4;

	// Use this for initialization
	void Start () {
	
	}

	public int getDifficulity 
	{
		get 
		{
			return _difficulity;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
