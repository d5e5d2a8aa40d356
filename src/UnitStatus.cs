using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The status effects applied to a unit.
/// </summary>
public class UnitStatus : MonoBehaviour {
    private readonly List<StatusEffect> effects = new List<StatusEffect>();

    public bool IsStunned {
        get { return effects.Exists(e => e is StatusStun); }
    }

    public void Add(StatusEffect effect) {
        effects.Add(effect);
    }

    public void Remove(StatusEffect effect) {
        effects.Remove(effect);
    }

    /// <summary>
    /// Last first; an effect may take others off with it.
    /// </summary>
    public void RemoveAll() {
        while (effects.Count > 0) {
            effects[effects.Count - 1].Remove();
        }
    }
}
