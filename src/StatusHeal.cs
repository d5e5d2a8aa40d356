using UnityEngine;

/// <summary>
/// The heal shown on a unit healed by a healer, for a moment.
/// </summary>
public class StatusHeal : StatusEffect {
    [SerializeField]
    private float Duration = 1f;

    private void Update() {
        timer += Time.deltaTime;
        if (timer >= Duration) {
            Remove();
        }
    }
}
