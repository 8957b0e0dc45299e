// Stand-in for the Unity engine (UnityEngine.Transform): parent, children and local placement; world position and
// rotation follow the parents (no scale inheritance).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform Parent;
        internal readonly List<Transform> Children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; } = Vector3.zero;

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // Unity also applies the parent's scale to localPosition here; this stub uses only the
            // parent's position and rotation, so a child of a scaled parent sits at its unscaled
            // offset.
            get { return (object)Parent == null ? localPosition : Parent.position + Parent.rotation * localPosition; }
            set { localPosition = (object)Parent == null ? value : Inverse(Parent.rotation) * (value - Parent.position); }
        }

        public Quaternion rotation
        {
            get { return (object)Parent == null ? localRotation : Parent.rotation * localRotation; }
            set { localRotation = (object)Parent == null ? value : Inverse(Parent.rotation) * value; }
        }

        public Transform parent
        {
            get { return Parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return Children.Count; } }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return Children.ToArray().GetEnumerator();
        }

        /// <summary>Turns by the Euler angles (degrees) about its own axes.</summary>
        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Attach(parent, worldPositionStays);
            Scene.Refresh(Go);
        }

        /// <summary>Moves under the parent without lifecycle messages; under an asset it becomes an asset too.</summary>
        internal void Attach(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if ((object)Parent != null)
            {
                Parent.Children.RemoveAll(t => (object)t == this);
            }
            Parent = IsNull(parent) ? null : parent;
            if ((object)Parent != null)
            {
                Parent.Children.Add(this);
                if (Parent.Go.IsAsset && !Go.IsAsset)
                {
                    Scene.MakeAsset(Go);
                }
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        private static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }
    }
}
