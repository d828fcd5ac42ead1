/*
 * Counts the reports from its rhythm buttons: each CheckWeight call takes one from _weight, and
 * when three calls have arrived the game ends with result 1 and the object is destroyed. ForceFail
 * ends it with result 0 after 0.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class QTA_Rythm_Tap : MonoBehaviour
{
    private int _weight = 3;

    // Use this for initialization
    void Start()
    {

    }

    IEnumerator FinishQTA()
    {
        yield return new WaitForSeconds(0.5f);
        EventManager.EndQTAMiniGameMethod(0);
        Destroy(this.gameObject);
    }

    public void ForceFail()
    {
        StartCoroutine(FinishQTA());
    }

    public void CheckWeight()
    {
        _weight--;

        if (_weight <= 0)
        {
            EventManager.EndQTAMiniGameMethod(1);
            Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
