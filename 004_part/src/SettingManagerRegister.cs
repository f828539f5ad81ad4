/*
 * Hands PlayerPrefs storage calls to SettingManager and PlayerDataManager as delegates, with bools
 * kept as 0 or 1 ints; only SettingManager also gets the language code.
 */
using UnityEngine;

public class SettingManagerRegister
{
    public static void Register()
    {
        SettingManager.Instance.Register(PlayerPrefs.SetInt, PlayerPrefs.SetFloat, PlayerPrefs.SetString, SetBool,
                                         PlayerPrefs.GetInt, PlayerPrefs.GetFloat, PlayerPrefs.GetString, GetBool,
                                         PlayerPrefs.HasKey, GetCurrentLange);
        PlayerDataManager.Instance.Register(PlayerPrefs.SetInt, PlayerPrefs.SetFloat, PlayerPrefs.SetString, SetBool,
                                            PlayerPrefs.GetInt, PlayerPrefs.GetFloat, PlayerPrefs.GetString, GetBool,
                                            PlayerPrefs.HasKey);
    }
    public static void SetBool(string key, bool b)
    {
        PlayerPrefs.SetInt(key, b ? 1 : 0);
    }

    public static bool GetBool(string key)
    {
        // Any nonzero int reads as true; a missing key gives GetInt's default 0, so false.
        return PlayerPrefs.GetInt(key) != 0;
    }
    public static string GetCurrentLange()
    {
        // Always returns this fixed code, whatever the device language.
        return "zh_CN";
    }
}
