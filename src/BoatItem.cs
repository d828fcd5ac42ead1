/*
 * Boat list entry: Start reads its number from the GameObject name and fetches that boat's record
 * from BoatModel, and MyId exposes that number.
 */
using System;
using UnityEngine;

public class BoatItem : MonoBehaviour
{
    private tk2dSprite sprite;

    public bool isSelected;
    private BoatModel.BoatStructure item;

    private int myId;

    public event BoatItemHandler onItemPressedUpEvent;

    public delegate void BoatItemHandler(BoatItem rodItem);

    private void Awake()
    {
        sprite = GetComponent<tk2dSprite>();
    }

    private void Start()
    {
        // Names are expected as "boat" plus digits, e.g. "boat3" gives 3; any other text makes
        // int.Parse throw.
        myId = int.Parse(name.Replace("boat", string.Empty));
        item = BoatModel.Instance.GetBoatData(myId);
    }

    public int MyId
    {
        get
        {
            return myId;
        }
    }

    private void RenderDetails()
    {
        if (isSelected)
        {

        }
    }
}
