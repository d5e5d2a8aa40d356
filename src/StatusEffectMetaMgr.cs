/*
 * Hands out the status effect pool for a type. The first request makes a child object whose pool
 * uses the prefab of exactly that runtime type. Later requests reuse the cached pool, by generic
 * or Type argument alike.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One StatusEffectMgr per effect type, made on first use from the prefab of that type.
/// </summary>
public class StatusEffectMetaMgr : GlobalBehaviour<StatusEffectMetaMgr> {
    [SerializeField]
    private StatusEffect[] Prefabs;

    private readonly Dictionary<Type, StatusEffectMgr> pools = new Dictionary<Type, StatusEffectMgr>();

    private void Awake() {
        InitInstance();
    }

    public StatusEffectMgr GetAndAddPool<T>() where T : StatusEffect {
        return GetAndAddPool(typeof(T));
    }

    public StatusEffectMgr GetAndAddPool(Type type) {
        StatusEffectMgr mgr;
        if (!pools.TryGetValue(type, out mgr)) {
            mgr = new GameObject(type.Name).AddComponent<StatusEffectMgr>();
            mgr.transform.SetParent(transform, false);
            // The match is exact, so a subclass prefab such as StatusReproductionMiniBoss gets a
            // pool apart from its base.
            mgr.Init(Array.Find(Prefabs, p => p.GetType() == type));
            pools.Add(type, mgr);
        }
        return mgr;
    }
}
