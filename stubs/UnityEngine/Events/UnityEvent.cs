// Stand-in for the Unity engine (UnityEngine.Events.UnityEvent): persistent listeners (scene data: a target object
// and a method, wired by UnityEditor.Events.UnityEventTools) and runtime listeners (AddListener).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState
    {
        Off = 0,
        EditorAndRuntime = 1,
        RuntimeOnly = 2
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        internal class PersistentCall
        {
            public Object Target;
            public MethodInfo Method;
            /// <summary>The argument set in the inspector, or null for a call without one.</summary>
            public object[] Args;
            public UnityEventCallState State = UnityEventCallState.RuntimeOnly;
        }

        internal List<PersistentCall> Persistent = new List<PersistentCall>();

        public int GetPersistentEventCount()
        {
            return Persistent.Count;
        }

        public Object GetPersistentTarget(int index)
        {
            return Persistent[index].Target;
        }

        public string GetPersistentMethodName(int index)
        {
            return Persistent[index].Method.Name;
        }

        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
            Persistent[index].State = state;
        }

        /// <summary>Instantiate's copy: the persistent listeners with their targets remapped, no runtime ones.</summary>
        internal UnityEventBase Clone(Func<Object, Object> remap)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (PersistentCall call in Persistent)
            {
                copy.Persistent.Add(new PersistentCall { Target = remap(call.Target), Method = call.Method, Args = call.Args, State = call.State });
            }
            return copy;
        }

        /// <summary>Each persistent listener that is not Off and whose target still exists.</summary>
        protected void InvokePersistent()
        {
            foreach (PersistentCall call in Persistent.ToArray())
            {
                if (call.State != UnityEventCallState.Off && call.Target != null)
                {
                    try
                    {
                        call.Method.Invoke(call.Target, call.Args);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> Runtime = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            Runtime.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            Runtime.Remove(call);
        }

        /// <summary>The runtime listeners only, as in Unity.</summary>
        public void RemoveAllListeners()
        {
            Runtime.Clear();
        }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in Runtime.ToArray())
            {
                call();
            }
        }
    }
}
