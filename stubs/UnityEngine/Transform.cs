// Stands in for the Unity engine: a place in the world, with a parent and children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform> ();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Scale is not modelled here; Unity's world position also applies the parents' scale.
            get { return parent == null ? localPosition : parent.rotation * localPosition + parent.position; }
            set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild (int index)
        {
            return children[index];
        }

        public void SetParent (Transform newParent)
        {
            SetParent (newParent, true);
        }

        public void SetParent (Transform newParent, bool worldPositionStays)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            if (parent != null)
                parent.children.Remove (this);
            parent = newParent;
            if (parent != null)
                parent.children.Add (this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public void Translate (Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Rotate (Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler (eulers);
        }

        public void Rotate (Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis (angle, axis);
        }

        internal override Component Copy ()
        {
            var copy = (Transform)base.Copy ();
            copy.parent = null;
            copy.children = new List<Transform> ();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
    }
}
