// Stand-in for Unity's Transform and RectTransform: local values, and world values composed
// from the parents' position, rotation and scale. Only what the scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Private here, unlike Unity's public lossyScale. It multiplies the local scales up the
        /// parent chain: a parent scale of 2 and a local scale of 3 give 6.
        /// </summary>
        Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set { localPosition = parent == null ? value : Vector3.Unscale(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 right
        {
            get { return rotation * new Vector3(1, 0); }
            set { rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg); }
        }

        public Vector3 up
        {
            get { return rotation * new Vector3(0, 1); }
            set { rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg - 90); }
        }

        /// <summary>
        /// Moves along this transform's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        /// <summary>
        /// Keeps the world position, rotation and scale.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            Attach(newParent);
            rotation = worldRotation;
            localScale = parent == null ? worldScale : Vector3.Unscale(worldScale, parent.lossyScale);
            position = worldPosition;
            Engine.ActivationChanged(gameObject, wasActive);
        }

        internal void AttachLocal(Transform newParent)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Attach(newParent);
            Engine.ActivationChanged(gameObject, wasActive);
        }

        void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }
    }

    /// <summary>
    /// Every object's transform is a RectTransform here, so a UI element reaches its own.
    /// </summary>
    public class RectTransform : Transform
    {
    }
}
