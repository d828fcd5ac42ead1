/*
 * Serializable entry that pairs an id and a name with the material NPCs use as skin.
 */
using UnityEngine;

[System.Serializable]
public class NPCSpriteCollection{
    public int id;            
    public string _name;		
    public Material _mat;

}
