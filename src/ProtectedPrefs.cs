using UnityEngine;

/// <summary>
/// The runner game's saved data (skin ownership, the chosen skin, coins, tallies), kept in
/// PlayerPrefs under the same keys. A missing key reads as 0.
/// </summary>
public static class ProtectedPrefs
{
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
}
