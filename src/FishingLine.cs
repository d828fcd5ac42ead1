/*
 * During battle, pins the fishing line's break point to the hooked fish's mouth and turns it to
 * face the line's start point. This runs in LateUpdate, after movement for the frame.
 */
using UnityEngine;

public class FishingLine : MonoBehaviour {

    public Transform _lineBreak;
    public Transform _startLine;

    Transform _target;

    Quaternion _lookRotation;
    Vector3 _direction;
    public float _fixDegree = -90;

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Start()
    {
    }

    void LateUpdate()
    {
        if (FishManager.FishTarget != null && BattleSystem._isBattleMode)
        {
            TrackTarget();
        }
        else
        {
        }
    }

    void angleBetween(Vector3 a, Vector3 b)
    {
    }
    void TrackTarget ()
    {
        _target = FishManager.FishTarget._mouth;
        // This object keeps the start point's depth, while the break point is forced to z = -5.
        transform.position = new Vector3(_target.position.x, _target.position.y, _startLine.position.z);
        _lineBreak.position = new Vector3(_target.position.x, _target.position.y, -5);


        float xDiff = _startLine.position.y -_lineBreak.position.y;
        float yDiff = _startLine.position.x -_lineBreak.position.x;
        // Atan2 gets the y difference and then the x difference, giving the angle of the vector
        // from the break point to the start. If the start is straight above, that is 90 degrees,
        // and the default _fixDegree of -90 leaves a rotation of 0.
        float atanInRadians = Mathf.Atan2(xDiff, yDiff);
        float atanInDegrees = atanInRadians * 180 / 3.1415927f;
        _lineBreak.rotation = Quaternion.Euler(new Vector3(0, 0, atanInDegrees + _fixDegree));
    }
}
