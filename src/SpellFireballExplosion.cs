/// <summary>
/// The fireball's (and dynamite's) explosion: damages the aliens within its reach.
/// </summary>
public class SpellFireballExplosion : SpellEffect {
    public override void OnSpawned() {
        throw new System.NotImplementedException();
    }
}
