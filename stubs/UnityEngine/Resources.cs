// Stand-in for UnityEngine.Resources and TextAsset (Unity engine): prefabs from JSON files, text/bytes, placeholder assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private byte[] m_Bytes;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text ?? "");
            name = "";
        }

        internal TextAsset(byte[] bytes, string name)
        {
            m_Bytes = bytes;
            this.name = name;
        }

        public string text
        {
            get
            {
                // Like Unity, a UTF-8 byte order mark is not part of the text.
                if (m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF)
                {
                    return Encoding.UTF8.GetString(m_Bytes, 3, m_Bytes.Length - 3);
                }
                return Encoding.UTF8.GetString(m_Bytes);
            }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();
        private static readonly string[] s_TextExtensions = { ".bytes", ".txt", ".json", ".xml", ".csv", ".html", ".yaml" };

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        // Unity returns the same asset object for repeated loads of a path; null when nothing is there.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            path = path.Replace('\\', '/').Trim('/');
            var key = (path, systemTypeInstance);
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && !Object.IsNull(cached))
            {
                return cached;
            }
            Object result = null;
            try
            {
                result = LoadUncached(path, systemTypeInstance);
            }
            catch (Exception e)
            {
                Debug.LogError("Resources.Load(\"" + path + "\") failed: " + e.Message);
                Debug.LogException(e);
            }
            if (result != null)
            {
                s_Cache[key] = result;
            }
            return result;
        }

        private static Object LoadUncached(string path, Type type)
        {
            string fileName = Path.GetFileName(path);
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                // Unity imports a .json file under Resources only as a TextAsset. Here a .json
                // file loads as a prefab GameObject, or as one of its components. It comes back as
                // a TextAsset only for an untyped load that PrefabLoader rejects.
                string prefab = FindFile(path, new[] { ".json", ".prefab" });
                if (prefab != null && (type != typeof(Object) || prefab.EndsWith(".json", StringComparison.OrdinalIgnoreCase) || prefab.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase)))
                {
                    if (type == typeof(Object) && prefab.EndsWith(".json", StringComparison.OrdinalIgnoreCase) && !PrefabLoader.LooksLikePrefab(prefab))
                    {
                        return new TextAsset(File.ReadAllBytes(prefab), fileName);
                    }
                    GameObject go = PrefabLoader.Load(prefab, fileName);
                    if (typeof(Component).IsAssignableFrom(type))
                    {
                        return go.GetComponent(type);
                    }
                    return go;
                }
                if (type != typeof(Object))
                {
                    return null;
                }
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string text = FindFile(path, s_TextExtensions);
                if (text != null)
                {
                    return new TextAsset(File.ReadAllBytes(text), fileName);
                }
                if (type == typeof(TextAsset))
                {
                    return null;
                }
            }
            if (type == typeof(Material))
            {
                string mat = FindFile(path, new[] { ".mat" });
                if (mat == null)
                {
                    return null;
                }
                // A Unity .mat asset loads with its shader and properties. This stub only checks
                // that the file exists and returns an empty Material, with no shader, named after
                // the file.
                Material m = new Material();
                m.name = fileName;
                return m;
            }
            // Any other asset type: a placeholder named after the file when <path>.* exists.
            if (FindFile(path, null) == null || type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            // The placeholder holds none of the file's contents, unlike the texture, audio or
            // other data a Unity asset load returns.
            Object placeholder = type == typeof(Object) ? new Object() : (Object)SerializationRules.CreateInstance(type);
            placeholder.name = fileName;
            return placeholder;
        }

        // Finds <root>/<path><ext> (any extension when exts is null), exact case first, then ignoring case.
        internal static string FindFile(string path, string[] exts)
        {
            string root = EngineHost.ResourcesRoot;
            if (exts != null)
            {
                foreach (string ext in exts)
                {
                    string full = Path.Combine(root, path + ext);
                    if (File.Exists(full))
                    {
                        return full;
                    }
                }
            }
            string dir = root;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(dir))
                {
                    return null;
                }
                string next = null;
                foreach (string d in Directory.GetDirectories(dir))
                {
                    if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase))
                    {
                        next = d;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                dir = next;
            }
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string last = parts[parts.Length - 1];
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            if (exts != null)
            {
                foreach (string ext in exts)
                {
                    foreach (string f in files)
                    {
                        if (string.Equals(Path.GetFileName(f), last + ext, StringComparison.OrdinalIgnoreCase))
                        {
                            return f;
                        }
                    }
                }
                return null;
            }
            foreach (string f in files)
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                {
                    return f;
                }
            }
            return null;
        }
    }
}
