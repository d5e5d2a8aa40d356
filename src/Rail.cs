using System;

/// <summary>
/// One lane units walk along; Position is its world y.
/// </summary>
[Serializable]
public class Rail {
    public float Position;
}
