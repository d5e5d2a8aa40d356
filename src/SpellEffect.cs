/// <summary>
/// A pooled effect of a spell (or of dynamite) that acts with a power over a scaled reach.
/// </summary>
public class SpellEffect : Fx {
    protected float power;
    protected float scale;

    public void Setup(float powerNew, float scaleNew) {
        power = powerNew;
        scale = scaleNew;
    }
}
