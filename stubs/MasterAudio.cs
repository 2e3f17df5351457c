// Stand-in for Master Audio (DarkTonic.MasterAudio): a played sound is reported, silent at volume 0.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        static MasterAudio()
        {
            Engine.OnReset += () => MasterVolumeLevel = 1f;
        }

        public static float MasterVolumeLevel { get; set; } = 1f;

        public static bool PlaySoundAndForget(string sType)
        {
            if (MasterVolumeLevel <= 0f) return false;
            Debug.Log("Sound: " + sType);
            return true;
        }
    }
}
