/*
 * Moves one trail effect per finger to where that finger is dragged, for finger ids up to
 * MaxFingers. Start caches each trail's Transform, so OnDragged relies on Start having run. A
 * trail follows the finger only while its component is enabled, which Enable and Disable switch
 * per id.
 */
using UnityEngine;

public class FingerTrails : MonoBehaviour {

    public readonly static int MaxFingers = 5;

    public bool IsAnyEnabled {
        get {
            for (int i = 0; i < MaxFingers; i++) {
                if (trails[i].enabled) {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Needs MaxFingers entries assigned, because Start and IsAnyEnabled index every slot.
    /// </summary>
    [SerializeField] private FxFingerTrail[] trails = new FxFingerTrail[MaxFingers];
    private Transform[] trailsTr = new Transform[MaxFingers];

    void Start()
    {
        for (int i = 0; i < MaxFingers; i++) {
            trailsTr[i] = trails[i].transform;
        }
    }

    public void Enable(int fingerId) {
        // Ids at or above MaxFingers are ignored here and in the other per-finger methods.
        if (fingerId >= MaxFingers) return;
        trails[fingerId].enabled = true;
    }

    public void Disable(int fingerId)
    {
        if (fingerId >= MaxFingers) return;
        trails[fingerId].enabled = false;
    }

    public bool IsEnabled(int fingerId)
    {
        if (fingerId >= MaxFingers) return false;
        return trails[fingerId].enabled; 
    }

    public void OnDragged(int fingerId, Vector3 pos)
    {
        if (fingerId >= MaxFingers) return;
        
        if (trails[fingerId].enabled) {
            // Only x and y come from the finger; the trail keeps its current z.
            trailsTr[fingerId].position = pos.WithZ(trailsTr[fingerId].position.z);
        }
    }
}
