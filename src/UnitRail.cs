using UnityEngine;

/// <summary>
/// The rail number the unit walks on.
/// </summary>
public class UnitRail : MonoBehaviour {
    public int Rail;
}
