// Stands in for PigeonCoopToolkit's Better Trails base component.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    public abstract class TrailRenderer_Base : MonoBehaviour
    {
        // Whether the trail lays down new points as its object moves.
        public bool Emit = true;
    }
}
