/*
 * Empty component with no fields; its Start and Update do nothing.
 */
using UnityEngine;

public class FishingLineClass : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
