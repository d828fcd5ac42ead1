// Stand-in for Puppet2D's Puppet2D_GlobalControl, written from what the game's scripts use; not the library's
// code. NPCClass.cs only declares a field of this type, so it is a plain component that does nothing.
using UnityEngine;

public class Puppet2D_GlobalControl : MonoBehaviour { }
