/*
 * Floats a "Level N" label over a target transform at a fixed offset; SetTarget sets both, and
 * Commit pushes the new text to the mesh.
 */
using UnityEngine;

public class FishLevelIndicator : MonoBehaviour {

    public Transform _fish;
    public tk2dTextMesh _text;
    public Vector3 _offset = Vector3.zero;

    public void SetTarget (Transform obj, int level)
    {
        _fish = obj;
        _text.text = "Level " + level;
        _text.Commit();
    }

    void Update()
    {
        if (_fish != null)
        {
            transform.position = _fish.position + _offset;
        }
    }
}
