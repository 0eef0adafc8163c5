// Stand-in for Unity's Transform and RectTransform: the object hierarchy and local/world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = new Vector3(1f, 1f, 1f);

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Host API (contract): puts a new object (a root) under a parent, as its last child, keeping the local values.
        public void SetParent(Transform newParent)
        {
            // Unity's one-argument SetParent keeps the world placement and recomputes the local
            // values, but this stub does neither.
            bool wasActive = gameObject.activeInHierarchy;
            Engine.roots.Remove(gameObject);
            // A null parent throws here, whereas Unity makes the object a root; an earlier parent
            // also keeps it in its children, which Unity does not.
            Attach(newParent);
            Engine.ActiveMayHaveChanged(gameObject, wasActive);
        }

        internal void Attach(Transform newParent)
        {
            parentTransform = newParent;
            newParent.children.Add(this);
        }

        /// <summary>
        /// For a root (no parent), this and SetAsFirstSibling throw, whereas Unity orders the
        /// object among the scene's roots.
        /// </summary>
        public int GetSiblingIndex() => parentTransform.children.IndexOf(this);

        public void SetAsFirstSibling()
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }

        // foreach walks the children by index and re-checks the count each step, so a growing list is followed.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++)
                yield return children[i];
        }

        // ---- placement: each level applies scale, then rotation, then translation (Unity's TRS) ----

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Vector3 localEulerAngles
        {
            get => localRot.eulerAngles;
            set => localRot = Quaternion.Euler(value);
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = (parentTransform == null ? value : parentTransform.rotation.Inverse() * value).Normalized();
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        internal Vector3 lossyScale => parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPos + localRot * Vector3.Scale(localScl, p);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 inParent = parentTransform == null ? world : parentTransform.InverseTransformPoint(world);
            Vector3 p = localRot.Inverse() * (inParent - localPos);
            return new Vector3(Div(p.x, localScl.x), Div(p.y, localScl.y), Div(p.z, localScl.z));
        }

        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        // Moves in the object's own axes (Space.Self), unscaled.
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        internal virtual void CopyPlacementFrom(Transform source)
        {
            localPos = source.localPos;
            localRot = source.localRot;
            localScl = source.localScl;
        }
    }

    // Every GameObject's transform is a RectTransform; anchoredPosition is the local x/y (anchors at the pivot).
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        internal override void CopyPlacementFrom(Transform source)
        {
            base.CopyPlacementFrom(source);
            sizeDelta = ((RectTransform)source).sizeDelta;
        }
    }
}
