// Stand-in for the Unity engine, written from the project's callers (not Unity's code): Transform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;
        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 lossyScale
        {
            get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
        }
        // Rotation is kept but not applied to positions: the screens only move and scale.
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 s = parentT.lossyScale, d = value - parentT.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// The worldPositionStays flag is ignored here. localPosition is kept as it was, so the
        /// world position moves with the new parent. In Unity, the one-argument SetParent and a
        /// true flag keep the world position instead.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            bool was = go.activeInHierarchy;
            SetParentRaw(p);
            if (p != null && p.go.inScene && !go.inScene) Host.AttachToScene(go);
            Host.ParentChanged(go);
            bool now = go.activeInHierarchy;
            if (was != now) Host.ActivationChanged(go, now);
        }
        internal void SetParentRaw(Transform p)
        {
            if ((object)parentT != null) parentT.children.RemoveAll(x => ReferenceEquals(x, this));
            parentT = p;
            if ((object)p != null) p.children.Add(this);
        }

        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>Child by path "a/b"; inactive children too. A missing one is made as a placeholder.</summary>
        public Transform Find(string name)
        {
            Transform t = FindExisting(name);
            if (t != null) return t;
            t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = t.ChildNamed(part);
                // Unity's Transform.Find gives null for a missing child. Here one is built as a
                // placeholder GameObject and attached to the scene like its parent. Null comes
                // back only when Host.IsPrefabOnly is set and claims that name.
                if (next == null)
                {
                    if (Host.IsPrefabOnly != null && Host.IsPrefabOnly(part)) return null;
                    var g = new GameObject(part, false) { placeholder = true };
                    g.transform.SetParentRaw(t);
                    if (t.go.inScene) Host.AttachToScene(g);
                    next = g.transform;
                }
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        internal Transform FindExisting(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.ChildNamed(part);
                if (t == null) return null;
            }
            return t;
        }
        /// <summary>The first object of that name below this one, depth first; null when none.</summary>
        internal Transform Descendant(string n)
        {
            foreach (Transform c in children)
            {
                if (c.go.destroyed) continue;
                Transform t = c.go.name == n ? c : c.Descendant(n);
                if (t != null) return t;
            }
            return null;
        }
        internal Transform ChildNamed(string n)
        {
            foreach (Transform c in children) if (!c.go.destroyed && c.go.name == n) return c;
            return null;
        }
    }
}
