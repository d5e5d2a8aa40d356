using UnityEngine;

/// <summary>
/// Casts one spell at a world position (Vector3.zero for spells that aren't placed).
/// </summary>
public abstract class SpellCastBase : MonoBehaviour {
    public abstract void Cast(Vector3 pos, float power);
}
