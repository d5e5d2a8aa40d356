// Stand-in for UnityEngine.PlayerPrefs: kept in prefs.json in the save folder (GAME_SAVE, else save/),
// written through on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

public static class PlayerPrefs
{
    static readonly Dictionary<string, object> data = new Dictionary<string, object>();
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true };

    static PlayerPrefs() { Load(); }

    internal static string Folder
    {
        get { var s = Environment.GetEnvironmentVariable("GAME_SAVE"); return Path.GetFullPath(string.IsNullOrEmpty(s) ? "save" : s); }
    }
    static string FilePath => Path.Combine(Folder, "prefs.json");

    // The file holds {"int": {...}, "string": {...}}.
    internal static void Load()
    {
        data.Clear();
        if (!File.Exists(FilePath)) return;
        using var doc = JsonDocument.Parse(File.ReadAllText(FilePath));
        foreach (var kind in doc.RootElement.EnumerateObject())
            foreach (var p in kind.Value.EnumerateObject())
                data[p.Name] = kind.Name == "int" ? p.Value.GetInt32() : (object)p.Value.GetString();
    }

    public static void Save()
    {
        var o = new Dictionary<string, SortedDictionary<string, object>>
        {
            ["int"] = new SortedDictionary<string, object>(), ["string"] = new SortedDictionary<string, object>()
        };
        foreach (var kv in data) o[kv.Value is int ? "int" : "string"][kv.Key] = kv.Value;
        Directory.CreateDirectory(Folder);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(o, options));
    }

    /// <summary>
    /// Every change is written to disk at once; Unity keeps changes in memory until Save is called
    /// or the application quits.
    /// </summary>
    static void Set(string key, object value) { data[key] = value; Save(); }
    public static void SetInt(string key, int value) { Set(key, value); }
    public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public static void SetString(string key, string value) { Set(key, value); }
    public static string GetString(string key, string defaultValue = "") => data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    public static bool HasKey(string key) => data.ContainsKey(key);
    public static void DeleteKey(string key) { if (data.Remove(key)) Save(); }
}
