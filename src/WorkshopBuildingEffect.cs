/*
 * Holds a reference to a tk2dUIMask; its enable handler does nothing.
 */
using UnityEngine;

public class WorkshopBuildingEffect : MonoBehaviour {

    public tk2dUIMask masking;

    void OnEnable()
    {
    }
}
