/*
 * Each frame, moves this object onto the current fish target's position and hides the loading
 * circle while there is no target or battle mode is on.
 */
using UnityEngine;

public class CursorClass : MonoBehaviour
{
    Fish _target = null;
    public GameObject _indicator = null, _circleGauge = null;
    public LoadingCatch _loadCircle = null;
    public tk2dSprite _sp = null;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (FishManager.FishTarget ==null||BattleSystem._isBattleMode)
        {
            if (_loadCircle.gameObject.activeInHierarchy)
            {
                _loadCircle.gameObject.SetActive(false);
            }

            // The cursor keeps its last position rather than being hidden.
            return;
        }
        Vector3 _pos = FishManager.FishTarget.GetFish.position;

        // Depth is fixed at -5 instead of the fish's own z.
        transform.position = new Vector3(_pos.x, _pos.y, -5);
    }
}
