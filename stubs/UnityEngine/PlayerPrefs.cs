// Stand-in for UnityEngine.PlayerPrefs (Unity engine): kept in a JSON file, written on every change so it survives a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.json";

        private static string s_Folder;
        private static Dictionary<string, object> s_Values;

        // Default: $GAME_PREFS_DIR, else <program folder>/PlayerPrefs. Setting it reloads from the new folder.
        public static string Folder
        {
            get
            {
                if (s_Folder != null)
                {
                    return s_Folder;
                }
                string env = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
                return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs") : env;
            }
            set
            {
                s_Folder = value;
                s_Values = null;
            }
        }

        private static string FilePath
        {
            get { return Path.Combine(Folder, FileName); }
        }

        internal static void Reload()
        {
            s_Values = null;
        }

        // Each value is stored as {"type": "int"|"float"|"string", "value": ...}.
        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null)
                {
                    return s_Values;
                }
                s_Values = new Dictionary<string, object>();
                string path = FilePath;
                if (!File.Exists(path))
                {
                    return s_Values;
                }
                try
                {
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                    {
                        foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                        {
                            string type = p.Value.GetProperty("type").GetString();
                            JsonElement v = p.Value.GetProperty("value");
                            if (type == "int")
                            {
                                s_Values[p.Name] = v.GetInt32();
                            }
                            else if (type == "float")
                            {
                                s_Values[p.Name] = v.GetSingle();
                            }
                            else
                            {
                                s_Values[p.Name] = v.GetString();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message);
                }
                return s_Values;
            }
        }

        private static void Write()
        {
            Directory.CreateDirectory(Folder);
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
                {
                    w.WriteStartObject();
                    foreach (KeyValuePair<string, object> kv in Values)
                    {
                        w.WriteStartObject(kv.Key);
                        if (kv.Value is int)
                        {
                            w.WriteString("type", "int");
                            w.WriteNumber("value", (int)kv.Value);
                        }
                        else if (kv.Value is float)
                        {
                            w.WriteString("type", "float");
                            w.WriteNumber("value", (float)kv.Value);
                        }
                        else
                        {
                            w.WriteString("type", "string");
                            w.WriteString("value", (string)kv.Value);
                        }
                        w.WriteEndObject();
                    }
                    w.WriteEndObject();
                }
                string tmp = FilePath + ".tmp";
                File.WriteAllBytes(tmp, ms.ToArray());
                File.Move(tmp, FilePath, true);
            }
        }

        private static void Set(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            Values[key] = value;
            Write();
        }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        /// <summary>
        /// Empty here because each Set call already writes the file. In Unity, Save is what writes
        /// modified preferences to disk, besides the write on quit.
        /// </summary>
        public static void Save()
        {
        }
    }
}
