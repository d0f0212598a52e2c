// Stand-in for the Unity engine, written from the project's callers (not Unity's code): the player loop.
// The host (example/ or a test) drives it: Host.SceneLoader builds a scene's objects, Host.Frame() runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static string pendingLevel;
        static AsyncOperation pendingAsync;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastFrameAt = -1;
        static int fillDepth;

        /// <summary>Builds the objects of the named scene (adds GameObjects and their scripts). Set by the host.</summary>
        public static Action<string> SceneLoader;
        /// <summary>Gives a blank prefab (Resources.Load path, object) what its prefab file held. Set by the host.</summary>
        public static Action<string, GameObject> PrefabLoader;
        /// <summary>True for the name of an object that only a prefab's copy gives (no scene holds it): Transform.Find
        /// answers null for it, as Unity does, instead of a placeholder. Set by the host.</summary>
        public static Func<string, bool> IsPrefabOnly;
        /// <summary>Raised after a level was loaded (its objects exist and have had Awake).</summary>
        public static event Action<string> LevelLoaded;
        /// <summary>Scene names in build order; gives Application.loadedLevel and LoadLevel(int).</summary>
        public static readonly List<string> Levels = new List<string>();
        /// <summary>True once Application.Quit was called.</summary>
        public static bool QuitRequested { get { return Application.quitting; } }


        // ---- the frame -----------------------------------------------------------------------
        /// <summary>Runs one frame; delta time is the real time since the previous frame.</summary>
        public static void Frame()
        {
            double now = clock.Elapsed.TotalSeconds;
            float dt = lastFrameAt < 0 ? 1f / 30f : (float)Math.Min(now - lastFrameAt, 1.0 / 3.0);
            Frame(dt);
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float deltaTime)
        {
            lastFrameAt = clock.Elapsed.TotalSeconds;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            Input.NextFrame();

            // A frame here runs Start, Update and LateUpdate, with invokes, coroutines, delayed
            // destroys and a pending level load in between; this loop has no FixedUpdate or OnGUI
            // step, though both are part of Unity's frame.
            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour mb in list)
                if (!mb.started && Live(mb)) { mb.started = true; Messages.CallLifecycle(mb, "Start"); }
            foreach (MonoBehaviour mb in list)
                if (mb.started && Live(mb)) Messages.CallLifecycle(mb, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (MonoBehaviour mb in list)
                if (mb.started && Live(mb)) Messages.CallLifecycle(mb, "LateUpdate");
            RunDestroys();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadLevelNow(level);
            }
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy; }

        // ---- levels --------------------------------------------------------------------------
        internal static AsyncOperation RequestLevel(string name)
        {
            pendingLevel = name;
            // The operation completes at the end of the current frame, when LoadLevelNow sets
            // isDone and a progress of 1 in one step; Unity's async load runs over later frames
            // with rising progress.
            pendingAsync = new AsyncOperation();
            return pendingAsync;
        }

        /// <summary>Loads a level now: destroys the scene's objects (but DontDestroyOnLoad ones) and asks SceneLoader for the new ones.</summary>
        public static void LoadLevelNow(string name)
        {
            foreach (GameObject g in roots.ToArray())
                if (!g.dontDestroyOnLoad) DestroyNow(g);
            int index = Levels.IndexOf(name);
            // A name not yet in Levels is appended and loaded, so any name gets an index; Unity
            // refuses a level missing from the build settings and logs an error.
            if (index < 0) { Levels.Add(name); index = Levels.Count - 1; }
            Application.loadedLevelName = name;
            Application.loadedLevel = index;
            try { SceneLoader?.Invoke(name); }
            catch (Exception e) { Debug.LogException(e); }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Live(mb)) Messages.Call(mb, "OnLevelWasLoaded", index);
            if (pendingAsync != null) { pendingAsync.isDone = true; pendingAsync.progress = 1f; pendingAsync = null; }
            try { LevelLoaded?.Invoke(name); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---- quitting and resetting ----------------------------------------------------------
        internal static void Quit()
        {
            if (Application.quitting) return;
            Application.quitting = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.awoken && !mb.destroyed) Messages.CallLifecycle(mb, "OnApplicationQuit");
        }

        /// <summary>Quits (OnApplicationQuit) if not yet done, then destroys every object.</summary>
        public static void Shutdown()
        {
            Quit();
            foreach (GameObject g in roots.ToArray()) DestroyNow(g);
        }

        /// <summary>Destroys every object and clears all engine state (for tests that run several sessions in one process).</summary>
        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) DestroyNow(g);
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            pendingLevel = null; pendingAsync = null; lastFrameAt = -1;
            Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
            Application.quitting = false; Application.loadedLevelName = ""; Application.loadedLevel = -1;
            Input.Reset();
            Resources.ClearCache();
        }

        // ---- input ---------------------------------------------------------------------------
        /// <summary>Queues a key press: down in the next frame, up in the one after (as Input reports).</summary>
        public static void PressKey(KeyCode key) { Input.Queue(key); }

        // ---- scene graph ---------------------------------------------------------------------
        internal static void AttachToScene(GameObject go)
        {
            if (go.inScene) return;
            var tree = Tree(go, true).ToList();
            foreach (GameObject g in tree) g.inScene = true;
            if (go.transform.parent == null) roots.Add(go);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (!(c is Transform)) ComponentAdded(c);
        }

        internal static void ParentChanged(GameObject go)
        {
            if (!go.inScene) return;
            if (go.transform.parent == null) { if (!roots.Contains(go)) roots.Add(go); }
            else roots.Remove(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (!c.go.inScene || !(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (mb.go.activeInHierarchy) { Awake(mb); if (mb.enabled && !mb.destroyed) Messages.CallLifecycle(mb, "OnEnable"); }
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Messages.CallLifecycle(mb, "Awake");
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (!go.inScene) return;
            foreach (GameObject g in Tree(go, false, true).ToList())
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (active)
                    {
                        Awake(mb);
                        if (mb.enabled && !mb.destroyed) Messages.CallLifecycle(mb, "OnEnable");
                    }
                    else if (mb.awoken)
                    {
                        if (mb.enabled) Messages.CallLifecycle(mb, "OnDisable");
                        StopCoroutines(mb, x => true);
                    }
                }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (b is MonoBehaviour mb && mb.go != null && mb.go.inScene && mb.awoken && mb.go.activeInHierarchy)
                Messages.CallLifecycle(mb, enabled ? "OnEnable" : "OnDisable");
        }

        /// <summary>go and its descendants, depth first; unless includeInactive, inactive branches are left out (selfAnyway: go itself is kept).</summary>
        internal static IEnumerable<GameObject> Tree(GameObject go, bool includeInactive, bool selfAnyway = false)
        {
            if (!includeInactive && !selfAnyway && !go.activeInHierarchy) yield break;
            yield return go;
            foreach (Transform ch in go.transform.children.ToArray())
            {
                if (!includeInactive && !ch.gameObject.activeSelfFlag) continue;
                foreach (GameObject g in Tree(ch.gameObject, includeInactive, true)) yield return g;
            }
        }

        /// <summary>Every object of the scene, depth first from the roots in creation order.</summary>
        public static List<GameObject> AllObjects(bool includeInactive)
        {
            var list = new List<GameObject>();
            foreach (GameObject r in roots.ToArray())
                if (includeInactive || r.activeSelfFlag) list.AddRange(Tree(r, includeInactive, true));
            return list;
        }

        /// <summary>The object's path from its root, names joined by '/'.</summary>
        public static string PathOf(GameObject go)
        {
            if (Object.IsNull(go)) return "";
            var names = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parent) names.Add(t.gameObject.name);
            names.Reverse();
            return string.Join("/", names);
        }

        internal static bool PathMatches(GameObject g, string name)
        {
            bool anchored = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            Transform t = g.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.gameObject.name != parts[i]) return false;
                t = t.parent;
            }
            return !anchored || t == null;
        }

        /// <summary>An existing object by its path from the root, else the first whose path ends with it
        /// (active ones first); "path#n" is the n-th active one. Makes no placeholder; null when none.</summary>
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            int hash = path.LastIndexOf('#');
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out int n))
                return AllObjects(false).Where(g => PathMatches(g, path.Substring(0, hash).Trim('/'))).ElementAtOrDefault(n - 1);
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject r in roots.ToArray())
            {
                if (r.name != parts[0]) continue;
                Transform t = parts.Length == 1 ? r.transform : r.transform.FindExisting(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null) return t.gameObject;
            }
            List<GameObject> all = AllObjects(true);
            string trimmed = path.Trim('/');
            return all.FirstOrDefault(g => g.activeInHierarchy && PathMatches(g, trimmed))
                ?? all.FirstOrDefault(g => PathMatches(g, trimmed));
        }

        /// <summary>The object at a root path, made (as placeholders, which carry what is asked of them) where missing.</summary>
        public static GameObject Placeholder(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            GameObject root = roots.FirstOrDefault(r => r.name == parts[0]);
            if (root == null) root = new GameObject(parts[0]) { placeholder = true };
            return parts.Length == 1 ? root : root.transform.Find(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
        }

        // Scenes are not written: public and [SerializeField] fields of a Component or GameObject type that are still
        // null get the object below named after the field (the host may have laid it out), else a placeholder child so
        // named, carrying that component.
        internal static void FillSceneFields(MonoBehaviour mb)
        {
            // Unity leaves such fields null. Filling nests, because a supplied component is itself
            // filled when AddComponent adds it, so past three nested fills the call returns at
            // once and the deeper fields stay null.
            if (fillDepth >= 3) return;
            fillDepth++;
            try
            {
                for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                        if (f.IsDefined(typeof(NonSerializedAttribute), true) || f.IsDefined(typeof(HideInInspector), true)) continue;
                        Type ft = f.FieldType;
                        if (!ReferenceEquals(f.GetValue(mb), null)) continue;
                        if (ft.IsArray)
                        {
                            Type et = ft.GetElementType();
                            if (et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et)) f.SetValue(mb, Array.CreateInstance(et, 0));
                            continue;
                        }
                        if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)) continue;
                        if (ft.IsAbstract && ft != typeof(Collider)) continue;
                        Transform child = mb.transform.ChildNamed(f.Name) ?? mb.transform.Descendant(f.Name) ?? mb.transform.Find(f.Name);
                        object v = ft == typeof(GameObject) ? child.gameObject : (object)child.gameObject.FindOrSupply(ft);
                        f.SetValue(mb, v);
                    }
            }
            finally { fillDepth--; }
        }

        // ---- destroying ----------------------------------------------------------------------
        internal static void ScheduleDestroy(Object obj, float delay) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        static void RunDestroys()
        {
            if (destroyQueue.Count == 0) return;
            var due = destroyQueue.Where(e => e.Value <= Time.time + 1e-5f).ToList();
            destroyQueue.RemoveAll(e => e.Value <= Time.time + 1e-5f);
            foreach (var e in due) DestroyNow(e.Key);
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject g)
            {
                Transform p = g.transform.parent;
                DestroyTree(g);
                if ((object)p != null) p.children.RemoveAll(x => ReferenceEquals(x, g.transform));
                roots.RemoveAll(x => ReferenceEquals(x, g));
            }
            else if (o is Transform) Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
            else if (o is Component c) { DestroyComponent(c); c.go.components.RemoveAll(x => ReferenceEquals(x, c)); }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
            foreach (Transform ch in g.transform.children.ToArray()) DestroyTree(ch.gameObject);
            g.transform.destroyed = true;
            g.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken && !mb.destroyed)
                {
                    if (mb.enabled && mb.go.activeInHierarchy) Messages.CallLifecycle(mb, "OnDisable");
                    Messages.CallLifecycle(mb, "OnDestroy");
                }
                StopCoroutines(mb, x => true);
                invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
                behaviours.RemoveAll(x => ReferenceEquals(x, mb));
            }
            c.destroyed = true;
        }

        // ---- coroutines ----------------------------------------------------------------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, name);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines)
                if (!c.done && ReferenceEquals(c.owner, owner) && which(c)) c.done = true;
        }

        static void RunCoroutines()
        {
            if (coroutines.Count == 0) return;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                if (c.Ready()) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- invoke --------------------------------------------------------------------------
        internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float repeat; }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }
        static void RunInvokes()
        {
            if (invokes.Count == 0) return;
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e) || Time.time + 1e-5f < e.time) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (e.repeat > 0) e.time = Math.Max(e.time + e.repeat, Time.time);
                else invokes.Remove(e);
                if (!Messages.Call(e.owner, e.method, null))
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
            }
        }

        // ---- types by name -------------------------------------------------------------------
        static bool assembliesLoaded;
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        /// <summary>A type by full or short name from any loaded assembly (assemblies beside the program are loaded first);
        /// global-namespace types win for short names. Null when none.</summary>
        public static Type FindType(string name)
        {
            lock (typeCache)
            {
                if (typeCache.TryGetValue(name, out Type cached)) return cached;
                if (!assembliesLoaded) { assembliesLoaded = true; LoadSiblingAssemblies(); }
                Type found = null;
                Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
                foreach (Assembly a in asms) { found = a.GetType(name, false); if (found != null) break; }
                if (found == null)
                {
                    var byShort = asms.Where(a => !a.IsDynamic).SelectMany(SafeTypes).Where(t => t.Name == name && !t.IsNested).ToList();
                    found = byShort.FirstOrDefault(t => t.Namespace == null) ?? byShort.FirstOrDefault(t => t.Namespace == "UnityEngine") ?? byShort.FirstOrDefault();
                }
                if (found != null) typeCache[name] = found;
                return found;
            }
        }
        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
            catch { return Type.EmptyTypes; }
        }
        static void LoadSiblingAssemblies()
        {
            var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            foreach (string f in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    AssemblyName n = AssemblyName.GetAssemblyName(f);
                    if (!loaded.Add(n.Name)) continue;
                    try { Assembly.Load(n); }
                    catch (FileNotFoundException) { Assembly.LoadFrom(f); }
                }
                catch { }
            }
        }
    }
}
