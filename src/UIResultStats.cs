/*
 * Provides two public methods whose bodies do nothing.
 */
using UnityEngine;

public class UIResultStats : MonoBehaviour
{
	public void ShowResultDetail()
	{
	}
	
	public void PlayFailedSound()
	{
	}
}
