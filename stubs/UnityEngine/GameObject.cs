// Stand-in for the Unity engine (UnityEngine.GameObject): a named, tagged holder of components in a hierarchy,
// active or not; scene objects get lifecycle messages, assets (Host.Prefab) do not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal readonly Transform Tfm;
        internal bool ActiveSelf = true;
        internal bool IsAsset;
        private string Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            Name = name;
            Tfm = new Transform();
            Tfm.Go = this;
            Components.Add(Tfm);
            Scene.Objects.Add(this);
        }

        public Transform transform { get { return Tfm; } }

        public bool activeSelf { get { return ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return ActiveSelf && ((object)Tfm.Parent == null || Tfm.Parent.Go.activeInHierarchy); }
        }

        /// <summary>
        /// Any string is accepted as a tag in this stub; Unity throws when the tag is not defined
        /// in the tag manager.
        /// </summary>
        public string tag { get { return Tag; } set { Tag = value; } }

        public void SetActive(bool value)
        {
            ActiveSelf = value;
            Scene.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                throw new ArgumentException("AddComponent: " + type + " is not a component that can be added");
            }
            // RequireComponent and DisallowMultipleComponent are not checked in this stub; Unity
            // adds the required components first and refuses a second DisallowMultipleComponent of
            // a type.
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Go = this;
            Components.Add(c);
            if (Scene.IsLive(this))
            {
                Scene.Wake(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in Components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>Self, then the children depth first; only objects active in the hierarchy are searched.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default(T);
            }
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in Tfm.Children)
            {
                found = child.Go.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>The first active scene object with the tag, in creation order; null if none.</summary>
        public static GameObject FindWithTag(string tag)
        {
            // An undefined tag just finds nothing in this stub and gives null; Unity throws for a
            // tag not defined in the tag manager.
            foreach (GameObject go in Scene.Objects)
            {
                if (go.Tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
