/*
 * Registers the referenced trail renderer with the global trail manager on start; Reset fills that
 * reference from the same object.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

internal class TestTrailRegister : MonoBehaviour
{
    [SerializeField] private TrailRenderer_Base trail;

    private void Reset()
    {
        trail = GetComponent<TrailRenderer_Base>();
    }

    void Start()
    {
        GlobalBehaviour<TrailMgr>.Instance.RegisterTrail(trail);
    }

}
