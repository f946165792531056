// Stand-in for Unity's Transform: a real hierarchy with local and world position, rotation and
// scale; setting the parent keeps the world pose; Translate and Rotate work in local space.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Quaternion localRot = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Quaternion localRotation { get { return localRot; } set { localRot = value.normalized; } }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null)
            {
                p.children.Add(this);
                if (p.gameObject.scene != gameObject.scene)
                {
                    foreach (Transform t in SelfAndDescendants()) t.gameObject.sceneRef = p.gameObject.scene;
                }
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive != isActive) Engine.ActiveChanged(gameObject, isActive);
        }

        internal void AttachRaw(Transform p) { parentT = p; p.children.Add(this); }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in children.ToList())
            {
                foreach (Transform d in c.SelfAndDescendants()) yield return d;
            }
        }

        public Vector3 lossyScale
        {
            get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }

        public void Translate(Vector3 t) { position += rotation * t; }

        public void Rotate(Vector3 eulers) { localRotation = localRot * Quaternion.Euler(eulers); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRot * Quaternion.AngleAxis(angle, axis); }

        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        public new T GetComponentInChildren<T>()
        {
            return SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents<T>()).FirstOrDefault();
        }
        /// <summary>
        /// This stub checks every GameObject from this one up to the root, active or not, unlike
        /// Unity, where GetComponentInParent without includeInactive skips components on inactive
        /// GameObjects and returns only components found on active ones.
        /// </summary>
        public new T GetComponentInParent<T>()
        {
            for (Transform t = this; t != null; t = t.parentT)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
    }
}
