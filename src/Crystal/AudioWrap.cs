using UnityEngine;

namespace Crystal
{
    public static class AudioWrap
    {
        /// <summary> Plays the clip on the source; the category names the kind of sound. </summary>
        public static void Play(AudCat cat, AudioSource source, AudioClip clip)
        {
            source.clip = clip;
            source.Play();
        }
    }
}
