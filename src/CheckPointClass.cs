/*
 * Trigger on a walking route: when an NPCClass2 or a cat enters it, one entry of nextChkPoint is
 * picked at random and handed over as that walker's next destination.
 */
using UnityEngine;

public class CheckPointClass : MonoBehaviour {

    public Transform[] nextChkPoint;
    void OnTriggerEnter2D(Collider2D collision)
    {
        
        // Integer Range excludes the upper bound, so every index can be picked; the array must
        // hold at least one entry. The same pick goes to both component types.
        int randChkPoint = Random.Range(0, nextChkPoint.Length);

        

        if (collision.GetComponent<NPCClass2>() != null)
        {
            NPCClass2 _temp = collision.GetComponent<NPCClass2>();
            _temp.SetDestination(nextChkPoint[randChkPoint]);   
        }

        if (collision.GetComponent<CatAnimationController>() != null)
        {
            CatAnimationController temp = collision.GetComponent<CatAnimationController>();
            temp.SetDestionation(nextChkPoint[randChkPoint]); 
        }
    }

    void MoveToDest(int dest)
    {
        
    }
}
