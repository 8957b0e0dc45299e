using UnityEngine;

namespace Crystal
{
    /// <summary> Plays the clip of the AudioSource on its object as a sound effect. </summary>
    public class AudioNode : MonoBehaviour
    {
        public void Play()
        {
            AudioSource source = GetComponent<AudioSource>();
            AudioWrap.Play(AudCat.Sfx, source, source.clip);
        }
    }
}
