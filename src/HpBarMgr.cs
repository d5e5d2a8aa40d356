/*
 * Reuses stacked inactive bars before cloning the prefab; Get parents a bar to a head and shows
 * it, and Recycle hides it and stacks it again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pool of health bars that Damagable shows over heads.
/// </summary>
public class HpBarMgr : GlobalBehaviour<HpBarMgr> {
    [SerializeField]
    private EnergyBar Prefab;

    private readonly Stack<EnergyBar> free = new Stack<EnergyBar>();

    private void Awake() {
        InitInstance();
    }

    public EnergyBar Get(Transform head) {
        EnergyBar bar = free.Count > 0 ? free.Pop() : Instantiate(Prefab, transform);
        bar.transform.SetParent(head, false);
        bar.gameObject.SetActive(true);
        return bar;
    }

    public void Recycle(EnergyBar bar) {
        bar.gameObject.SetActive(false);
        // Reparented here so that a head destroyed later does not take the bar with it.
        bar.transform.SetParent(transform, false);
        free.Push(bar);
    }
}
