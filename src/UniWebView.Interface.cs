/*
 * Two-value enum for portrait and landscape orientation, numbered zero and one.
 */
using UnityEngine;

public enum UniWebViewOrientation {

	Portrait,
	LandScape

}
