// Stand-in for the "secure variables and prefs" types that Test.cs uses (SecureInt, SecureFloat, SecureString,
// SecurePrefs), written from that script's calls; not any library's code. The values are held as they are
// (no obfuscation), and SecurePrefs stores through UnityEngine.PlayerPrefs under the same key.
using UnityEngine;

public struct SecureInt
{
	readonly int _value;
	SecureInt(int value) { _value = value; }

	public static implicit operator SecureInt(int value) { return new SecureInt(value); }
	public static implicit operator int(SecureInt s) { return s._value; }
	public static SecureInt operator ++(SecureInt s) { return new SecureInt(s._value + 1); }
	public override string ToString() { return _value.ToString(); }
}

public struct SecureFloat
{
	readonly float _value;
	SecureFloat(float value) { _value = value; }

	public static implicit operator SecureFloat(float value) { return new SecureFloat(value); }
	public static implicit operator float(SecureFloat s) { return s._value; }
	public override string ToString() { return _value.ToString(); }
}

public struct SecureString
{
	readonly string _value;
	SecureString(string value) { _value = value; }

	public static implicit operator SecureString(string value) { return new SecureString(value); }
	public static implicit operator string(SecureString s) { return s._value; }
	public override string ToString() { return _value ?? ""; }
}

public static class SecurePrefs
{
	public static string GetString(string key) { return PlayerPrefs.GetString(key); }
	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
}
