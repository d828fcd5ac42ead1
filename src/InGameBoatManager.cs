/*
 * Loads and places the player's boat for the current scene. Start builds a Resources path from the
 * location id and the boat level stored in BoatInventory. It then pools the prefab, spawns one
 * boat, marks it in-game and parents it under the container. Outside the Town scene,
 * SetBoatPosition also moves the two NPC transforms to spots that suit that boat level.
 */
using UnityEngine;

public class InGameBoatManager : MonoBehaviour {

    const string _BOATPATH = "Assets/Boats/Boat_";

    BoatClass _boatPrefab;
    public Transform _boatContainer;

    Vector3 _spawnPos = new Vector3(-1.5f, 0.224f, 0f);

    int _locId = 1;
    int _boatLevel = 1;

    public Transform _npc1;
    public Transform _npc2;

    public bool _isInTown;

    void OnEnable ()
    {
    }

    void OnDisable ()
    {
    }

    void Start ()
    {
        _boatLevel = BoatInventory.Instance.items.boatLevel;
        // The ids are joined without a separator: location 1 and level 3 give
        // "Assets/Boats/Boat_13". _locId starts at 1 and nothing in this class changes it.
        string _prefabDirectory = _BOATPATH + _locId.ToString() + _boatLevel.ToString();
        // Resources.Load returns null when no asset sits at that path, and the GetComponent call
        // then throws.
        _boatPrefab = Resources.Load<GameObject>(_prefabDirectory).GetComponent<BoatClass>();
        _boatPrefab.CreatePool();
        SetBoatPosition(_boatLevel);
        BoatClass boat = _boatPrefab.Spawn(_spawnPos);
        boat.SetAsIngame();
        boat.transform.parent = _boatContainer;
        // Setting localPosition after reparenting makes _spawnPos relative to the container rather
        // than to world space.
        boat.transform.localPosition = _spawnPos;
        
        if (Application.loadedLevelName == "Town")
            boat.transform.localScale = new Vector3(1, 1, 1);
    }

    void SetBoatPosition (int lvl)
    {
        if (Application.loadedLevelName == "Town")
            return;

        // Levels 1 and 2, and any level above 6, leave the NPCs where they are; levels 3 to 6
        // overwrite only the listed axes of each NPC's local position.
        switch (lvl)
        {
            case 1:
                
                break;
            case 2:

                break;
            case 3:
                Vector3 pos = _npc2.localPosition;
                pos.y = 2.47f;
                _npc2.localPosition = pos;
                break;
            case 4:
                pos = _npc1.localPosition;
                pos.x = 0f;
                pos.y = 1.72f;
                _npc1.localPosition = pos;
                pos = _npc2.localPosition;
                pos.x = -3.36f;
                pos.y = 2.63f;
                _npc2.localPosition = pos;
                break;
            case 5:
                pos = _npc2.localPosition;
                pos.x = -3.14f;
                pos.y = 2.97f;
                pos.z = -0.48f;
                _npc2.localPosition = pos;
                pos = _npc1.localPosition;
                pos.y = 1.76f;
                _npc1.localPosition = pos;
                break;
            case 6:
                pos = _npc2.localPosition;
                pos.x = -3.13f;
                pos.y = 1.53f;
                pos.z = 0f;
                _npc2.localPosition = pos;
                pos = _npc1.localPosition;
                pos.y = 1.76f;
                _npc1.localPosition = pos;
                break;
        }
    }

    void Update ()
    {

    }
}
