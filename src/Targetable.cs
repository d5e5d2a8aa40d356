using UnityEngine;

/// <summary>
/// Something the player's basic attack may aim at.
/// </summary>
public class Targetable : MonoBehaviour {
    [SerializeField]
    private Damagable DamagableRef;

    public virtual bool IsDead {
        get { return DamagableRef.IsDead; }
    }
}
