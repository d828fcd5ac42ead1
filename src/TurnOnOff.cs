/*
 * While enabled, tweens a value from 0 to 1 over bounceTime, switching myGameObject off during the
 * first half and on during the second; disabling stops the tween.
 */
using UnityEngine;

public class TurnOnOff : MonoBehaviour
{

    public float bounceTime;
    public iTween.EaseType easeType;
    public iTween.LoopType loopType;

    public GameObject myGameObject;

    private Transform myTransform;

    private void Awake()
    {
        myTransform = transform;

    }

    private void OnEnable()
    {
        Debug.Log("Running Bounce from enable");
        Bounce();
    }

    private void OnDisable()
    {
        iTween.Stop(gameObject);
    }

    private void Bounce()
    {
        Debug.Log("Bounce gameobject");
        // iTween calls ChangeGameObject by name on this object at each update, so renaming the
        // method breaks the tween.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", bounceTime, "onupdate", "ChangeGameObject", "onupdatetarget", gameObject));
    }

    public void ChangeGameObject(float value)
    {
        Debug.Log("Value now " + value);
        bool active;
        // A value of 0.49 hides the target, and 0.5 shows it.
        if (value < 0.5)
        {
            active = false;
        } else
        {
            active = true;
        }

        myGameObject.SetActive(active);
    }
}
