using UnityEngine;

/// <summary>
/// Every member returns or logs the same "not supported" message instead of an identifier.
/// </summary>
public class OpenUDID
{
		//The only point to get the OpenUDID
		public static string GetUDID() {
			return "Open UDID not supported";
		}

		public static string value() {
			return GetUDID();
		}

		//Set a delegate to receive some information about the OpenUDID
		public static void setOptOut(bool _opt_out) {
			Debug.LogWarning( "Open UDID not supported" );
		}
}
