/*
 * Each time the object is enabled, it snaps back to the local position captured in Awake and
 * starts an iTween MoveBy with the inspector's amount, time, loop and ease. Disabling stops its
 * tweens, so each enable restarts from the same place.
 */
using UnityEngine;

public class MoveByObject : MonoBehaviour {
    public Vector3 bounceDistance;
    public float bounceTime;
    public iTween.EaseType easeType;
    public iTween.LoopType loopType;

    private GameObject myGameObject;
    private Transform myTransform;
    private Vector3 initialPosition;

    private void Awake()
    {
        myGameObject = gameObject;
        myTransform = transform;
        initialPosition = myTransform.localPosition;
    }

    private void OnEnable()
    {
        myTransform.localPosition = initialPosition;
        Bounce();
    }

    private void OnDisable()
    {
        iTween.Stop(myGameObject);
    }

    private void Bounce()
    {
        iTween.MoveBy(myGameObject, iTween.Hash("amount", bounceDistance, "time", bounceTime, "looptype", loopType, "easetype", easeType));
    }
}
