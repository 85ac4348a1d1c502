// Stand-in for Unity's Transform and RectTransform: hierarchy and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform p;
        Quaternion lr = Quaternion.identity;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Quaternion localRotation { get { return lr; } set { lr = Quaternion.Fix(value); } }
        public Transform parent { get { return p; } }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        /// <summary>
        /// Enumerating walks a copy of the children here, so reparenting inside a foreach visits
        /// each one. Unity's enumerator reads the live list and skips some.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position, sc = lossyScale;
            Quaternion rot = rotation;
            if (p != null) p.children.Remove(this);
            p = parent;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z));
            }
            Host.Sync(gameObject);
        }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (var part in name.Split('/'))
            {
                Transform f = null;
                foreach (var c in t.children) if (c.name == part) { f = c; break; }
                if (f == null) return null;
                t = f;
            }
            return t;
        }

        public Vector3 position
        {
            get { return p == null ? localPosition : p.TransformPoint(localPosition); }
            set { localPosition = p == null ? value : p.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return p == null ? lr : p.rotation * lr; }
            set { localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * Quaternion.Fix(value); }
        }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
        public Vector3 lossyScale => p == null ? localScale : Vector3.Scale(p.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 v)
        {
            v = localPosition + lr * Vector3.Scale(localScale, v);
            return p == null ? v : p.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 v)
        {
            if (p != null) v = p.InverseTransformPoint(v);
            v = Quaternion.Inverse(lr) * (v - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void LookAt(Vector3 target)
        {
            var d = target - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        internal virtual void CopyTo(Transform t)
        {
            t.localPosition = localPosition; t.lr = lr; t.localScale = localScale;
        }

        internal void MoveTo(Transform t)
        {
            CopyTo(t);
            t.gameObject = gameObject;
            t.p = p;
            if (p != null) p.children[p.children.IndexOf(this)] = t;
            t.children = children;
            foreach (var c in children) c.p = t;
            gameObject.comps[gameObject.comps.IndexOf(this)] = t;
            gameObject.transform = t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// The size comes from sizeDelta alone. That matches Unity only when the anchors meet at
        /// one point, because Unity adds the parent's span for stretched anchors.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
        /// <summary>
        /// This is plain local x and y. Unity measures anchoredPosition from the anchor reference
        /// point, which this stub does not have.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        internal override void CopyTo(Transform t)
        {
            base.CopyTo(t);
            if (t is RectTransform r) { r.pivot = pivot; r.sizeDelta = sizeDelta; }
        }
    }
}
