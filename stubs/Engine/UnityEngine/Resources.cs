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
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir, Path.GetFileName(path) + ".*");
            if (files.Length == 0) return null;
            var asset = new TextAsset(File.ReadAllBytes(files[0]));
            asset.name = Path.GetFileNameWithoutExtension(files[0]);
            return asset;
        }

        /// <summary>The registered assets of the type under the folder path, in the order of their paths.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var found = new SortedDictionary<string, Object>(StringComparer.Ordinal);
            foreach (KeyValuePair<string, Object> pair in _registry)
                if (pair.Key.StartsWith(path + "/") && systemTypeInstance.IsInstanceOfType(pair.Value)) found[pair.Key] = pair.Value;
            return new List<Object>(found.Values).ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            GC.Collect();
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }

        internal static void Clear() { _registry.Clear(); }
    }
}
