/*
 * Plays an alert, then blinks the mesh on and off every 0.1 seconds for as long as the object
 * stays active.
 */
using UnityEngine;
using System.Collections;

public class WarningTentionClass : MonoBehaviour {

	private MeshRenderer _mr;
	private int i = 1;

	void Start() {

	}

	void OnEnable() {
		AudioManager.PlaySound("sfxAlert");
		StartCoroutine(BlinkRoutine());
	}

	void OnDisable() {
		StopCoroutine("BlinkRoutine");
	}

	void Awake() {
		_mr = GetComponent<MeshRenderer>();
	}

	IEnumerator BlinkRoutine() {
		while(gameObject.activeInHierarchy == true) {
			// i keeps its value across enables, so a new run may begin in either phase.
			if(i % 2 == 0)
			{
				_mr.enabled = false;
			}
			else
			{
				_mr.enabled = true;
			}
			i += 1;
			yield return new WaitForSeconds(0.1f);
		}
	}

	void Update () {

	}
}
