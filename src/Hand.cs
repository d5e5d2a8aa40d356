using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

/// <summary>
/// The tutorial's pointing hand: Pivot is anchored over the target, Movable is the graphic that
/// the steps animate around it, Trail is the streak it leaves.
/// </summary>
public class Hand : MonoBehaviour
{
    public RectTransform Pivot;

    public Transform Movable;

    public TrailRenderer_Base Trail;
}
