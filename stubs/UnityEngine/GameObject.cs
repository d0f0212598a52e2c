// Stand-in for the Unity engine, written from the project's callers (not Unity's code): GameObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool inScene;        // false for assets (Resources.Load prefabs) until instantiated
        internal bool placeholder;    // stands for a scene object: carries what is asked of it
        readonly Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            if (inScene) Host.AttachToScene(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return tr; } }
        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = tr; t != null; t = t.parent) if (!t.go.activeSelfFlag) return false;
                return true;
            }
        }
        [Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was != now) Host.ActivationChanged(this, now);
        }
        [Obsolete] public void SetActiveRecursively(bool state)
        {
            foreach (Transform ch in tr.children.ToArray()) ch.gameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        // ---- components ----------------------------------------------------------------------
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = Host.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: no script named " + className); return null; }
            return AddComponent(t);
        }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Collider)) type = typeof(BoxCollider);
            if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || type == typeof(Transform))
            {
                Debug.LogError("AddComponent: cannot add " + type);
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in rc.types)
                    if (req != null && Find(req) == null) AddComponent(req);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            // Unity leaves unassigned fields null; here null object fields are filled before the
            // component is announced, so they are already set when Awake runs.
            if (c is MonoBehaviour mb) Host.FillSceneFields(mb);
            Host.ComponentAdded(c);
            return c;
        }

        internal Component Find(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        // A placeholder object carries whatever is asked of it.
        internal Component FindOrSupply(Type type)
        {
            Component c = Find(type);
            // Unity's GetComponent gives null for a missing component; a placeholder instead gets
            // it added, except for interfaces and for abstract types other than Collider.
            if (c == null && placeholder && !type.IsInterface && (!type.IsAbstract || type == typeof(Collider)))
                c = AddComponent(type);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)FindOrSupply(typeof(T)); }
        public Component GetComponent(Type type) { return FindOrSupply(type); }
        public Component GetComponent(string type)
        {
            Type t = Host.FindType(type);
            return t == null ? null : FindOrSupply(t);
        }
        public T[] GetComponents<T>() where T : Component { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
        public Component GetComponentInChildren(Type type)
        {
            Component c = FindInTree(this, type);
            // Unity gives null when nothing is found; a placeholder instead gets the component
            // added to itself.
            if (c == null && placeholder) c = FindOrSupply(type);
            return c;
        }
        static Component FindInTree(GameObject g, Type type)
        {
            if (!g.activeInHierarchy) return null;
            Component c = g.Find(type);
            if (c != null) return c;
            foreach (Transform ch in g.tr.children)
            {
                c = FindInTree(ch.go, type);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            Collect(this, type, includeInactive, list);
            return list.ToArray();
        }
        static void Collect(GameObject g, Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            list.AddRange(g.GetComponents(type));
            foreach (Transform ch in g.tr.children) Collect(ch.go, type, includeInactive, list);
        }

        // ---- messages ------------------------------------------------------------------------
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + Host.PathOf(this) + ")");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = false;
            foreach (GameObject g in Host.Tree(this, false)) any |= Messages.Send(g, methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver! (" + Host.PathOf(this) + ")");
        }

        // ---- finding -------------------------------------------------------------------------
        /// <summary>Active object by name or path; an inactive one if only that exists; else a placeholder.</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            GameObject inactive = null;
            foreach (GameObject g in Host.AllObjects(true))
            {
                if (!Host.PathMatches(g, name)) continue;
                if (g.activeInHierarchy) return g;
                if (inactive == null) inactive = g;
            }
            // Unity's Find returns only active objects, and null when none matches.
            return inactive ?? Host.Placeholder(name.TrimStart('/'));
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null here, and an empty array in FindGameObjectsWithTag,
            // unlike Unity, which throws.
            return Host.AllObjects(false).FirstOrDefault(g => g.tag == tag);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.AllObjects(false).Where(g => g.tag == tag).ToArray();
        }
    }
}
