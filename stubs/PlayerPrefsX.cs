// Stand-in for the community PlayerPrefsX helper: bools kept as PlayerPrefs ints.
using UnityEngine;

public class PlayerPrefsX
{
	public static void SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); }
	public static bool GetBool(string name) => PlayerPrefs.GetInt(name) == 1;
}
