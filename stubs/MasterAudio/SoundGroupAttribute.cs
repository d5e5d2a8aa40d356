// Stands in for Master Audio's [SoundGroup] inspector attribute (marks a string field as a sound group name).
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class SoundGroupAttribute : PropertyAttribute
    {
    }
}
