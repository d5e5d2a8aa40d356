// Stands in for Master Audio (DarkTonic.MasterAudio): prints each sound that plays or stops.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        // The inspector's "no sound" choice.
        public const string NoGroupName = "[None]";

        public static void PlaySound(string sType)
        {
            if (!string.IsNullOrEmpty(sType) && sType != NoGroupName) Debug.Log("Sound play: " + sType);
        }

        public static void StopAllOfSound(string sType)
        {
            if (!string.IsNullOrEmpty(sType) && sType != NoGroupName) Debug.Log("Sound stop: " + sType);
        }
    }
}
