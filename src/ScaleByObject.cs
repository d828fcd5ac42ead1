/*
 * On enable, restores the local scale captured in Awake and starts an iTween ScaleBy with the
 * inspector's amount, time, loop and ease. Disabling stops the tweens, so every enable scales from
 * the same starting size.
 */
using UnityEngine;

public class ScaleByObject : MonoBehaviour {
    public Vector3 bounceDistance;
    public float bounceTime;
    public iTween.EaseType easeType;
    public iTween.LoopType loopType;
    
    private GameObject myGameObject;
    private Transform myTransform;
    private Vector3 initialScale;
    
    private void Awake()
    {
        myGameObject = gameObject;
        myTransform = transform;
        initialScale = myTransform.localScale;
    }
    
    private void OnEnable()
    {
        myTransform.localScale = initialScale;
        Bounce();
    }
    
    private void OnDisable()
    {
        iTween.Stop(myGameObject);
    }
    
    private void Bounce()
    {
        iTween.ScaleBy(myGameObject, iTween.Hash("amount", bounceDistance, "time", bounceTime, "looptype", loopType, "easetype", easeType));
    }
}
