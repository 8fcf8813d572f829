// Stand-in for UnityEngine.Resources: text assets read from files under Root, other assets from a registry the scene code fills.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly Dictionary<string, Object> _registry = new Dictionary<string, Object>();

        /// <summary>The folder of text assets: "Resources" beside the running assembly, else in the current directory.</summary>
        public static string Root
        {
            get
            {
                string beside = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
                return Directory.Exists(beside) ? beside : Path.Combine(Directory.GetCurrentDirectory(), "Resources");
            }
        }

        /// <summary>Scene code: makes an asset (a prefab, texture, clip...) loadable under path (no extension).</summary>
        public static void Register(string path, Object obj) { _registry[path] = obj; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found;
            if (_registry.TryGetValue(path, out found) && systemTypeInstance.IsInstanceOfType(found)) return found;
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string file = FileOf(path);
            return file == null ? null : Text(file);
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var found = new SortedDictionary<string, Object>(StringComparer.Ordinal);
            string prefix = path.TrimEnd('/') + "/";
            foreach (KeyValuePair<string, Object> pair in _registry)
                if ((pair.Key == path || pair.Key.StartsWith(prefix) || path == "") && systemTypeInstance.IsInstanceOfType(pair.Value))
                    found[pair.Key] = pair.Value;
            string dir = Path.Combine(Root, path);
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    string key = file.Substring(Root.Length).TrimStart('/', '\\');
                    key = Path.ChangeExtension(key, null).Replace('\\', '/');
                    if (!found.ContainsKey(key)) found[key] = Text(file);
                }
            return new List<Object>(found.Values).ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            GC.Collect();
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }

        static string FileOf(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir, Path.GetFileName(path) + ".*");
            if (files.Length > 0) return files[0];
            string exact = Path.Combine(Root, path);
            return File.Exists(exact) ? exact : null;
        }

        static TextAsset Text(string file)
        {
            var asset = new TextAsset(File.ReadAllBytes(file));
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }

        internal static void Clear() { _registry.Clear(); }
    }
}
