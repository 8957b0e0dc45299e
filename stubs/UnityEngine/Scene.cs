// Stand-in for the Unity engine (the scene and its player loop): the scene's objects in creation order, the
// lifecycle messages found by name as Unity does, and the frame (Start, Update, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        /// <summary>Scene objects (not assets, not destroyed) in creation order.</summary>
        internal static List<GameObject> Objects = new List<GameObject>();
        internal static List<Coroutine> Coroutines = new List<Coroutine>();
        /// <summary>Between Host.BeginScene and Host.EndScene: no lifecycle messages yet.</summary>
        internal static bool Loading;
        private static Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();

        internal static bool IsLive(GameObject go)
        {
            return !Loading && !go.IsAsset && !go.Destroyed && go.activeInHierarchy;
        }

        /// <summary>Calls the parameterless method of that name, private or not, declared on the type or a base.</summary>
        internal static void Send(Component c, string message)
        {
            Type type = c.GetType();
            if (!Messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                        BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                Messages[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                // As in Unity, a Start that returns IEnumerator runs as a coroutine.
                if (method.Invoke(c, null) is IEnumerator routine && c is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        /// <summary>As Unity does, an exception in a message or coroutine is logged and the loop goes on.</summary>
        internal static void LogException(Exception e)
        {
            Debug.LogError(e.ToString());
        }

        /// <summary>Awake once, then OnEnable if enabled.</summary>
        internal static void Wake(Component c)
        {
            if (!c.Awoken && !c.Destroyed)
            {
                c.Awoken = true;
                Send(c, "Awake");
            }
            if (!c.Live && !c.Destroyed && (!(c is Behaviour b) || b.Enabled) && IsLive(c.Go))
            {
                c.Live = true;
                Send(c, "OnEnable");
            }
        }

        /// <summary>Awake and OnEnable for each component of the object, then its active children (parent first).</summary>
        internal static void WakeTree(GameObject go)
        {
            foreach (Component c in go.Components.ToArray())
            {
                if (!IsLive(go))
                {
                    return;
                }
                Wake(c);
            }
            foreach (Transform child in go.Tfm.Children.ToArray())
            {
                if (IsLive(child.Go))
                {
                    WakeTree(child.Go);
                }
            }
        }

        /// <summary>OnDisable for each live component of the object and its children; their coroutines stop.</summary>
        internal static void Sleep(GameObject go)
        {
            foreach (Component c in go.Components.ToArray())
            {
                Disable(c);
            }
            foreach (Transform child in go.Tfm.Children.ToArray())
            {
                Sleep(child.Go);
            }
        }

        private static void Disable(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
            }
            if (c.Live)
            {
                c.Live = false;
                Send(c, "OnDisable");
            }
        }

        /// <summary>After a change of activity or parent: wake what became active, put to sleep what did not.</summary>
        internal static void Refresh(GameObject go)
        {
            if (Loading || go.IsAsset || go.Destroyed)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                WakeTree(go);
            }
            else
            {
                Sleep(go);
            }
        }

        internal static void MakeAsset(GameObject go)
        {
            Sleep(go);
            go.IsAsset = true;
            Objects.RemoveAll(o => (object)o == go);
            foreach (Transform child in go.Tfm.Children)
            {
                MakeAsset(child.Go);
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in Coroutines)
            {
                if ((object)co.Owner == mb)
                {
                    co.Done = true;
                }
            }
        }

        internal static void DestroyObject(GameObject go)
        {
            Sleep(go);
            Bury(go);
            if ((object)go.Tfm.Parent != null)
            {
                go.Tfm.Parent.Children.RemoveAll(t => (object)t == go.Tfm);
            }
        }

        /// <summary>OnDestroy for the awake components, then the object and its children are gone.</summary>
        private static void Bury(GameObject go)
        {
            foreach (Component c in go.Components.ToArray())
            {
                if (c.Awoken)
                {
                    Send(c, "OnDestroy");
                }
                c.Destroyed = true;
            }
            go.Destroyed = true;
            Objects.RemoveAll(o => (object)o == go);
            foreach (Transform child in go.Tfm.Children.ToArray())
            {
                Bury(child.Go);
            }
        }

        internal static void DestroyComponent(Component c)
        {
            Disable(c);
            if (c.Awoken)
            {
                Send(c, "OnDestroy");
            }
            c.Destroyed = true;
            c.Go.Components.RemoveAll(x => (object)x == c);
        }

        /// <summary>Pending Starts, then Update, then the coroutines whose wait is over; all over snapshots.</summary>
        internal static void Frame()
        {
            GameObject[] objects = Objects.ToArray();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.Components.ToArray())
                {
                    if (c.Live && !c.Started && !c.Destroyed)
                    {
                        c.Started = true;
                        Send(c, "Start");
                    }
                }
            }
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.Components.ToArray())
                {
                    if (c.Live && c.Started && !c.Destroyed)
                    {
                        Send(c, "Update");
                    }
                }
            }
            foreach (Coroutine co in Coroutines.ToArray())
            {
                if (!co.Done && co.Ready)
                {
                    co.Step();
                }
            }
            Coroutines.RemoveAll(co => co.Done);
        }
    }
}
