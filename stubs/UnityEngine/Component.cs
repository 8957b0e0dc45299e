// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): parts of a GameObject; a
// Behaviour can be enabled and disabled, a MonoBehaviour runs coroutines.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject Go;
        internal bool Awoken;
        /// <summary>OnEnable has run and OnDisable not since: the component is awake, enabled and active.</summary>
        internal bool Live;
        internal bool Started;

        public GameObject gameObject { get { return Go; } }

        public Transform transform { get { return Go.Tfm; } }

        public string tag { get { return Go.tag; } set { Go.tag = value; } }

        public T GetComponent<T>()
        {
            return Go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return Go.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool Enabled = true;

        public bool enabled
        {
            get { return Enabled; }
            set
            {
                if (Enabled == value)
                {
                    return;
                }
                Enabled = value;
                if (value && Awoken && !Destroyed && Scene.IsLive(Go))
                {
                    Scene.Wake(this);
                }
                else if (!value && Live)
                {
                    Live = false;
                    Scene.Send(this, "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine's first step now; the rest follows frame by frame (Host.Frame).</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (Destroyed || !Go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Scene.Coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            Scene.StopCoroutines(this);
        }
    }
}
