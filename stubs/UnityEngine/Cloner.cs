// Stand-in for the Unity engine (what Object.Instantiate does): copies a hierarchy and its serialized fields,
// pointing references inside the copied hierarchy at the copies, then wakes the copy as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly MethodInfo ShallowCopy =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position,
            Quaternion? rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.Go;
            if ((object)source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.Name = original.Name + "(Clone)";
                return copy;
            }
            GameObject root = Build(source, map);
            root.Name = source.Name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            if (!Object.IsNull(parent))
            {
                root.Tfm.Attach(parent, worldPositionStays);
            }
            if (position.HasValue)
            {
                root.Tfm.position = position.Value;
                root.Tfm.rotation = rotation.Value;
            }
            if (Scene.IsLive(root))
            {
                Scene.WakeTree(root);
            }
            return (Object)map[original];
        }

        /// <summary>The objects and their components, new instances of their classes, with no messages yet.</summary>
        private static GameObject Build(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.Name);
            go.tag = source.tag;
            go.ActiveSelf = source.ActiveSelf;
            go.Tfm.localPosition = source.Tfm.localPosition;
            go.Tfm.localRotation = source.Tfm.localRotation;
            go.Tfm.localScale = source.Tfm.localScale;
            map[source] = go;
            map[source.Tfm] = go.Tfm;
            foreach (Component c in source.Components)
            {
                if (!(c is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Go = go;
                    if (c is Behaviour b)
                    {
                        ((Behaviour)copy).Enabled = b.Enabled;
                    }
                    go.Components.Add(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in source.Tfm.Children)
            {
                Transform copy = Build(child.Go, map).Tfm;
                copy.Parent = go.Tfm;
                go.Tfm.Children.Add(copy);
            }
            return go;
        }

        /// <summary>
        /// The serialized fields, walking base classes: for the game's classes the public (not NonSerialized) and the
        /// [SerializeField] ones, as Unity serializes them; for the engine's own classes every field, as its native
        /// copy keeps all their state. Fields of a type Unity does not serialize keep what the constructor made.
        /// </summary>
        private static void CopyFields(Object source, Object copy, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) &&
                t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly && t.Namespace != null &&
                    t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                    BindingFlags.DeclaredOnly))
                {
                    bool serialized = engine || (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) &&
                        (f.IsPublic || f.IsDefined(typeof(SerializeField))));
                    if (serialized && IsCopied(f.FieldType))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(source), map));
                    }
                }
            }
        }

        private static bool IsCopied(Type t)
        {
            // Any value type counts as copied in this stub. Unity serializes only primitives,
            // enums, its own structs and [Serializable] structs, so other struct fields keep their
            // constructor values there.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) ||
                typeof(UnityEventBase).IsAssignableFrom(t))
            {
                return true;
            }
            // Arrays of arrays and lists of lists pass this check by recursion in this stub; Unity
            // does not serialize such nested collections.
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsCopied(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsCopied(t.GetGenericArguments()[0]);
            }
            return IsPlainData(t);
        }

        /// <summary>A [System.Serializable] class of the project's own (not the framework's, not a delegate).</summary>
        private static bool IsPlainData(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) &&
                !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                // A null field stays null in this stub, whereas Unity's serializer fills a null
                // [Serializable] class field with a new instance.
                case null:
                case string _:
                    return value;
                case Object o:
                    return map.TryGetValue(o, out object mapped) ? mapped : o;
                case UnityEventBase e:
                    return e.Clone(target => (object)target != null && map.TryGetValue(target, out object m) ? (Object)m : target);
                case Array a:
                    Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        array.SetValue(CopyValue(a.GetValue(i), map), i);
                    }
                    return array;
                case IList l:
                    IList list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (object item in l)
                    {
                        list.Add(CopyValue(item, map));
                    }
                    return list;
            }
            // A [Serializable] class value is copied shallowly in this stub. Its own lists and
            // arrays stay shared with the original, and object references inside it are not
            // remapped. Unity's serialized copy is deep and remaps them.
            return value.GetType().IsValueType ? value : ShallowCopy.Invoke(value, null);
        }
    }
}
