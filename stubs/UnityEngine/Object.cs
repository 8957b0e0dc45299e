// Stand-in for the Unity engine (UnityEngine.Object): names, Instantiate, Destroy, and Unity's "fake null" (a
// destroyed object compares equal to null).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal string Name;
        internal bool Destroyed;

        /// <summary>A component's name is its GameObject's.</summary>
        public string name
        {
            get { return (this is Component c ? c.Go : this).Name; }
            set { (this is Component c ? c.Go : this).Name = value; }
        }

        internal static bool IsNull(Object o)
        {
            return (object)o == null || o.Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            return Cloner.Clone(original, parent, worldPositionStays, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, null, false, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, position, rotation);
        }

        /// <summary>
        /// Destroys at once (Unity waits for the end of the frame): OnDisable and OnDestroy run, coroutines stop, and
        /// the object compares equal to null from then on. A GameObject takes its children and components with it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                Scene.DestroyObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                Scene.DestroyComponent(c);
            }
            else
            {
                obj.Destroyed = true;
            }
        }

        /// <summary>The first component of type T on an active scene object, in creation order.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Every component of type T on active scene objects, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> all = new List<T>();
            foreach (GameObject go in Scene.Objects)
            {
                if (go.activeInHierarchy)
                {
                    if (go is T self)
                    {
                        all.Add(self);
                    }
                    foreach (Component c in go.Components)
                    {
                        if (c is T found)
                        {
                            all.Add(found);
                        }
                    }
                }
            }
            return all.ToArray();
        }
    }
}
