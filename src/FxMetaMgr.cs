using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One FxMgr per effect type, made on first use from the prefab of that type.
/// </summary>
public class FxMetaMgr : GlobalBehaviour<FxMetaMgr> {
    [SerializeField]
    private Fx[] Prefabs;

    private readonly Dictionary<Type, FxMgr> pools = new Dictionary<Type, FxMgr>();

    private void Awake() {
        InitInstance();
    }

    public FxMgr GetAndAddPool<T>() where T : Fx {
        FxMgr mgr;
        if (!pools.TryGetValue(typeof(T), out mgr)) {
            mgr = new GameObject(typeof(T).Name).AddComponent<FxMgr>();
            mgr.transform.SetParent(transform, false);
            mgr.Init(Array.Find(Prefabs, p => p.GetType() == typeof(T)));
            pools.Add(typeof(T), mgr);
        }
        return mgr;
    }
}
