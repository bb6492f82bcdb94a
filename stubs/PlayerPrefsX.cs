// Stand-in for PlayerPrefsX, the common PlayerPrefs extension script: booleans kept as 1 or 0.
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
    public static bool GetBool(string name) => PlayerPrefs.GetInt(name) == 1;
}
