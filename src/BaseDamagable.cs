using UnityEngine;

/// <summary>
/// The player's base, on Layers.Base: aliens stop at it and attack it. Its health comes from the
/// ShieldLevel skill; once broken it lets them through to the base edge.
/// </summary>
public class BaseDamagable : Damagable {
    [SerializeField]
    private Collider2D ColliderRef;
    [SerializeField]
    private SpriteRenderer SpriteRef;
    [SerializeField]
    private Sprite SpriteBroken;
    [SerializeField]
    private Transform HeadRef;

    private void Start() {
        Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
        HealthMax = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef.GetValue(SkillsData.ESkill.ShieldHp, profile.ShieldLevel.Value);
        Health = HealthMax;
        GetHpBar(HeadRef);
    }

    public override void Die() {
        base.Die();
        // The aliens touching it hear the trigger exit and walk on.
        ColliderRef.enabled = false;
        SpriteRef.sprite = SpriteBroken;
    }
}
