/*
 * Draws an immediate-mode debug panel that shows each plain value beside its Secure counterpart,
 * with buttons that change both the same way so their behaviour can be compared. OnGUI calls the
 * four sections in order on every GUI event Unity raises, and GUILayout stacks them vertically.
 * The field values live only in this component. The prefs section reads persistent storage on
 * every pass and writes to it only when a button is clicked.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
	int unSecuredInteger = 500;
	SecureInt securedInteger = 600;
	
	float unSecuredFloat = 1.5f;
	SecureFloat securedFloat = 2.5f;
	
	string unSecuredString = "unsecuredString";
	SecureString securedString = "secureString";
	
	void OnGUI()
	{
		// Leaves a 32-pixel gap above the first section.
		GUILayout.Space(32);
		
		TestSecureInt();
		TestSecureFloat();
		TestSecureString();
		TestSecurePrefs();
	}
	
	private void TestSecureInt()
	{
		GUILayout.Label("unSecuredInteger: " + unSecuredInteger);
		if( GUILayout.Button("unSecuredInteger++") )
			unSecuredInteger++;
		
		GUILayout.Space(16);
		// The explicit cast reads the wrapped value back so it can be displayed.
		GUILayout.Label("securedInteger: " + (int)securedInteger);
		if( GUILayout.Button("securedInteger++") )
			securedInteger++;
		
		GUILayout.Space(32);
	}
	
	private void TestSecureFloat()
	{
		GUILayout.Label("unSecuredFloat: " + unSecuredFloat);
		if( GUILayout.Button("unSecuredFloat++") )
			unSecuredFloat += 0.1f;
		
		GUILayout.Space(16);
		GUILayout.Label("securedFloat: " + (float)securedFloat);
		if( GUILayout.Button("securedFloat++") )
			securedFloat += 0.1f;
		
		GUILayout.Space(32);
	}
	
	private void TestSecureString()
	{
		GUILayout.Label("unSecuredString: " + unSecuredString);
		if( GUILayout.Button("unSecuredString++") )
			unSecuredString += "1";
		
		GUILayout.Space(16);
		GUILayout.Label("securedString: " + (string)securedString);
		if( GUILayout.Button("securedString++") )
			securedString += "1";
		
		GUILayout.Space(32);
	}
	
	private void TestSecurePrefs()
	{
		// PlayerPrefs
		string unSecuredPrefsString = PlayerPrefs.GetString("unSecuredPrefsString");
		GUILayout.Label("unSecuredPrefsString: " + unSecuredPrefsString);
		if( GUILayout.Button("unSecuredPrefsString++") )
		{
			// Appends on click and saves at once, so the next GUI pass reads the longer string
			// back from PlayerPrefs.
			unSecuredPrefsString += "+";
			PlayerPrefs.SetString("unSecuredPrefsString", unSecuredPrefsString);
		}
		
		GUILayout.Space(16);
		
		//SecurePrefs
		string securedPrefsString = (string)SecurePrefs.GetString("securedPrefsString");
		GUILayout.Label("securedPrefsString: " + securedPrefsString);
		if( GUILayout.Button("securedPrefsString++") )
		{
			securedPrefsString += "+";
			// Saved through SecurePrefs, so the next pass reads it back through the cast above.
			SecurePrefs.SetString("securedPrefsString", securedPrefsString);
		}
		
		GUILayout.Space(32);
	}
}
