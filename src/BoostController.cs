/*
 * Records the item list's starting position in Awake and restores it each time the object is
 * enabled, so a scroll made during an earlier visit does not carry over.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoostController : MonoBehaviour
{
    public Transform itemParent;

    private Vector3 initPos;
    private List<BoostItem> boostItems;

    void Awake()
    {
        initPos = itemParent.transform.position;
    }

    void OnEnable()
    {
        itemParent.transform.position = initPos;
    }

    void OnDisable()
    {

    }
}
