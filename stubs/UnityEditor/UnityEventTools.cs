// Stand-in for the Unity editor (UnityEditor.Events.UnityEventTools): wires a persistent listener, scene data that
// the editor saves with the scene or prefab.
using System;
using UnityEngine.Events;

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        /// <summary>Host side: the call's target (a UnityEngine.Object) and method become a persistent listener.</summary>
        public static void AddPersistentListener(UnityEventBase unityEvent, UnityAction call)
        {
            Add(unityEvent, call, null);
        }

        /// <summary>Host side: a persistent listener that passes the int argument set in the inspector.</summary>
        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument)
        {
            Add(unityEvent, call, new object[] { argument });
        }

        private static void Add(UnityEventBase unityEvent, Delegate call, object[] args)
        {
            if (!(call.Target is UnityEngine.Object target))
            {
                throw new ArgumentException("A persistent listener's target must be a UnityEngine.Object.");
            }
            unityEvent.Persistent.Add(new UnityEventBase.PersistentCall { Target = target, Method = call.Method, Args = args });
        }
    }
}
