// Stands in for PigeonCoopToolkit's Better Trails plain trail.
namespace PigeonCoopToolkit.Effects.Trails
{
    public class Trail : TrailRenderer_Base
    {
    }
}
