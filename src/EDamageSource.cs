/// <summary>
/// Where damage comes from; a negative amount from Heal restores health.
/// </summary>
public enum EDamageSource {
    Bullet,
    Unit,
    Spell,
    Explosion,
    Heal
}
