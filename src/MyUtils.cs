using UnityEngine;

/// <summary>
/// Saved flags, kept in PlayerPrefs as 1 or 0 so they last between scenes and sessions.
/// </summary>
public static class MyUtils
{
	public static bool GetBool (string key)
	{
		return PlayerPrefs.GetInt (key, 0) == 1;
	}

	public static void SetBool (string key, bool value)
	{
		PlayerPrefs.SetInt (key, value ? 1 : 0);
	}
}
