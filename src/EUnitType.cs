/// <summary>
/// An ordinary unit, or one of two sizes of boss.
/// </summary>
public enum EUnitType {
    Normal,
    MiniBoss,
    MegaBoss
}
