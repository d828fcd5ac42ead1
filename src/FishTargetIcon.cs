/*
 * Keeps an icon at a target transform's position plus an offset; with no target the icon stays
 * where it is.
 */
using UnityEngine;

public class FishTargetIcon : MonoBehaviour {

    public Transform _fish;
    public Vector3 _offset = Vector3.zero;

    void Update()
    {
        if (_fish != null)
        {
            transform.position = _fish.position + _offset;
        }
    }
}
