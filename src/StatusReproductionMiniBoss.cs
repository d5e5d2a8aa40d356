/// <summary>
/// The mini boss spawns aliens beside it now and then (its prefab sets fewer, less often).
/// </summary>
public class StatusReproductionMiniBoss : StatusReproductionBoss {
}
