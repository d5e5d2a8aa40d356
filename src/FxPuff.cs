/// <summary>
/// The puff of a broken obstacle; plays once, then goes back to its pool.
/// </summary>
public class FxPuff : Fx {
    public override void OnSpawned() {
        throw new System.NotImplementedException();
    }
}
