using UnityEngine;

/// <summary>
/// Shows the current tutorial progression state as text.
/// </summary>
public class debugTutorial : MonoBehaviour {
	public tk2dTextMesh _text;

	// Use this for initialization
	void Start () {
		_text.text = "Tutorial State = "+PlayerProgressionData.Instance.EventProgressionState;
		_text.Commit();
	}
	
	// Update is called once per frame
	void Update () {
		// Rewritten and committed every frame so changes to the state show at once.
		_text.text = "Tutorial State = "+PlayerProgressionData.Instance.EventProgressionState;
		_text.Commit();
	}
}
