using UnityEngine;

/// <summary>
/// Something the player's basic attack may aim at.
/// </summary>
public class Targetable : MonoBehaviour {
    [SerializeField]
    private Damagable DamagableRef;

    // The last swipe gesture that queued this target (PlayerInput.ExecuteSwipe).
    [HideInInspector]
    public int Gesture = -1;

    public Damagable Damagable {
        get { return DamagableRef; }
    }

    public virtual bool IsDead {
        get { return DamagableRef.IsDead; }
    }
}
