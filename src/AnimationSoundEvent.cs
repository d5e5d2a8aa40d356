/*
 * Plays the chosen MasterAudio sound group on request, skipping an empty name or the "[None]"
 * placeholder.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class AnimationSoundEvent : MonoBehaviour {
    [SerializeField]
    [SoundGroup]
    private string sfx = "[None]";

    public void PlaySound() {
        if (!string.IsNullOrEmpty(sfx) && sfx != "[None]") {
            MasterAudio.PlaySound(sfx);
        }
    }
}
