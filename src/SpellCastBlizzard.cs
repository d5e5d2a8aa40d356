using UnityEngine;

/// <summary>
/// Blizzard: deals the level's Damage to every alien on screen, and for its Freeze seconds its area,
/// the whole field, turns on and every alien in it walks at the Freeze timescale. The cast's power
/// has no role.
/// </summary>
public class SpellCastBlizzard : SpellCastBase, IArea {
    [SerializeField]
    private Collider2D AreaRef;
    [SerializeField]
    private SpriteRenderer SnowRef;
    [SerializeField]
    private float Freeze = 0.3f;

    private float timeLeft;

    public override void Cast(Vector3 pos, float power) {
        timeLeft = SpellValue(SpellBook.BlizzardId, true);
        float damage = SpellValue(SpellBook.BlizzardId, false);
        UnitMgr units = GlobalBehaviour<UnitMgr>.Instance;
        for (int i = units.UsedCount - 1; i >= 0; i--) {
            UnitRefs unit = units.GetUsed(i);
            if (unit.IsAlien && unit.OnScreen) {
                unit.DamagableRef.ApplyDamage(damage, EDamageSource.Spell);
            }
        }
        AreaRef.enabled = true;
        SnowRef.enabled = true;
    }

    private void Update() {
        if (timeLeft <= 0f) {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0f) {
            AreaRef.enabled = false;
            SnowRef.enabled = false;
        }
    }

    public void OnEnter(GameObject unit) {
        SetFreeze(unit, Freeze);
    }

    public void OnExit(GameObject unit) {
        SetFreeze(unit, 1f);
    }

    private void SetFreeze(GameObject unit, float timescale) {
        UnitRefs refs = unit.GetComponent<UnitRefs>();
        if (refs.IsAlien) {
            refs.CtrlRef.TimescaleFreeze = timescale;
        }
    }
}
