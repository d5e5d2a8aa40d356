/*
 * Finds a prefab by key with a linear scan over a list serialized for the inspector; the first
 * matching entry wins, and an unknown key gives null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Maps a key to a content prefab.
/// </summary>
[Serializable]
public class PrefabDictionary
{
    [Serializable]
    public class Entry
    {
        public string Key;
        public GameObject Prefab;
    }

    [SerializeField]
    private List<Entry> entries = new List<Entry>();

    public GameObject GetEntry(string key)
    {
        foreach (Entry entry in entries)
        {
            if (entry.Key == key)
            {
                return entry.Prefab;
            }
        }
        return null;
    }
}
