/*
 * On each enable, switches the referenced event system object off and on, then toggles it eight
 * more times at 0.2 second steps, ending active after about 1.6 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResetEventSystem : MonoBehaviour {

    public GameObject _eventSystem;

	// Use this for initialization
	void Start () {
		

	}
	
	void OnEnable()
	{

        _eventSystem.SetActive(false);
        _eventSystem.SetActive(true);
        StartCoroutine(PerformResetEventSystem());

	}

    IEnumerator PerformResetEventSystem()
    {
        
        // WaitForSeconds uses scaled time, so with time scale 0 the sequence stalls; deactivating
        // this object stops the coroutine, possibly with the event system left inactive.
        yield return new WaitForSeconds(0.2f);
        _eventSystem.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        _eventSystem.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        _eventSystem.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        _eventSystem.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        _eventSystem.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        _eventSystem.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        _eventSystem.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        _eventSystem.SetActive(true);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
