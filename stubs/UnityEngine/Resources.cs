// Stand-in for the Unity engine, written from the project's callers (not Unity's code): Resources and the assets it gives.
// A path with a file under the data folder (ELDETO_RESOURCES, else Eldeto/Resources found upwards) gives a TextAsset;
// other paths give blank placeholders: a GameObject for a prefab (with the scripts Host.PrefabLoader puts on it), an AudioClip
// for a sound, a component's object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>The data folder: ELDETO_RESOURCES, else the first "Eldeto/Resources" above the current or program folder.</summary>
        public static string Root
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("ELDETO_RESOURCES");
                if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        string p = Path.Combine(d.FullName, "Eldeto", "Resources");
                        if (Directory.Exists(p)) return p;
                    }
                return null;
            }
        }

        static string DataFile(string path)
        {
            string root = Root;
            if (root == null) return null;
            string full = Path.Combine(root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full), last = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir);
            return files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == last)
                ?? files.FirstOrDefault(f => Path.GetFileName(f) == last)
                ?? files.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase));
        }

        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string key = path + "|" + type;
            lock (cache)
            {
                if (cache.TryGetValue(key, out Object hit) && hit) return hit;
                Object made = Make(path, type);
                if (made != null && !(made is TextAsset)) cache[key] = made;
                return made;
            }
        }

        static Object Make(string path, Type type)
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            if (type == null || type == typeof(Object) || type == typeof(TextAsset))
            {
                string file = DataFile(path);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = last };
                if (type == typeof(TextAsset)) return null;
            }
            // For a path with no asset, Unity's Resources.Load gives null, but this stub makes a
            // blank AudioClip or GameObject instead.
            if (type == null || type == typeof(Object))
                type = path.StartsWith("Sound", StringComparison.OrdinalIgnoreCase) || path.StartsWith("Audio", StringComparison.OrdinalIgnoreCase)
                    || path.StartsWith("Music", StringComparison.OrdinalIgnoreCase) ? typeof(AudioClip) : typeof(GameObject);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(last, false) { placeholder = true };
                Host.PrefabLoader?.Invoke(path, go);
                return type == typeof(GameObject) ? (Object)go : go.FindOrSupply(type);
            }
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var o = (Object)Activator.CreateInstance(type);
                o.name = last;
                return o;
            }
            return null;
        }

        /// <summary>
        /// Frees nothing and is done at once, unlike Unity, which unloads the assets nothing refers
        /// to.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }

        internal static void ClearCache() { lock (cache) cache.Clear(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() { data = new byte[0]; }
        internal TextAsset(byte[] data) { this.data = data; }
        public byte[] bytes { get { return (byte[])data.Clone(); } }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Always 0 here, where Unity gives the clip's length in seconds.
        /// </summary>
        public float length { get { return 0f; } }
    }
}
