using UnityEngine;

/// <summary>
/// Stops the unit for a while (an alien's stun on a friendly).
/// </summary>
public class StatusStun : StatusEffect {
    [SerializeField]
    private float Duration = 2f;

    public override void Apply(UnitRefs unit) {
        base.Apply(unit);
        unit.CtrlRef.Stop(Duration);
    }

    private void Update() {
        timer += Time.deltaTime;
        if (timer >= Duration) {
            Remove();
        }
    }
}
