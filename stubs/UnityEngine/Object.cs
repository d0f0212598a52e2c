// Stand-in for the Unity engine, written from the project's callers (not Unity's code): UnityEngine.Object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int instanceId = NewId();
        internal static int NewId() { return System.Threading.Interlocked.Increment(ref nextId); }
        internal bool destroyed;
        internal bool dontDestroyOnLoad;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value ?? ""; } }

        public int GetInstanceID() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other)
        {
            if (other == null) return destroyed;
            Object o = other as Object;
            return (object)o != null && this == o;
        }
        public override int GetHashCode() { return instanceId; }

        // ---- statics -------------------------------------------------------------------------
        /// <summary>Copies the object; a GameObject (or a component's object) is copied with its children and components,
        /// references inside the copy pointing into the copy.</summary>
        public static Object Instantiate(Object original) { return Cloner.Clone(original); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Host.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Host.DestroyNow(obj); }
        /// <summary>
        /// The allowDestroyingAssets flag is ignored in this stub, which destroys whatever it is
        /// given; in Unity the flag must be true for an asset to be destroyed.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
            else target.dontDestroyOnLoad = true;
        }
    }

    /// <summary>Copies a GameObject hierarchy with its components for Instantiate.</summary>
    static class Cloner
    {
        public static Object Clone(Object original)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy = (Object)MemberwiseCloneOf(original);
                copy.instanceId = Object.NewId();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(srcGo, null, map, pairs);
            root.name = srcGo.name + "(Clone)";
            foreach (var p in pairs) Remap(p.Value, map);
            Host.AttachToScene(root);
            return original is GameObject ? root : map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, false);
            go.activeSelfFlag = src.activeSelfFlag;
            go.tag = src.tag;
            go.placeholder = src.placeholder;
            map[src] = go;
            Transform t = go.transform;
            Transform st = src.transform;
            // Only local position and scale reach the copy here, whereas Unity's Instantiate also
            // copies the rotation.
            t.localPosition = st.localPosition; t.localScale = st.localScale;
            map[st] = t;
            if (parent != null) t.SetParentRaw(parent);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                // MemberwiseClone copies every field, serialized or not, and shares any nested
                // plain objects; Unity's Instantiate copies only serialized fields and leaves the
                // others as a new instance would have them.
                Component copy = (Component)MemberwiseCloneOf(c);
                copy.instanceId = Object.NewId();
                copy.ResetForClone(go);
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform ch in st.children.ToArray())
                CopyTree(ch.gameObject, t, map, pairs);
            return go;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object MemberwiseCloneOf(object o) { return memberwiseClone.Invoke(o, null); }

        /// <summary>A copy of a plain element (an NGUI EventDelegate) whose object fields point into the copied tree.</summary>
        static object RemapInner(object e, Dictionary<Object, Object> map)
        {
            if (e == null || e is string || e.GetType().IsValueType) return e;
            object copy = MemberwiseCloneOf(e);
            foreach (FieldInfo f in e.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.GetValue(e) is Object o && map.TryGetValue(o, out Object n)) f.SetValue(copy, n);
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                if (t.Assembly == typeof(Object).Assembly) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v == null) continue;
                    if (v is Object o)
                    {
                        if (map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    }
                    else if (v is Array arr)
                    {
                        var copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object n2)) copy.SetValue(n2, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var copy = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object e in list) copy.Add(e is Object eo ? (map.TryGetValue(eo, out Object n3) ? n3 : e) : RemapInner(e, map));
                        f.SetValue(c, copy);
                    }
                }
            }
        }
    }
}
