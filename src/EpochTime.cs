/*
 * Converts between the current time and whole seconds since the Unix epoch, and maps seconds back
 * to a UTC DateTime.
 */
using UnityEngine;

using System ;

public class EpochTime : MonoBehaviour
{
    public EpochTime()
    {
    }

	public static long GetEpochTime()
	{
		// The cast to long truncates fractional seconds.
		return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds ;
	}


	public static DateTime GetHumanTime(long epochTime)
	{
			return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(epochTime);
	}
}
