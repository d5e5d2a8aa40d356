using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's saved values, kept in PlayerPrefs. PlayerPrefs can't list its keys, so the names of
/// those written are kept, one a line, under KeyNames.
/// </summary>
public static class RSManager
{
    private const string KeyNames = "RSManager.Names";

    private static List<string> Names()
    {
        string names = PlayerPrefs.GetString(KeyNames);
        return names.Length == 0 ? new List<string>() : names.Split('\n').ToList();
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        List<string> names = Names();
        if (!names.Contains(key))
        {
            names.Add(key);
            PlayerPrefs.SetString(KeyNames, string.Join("\n", names));
        }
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
    /// Deletes every key starting with the pattern's part before its trailing '*'.
    /// </summary>
    public static void RemoveAllWithoutChecking(string pattern)
    {
        string prefix = pattern.TrimEnd('*');
        List<string> names = Names();
        foreach (string key in names.Where(k => k.StartsWith(prefix)))
        {
            PlayerPrefs.DeleteKey(key);
        }
        PlayerPrefs.SetString(KeyNames, string.Join("\n", names.Where(k => !k.StartsWith(prefix))));
        PlayerPrefs.Save();
    }
}
