// Stand-in for the Unity engine (UnityEngine.TextMesh, Animator, ParticleSystem, Renderer, MeshRenderer,
// SkinnedMeshRenderer, AudioSource, UnityEngine.Rendering.ShadowCastingMode): components that keep their state;
// nothing is drawn, animated or heard.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On,
        TwoSided,
        ShadowsOnly
    }
}

namespace UnityEngine
{
    public class TextMesh : Component
    {
        [SerializeField] private string m_Text = string.Empty;

        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;
        private Dictionary<int, bool> Bools = new Dictionary<int, bool>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        /// <summary>The CRC-32 of the name, as Unity hashes parameter names.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return (int)~crc;
        }

        public void SetBool(int id, bool value)
        {
            Bools[id] = value;
        }

        public bool GetBool(int id)
        {
            return Bools.TryGetValue(id, out bool value) && value;
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public bool GetBool(string name)
        {
            return GetBool(StringToHash(name));
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private Rendering.ShadowCastingMode m_CastShadows = Rendering.ShadowCastingMode.On;

        public Rendering.ShadowCastingMode shadowCastingMode
        {
            get { return m_CastShadows; }
            set { m_CastShadows = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_audioClip;

        public AudioClip clip { get { return m_audioClip; } set { m_audioClip = value; } }

        /// <summary>True from Play or PlayOneShot until Stop: clips have no length here.</summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        /// <summary>Plays the clip; unlike Unity, the source keeps it as its clip, so the last sound stays readable.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            this.clip = clip;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
