/*
 * Declares an empty component that has only an empty public constructor.
 */
using UnityEngine;

public class DateUtility : MonoBehaviour
{
    public DateUtility()
    {
    }
}
