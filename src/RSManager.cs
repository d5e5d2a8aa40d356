using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's saved values, kept in PlayerPrefs.
/// </summary>
public static class RSManager
{
    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Deletes the key, or with a trailing '*' every key starting with what comes before it.
    /// </summary>
    public static void RemoveAllWithoutChecking(string pattern)
    {
        if (pattern.EndsWith("*"))
        {
            string prefix = pattern.Substring(0, pattern.Length - 1);
            List<string> keys = PlayerPrefs.Keys.Where(k => k.StartsWith(prefix)).ToList();
            foreach (string key in keys)
            {
                PlayerPrefs.DeleteKey(key);
            }
        }
        else
        {
            PlayerPrefs.DeleteKey(pattern);
        }
        PlayerPrefs.Save();
    }
}
