using System.Collections.Generic;
using PigeonCoopToolkit.Effects.Trails;

/// <summary>
/// Holds the trails registered with it.
/// </summary>
public class TrailMgr : GlobalBehaviour<TrailMgr>
{
    private readonly List<TrailRenderer_Base> trails = new List<TrailRenderer_Base>();

    public void RegisterTrail(TrailRenderer_Base trail)
    {
        trails.Add(trail);
    }
}
