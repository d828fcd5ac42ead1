/*
 * Holds the fishing line endpoints and depth settings, and exposes the last-awoken instance
 * through Instance. _depths is a fixed table of six positions at z -10, with y going from 0 down
 * to -300.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    public Transform _startFishingPoleLine;
    public Transform _endFishingPoleLine;

    public int _depthCount = 1;
    public int _currentDepth;

    private static PlayerInput _instance;

    Vector3[] _depths = new Vector3[6]
    {
        new Vector3(0, 0, -10),
        new Vector3(0, -90, -10),
        new Vector3(0, -150, -10),
        new Vector3(0, -200, -10),
        new Vector3(0, -250, -10),
        new Vector3(0, -300, -10)
    };


    public static PlayerInput Instance
    {
        get { return _instance; }
    }

    // Use this for initialization
    void Awake ()
    {
        _instance = this;
	}
}
