using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One SpellEffectMgr per spell effect type, made on first use from the prefab of that type.
/// </summary>
public class SpellEffectMetaMgr : GlobalBehaviour<SpellEffectMetaMgr> {
    [SerializeField]
    private SpellEffect[] Prefabs;

    private readonly Dictionary<Type, SpellEffectMgr> pools = new Dictionary<Type, SpellEffectMgr>();

    private void Awake() {
        InitInstance();
    }

    public SpellEffectMgr GetAndAddPool<T>() where T : SpellEffect {
        SpellEffectMgr mgr;
        if (!pools.TryGetValue(typeof(T), out mgr)) {
            mgr = new GameObject(typeof(T).Name).AddComponent<SpellEffectMgr>();
            mgr.transform.SetParent(transform, false);
            mgr.Init(Array.Find(Prefabs, p => p.GetType() == typeof(T)));
            pools.Add(typeof(T), mgr);
        }
        return mgr;
    }
}
