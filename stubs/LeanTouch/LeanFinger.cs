// Stands in for Lean Touch's LeanFinger: one finger on the screen.
using UnityEngine;

namespace Lean
{
    public class LeanFinger
    {
        // The touch's fingerId.
        public int Index;
        // Seconds since the finger went down.
        public float Age;
        public bool Set, LastSet, HeldSet;
        public Vector2 StartScreenPosition, LastScreenPosition, ScreenPosition;

        public bool Down => Set && !LastSet;
        public bool Up => !Set && LastSet;

        public Vector2 DeltaScreenPosition => ScreenPosition - LastScreenPosition;
        public Vector2 ScaledDeltaScreenPosition => DeltaScreenPosition * LeanTouch.ScalingFactor;
        public float ScaledTotalDeltaMagnitude => (ScreenPosition - StartScreenPosition).magnitude * LeanTouch.ScalingFactor;

        public Vector3 GetWorldPosition(float distance, Camera camera = null)
        {
            if (camera == null) camera = Camera.main;
            return camera.ScreenToWorldPoint(new Vector3(ScreenPosition.x, ScreenPosition.y, distance));
        }
    }
}
