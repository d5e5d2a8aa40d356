using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// The unit's sound for each state, indexed by EUnitStates.
/// </summary>
public class UnitSound : MonoBehaviour {
    [SerializeField, SoundGroup]
    private string[] Sounds = { "[None]", "[None]", "[None]", "[None]", "[None]", "[None]" };

    public void PlaySound(EUnitStates state) {
        MasterAudio.PlaySound(Sounds[(int)state]);
    }
}
