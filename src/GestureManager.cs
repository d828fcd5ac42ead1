/*
 * Spawns pooled gesture animations. Awake registers the static Instance and creates a pool for
 * each GestureObject. SpawnGesture maps a gesture type to one of them and ignores every type
 * except the thumb-up compliment.
 */
using UnityEngine;

public class GestureManager : MonoBehaviour {

    public enum GESTURE_TYPE {
        GESTURE_TOUCH,
        GESTURE_TAP,
        GESTURE_HOLD,
        GESTURE_RELEASE,
        GESTURE_COMPLIMENT_THUMB_UP,
        GESTURE_SWIPE_UP,
        GESTURE_SWIPE_DOWN,
        GESTURE_SWIPE_LEFT,
        GESTURE_SWIPE_RIGHT
    };

    public GestureObject[] _gestures;
    public Transform _UICamera;

    void Awake ()
    {
        _instance = this;
        for (int i = 0; i < _gestures.Length; i++)
        {
            _gestures[i].CreatePool();
        }
    }
    

    static GestureManager _instance;
    public static GestureManager Instance {
        get { return _instance; }
    }
    public void SpawnGesture (GestureManager.GESTURE_TYPE type, Vector3 vpos)
    {
        switch (type)
        {
            case GESTURE_TYPE.GESTURE_COMPLIMENT_THUMB_UP:
                // Uses the fifth entry, so _gestures needs at least five items; subtracting
                // Vector3.back moves the spawn one unit along +z from the UI camera.
                _gestures[4].Spawn(_UICamera.position - Vector3.back * 1f);
                break;
            default:
                break;
        }
    }
}
