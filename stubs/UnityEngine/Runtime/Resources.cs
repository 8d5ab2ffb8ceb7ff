// Stand-in for UnityEngine.Resources and UnityEngine.TextAsset (engine host, not rebuilt). Paths are the
// project's own path strings (with their extension), resolved against Host.AssetsRoot. A *.prefab file is read
// by PrefabLoader into a template GameObject (cached; not in the scene; Object.Instantiate clones it); text files
// come back as TextAsset; art (textures, sprites, fonts, sounds, materials) as a blank asset of the asked type
// even when no file is there (missing art is a blank placeholder). A missing text or prefab file gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] _bytes;

        public TextAsset() : this("") { }

        public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? ""); }

        internal TextAsset(byte[] bytes, string name) { _bytes = bytes; this.name = name; }

        public string text
        {
            get
            {
                int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
            }
        }

        public byte[] bytes { get { return _bytes; } }

        public override string ToString() { return text; }
    }

    public class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly HashSet<string> loading = new HashSet<string>();
        static readonly string[] TextExtensions = { ".txt", ".xml", ".yaml", ".yml", ".json", ".bytes", ".csv", ".html", ".htm" };

        internal static void Clear() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string file = Resolve(path);
            string ext = Path.GetExtension(file ?? path).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(path);
            if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) || type == typeof(Object) && ext == ".prefab")
            {
                if (file == null) return null;
                string key = "prefab|" + Path.GetFullPath(file);
                if (!cache.TryGetValue(key, out Object template) || !template)
                {
                    if (!loading.Add(key)) throw new FormatException(path + " refers to itself");
                    try { cache[key] = template = PrefabLoader.Load(file, name); }
                    finally { loading.Remove(key); }
                }
                return typeof(Component).IsAssignableFrom(type) ? ((GameObject)template).GetComponent(type) : template;
            }
            if (type == typeof(TextAsset) || type == typeof(Object) && TextExtensions.Contains(ext))
                return file == null ? null : new TextAsset(File.ReadAllBytes(file), name);
            if (type == typeof(Object)) type = ArtType(ext);
            if (type.IsAbstract) return null;
            string artKey = type.FullName + "|" + path;
            if (!cache.TryGetValue(artKey, out Object art) || !art) cache[artKey] = art = Blank(type, name);
            return art;
        }

        /// <summary>
        /// Nothing is unloaded, and every cached template and blank asset stays in the cache,
        /// unlike Unity, which frees assets that nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        static Type ArtType(string ext)
        {
            string typeName;
            switch (ext)
            {
                case ".ttf": case ".otf": case ".fontsettings": typeName = "Font"; break;
                case ".wav": case ".mp3": case ".ogg": case ".aif": case ".aiff": typeName = "AudioClip"; break;
                case ".mat": typeName = "Material"; break;
                case ".shader": typeName = "Shader"; break;
                default: typeName = "Texture2D"; break;
            }
            return typeof(Object).Assembly.GetType("UnityEngine." + typeName) ?? typeof(Object);
        }

        internal static Object Blank(Type type, string name)
        {
            Object o = (Object)Serialization.New(type);
            o.name = name;
            return o;
        }

        static string Resolve(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string full = Path.Combine(Host.AssetsRoot, path.TrimStart('/'));
            if (File.Exists(full)) return full;
            if (Path.HasExtension(full)) return null;
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
        }
    }
}
