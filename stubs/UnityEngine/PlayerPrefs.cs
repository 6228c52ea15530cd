// Stand-in for Unity's PlayerPrefs: values kept in prefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
        static Store store;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.json");

        static Store Data
        {
            get
            {
                string path = FilePath;
                if (store == null || path != loadedFrom)
                {
                    loadedFrom = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options) : new Store();
                }
                return store;
            }
        }

        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static bool HasKey(string key) => Data.strings.ContainsKey(key) || store.ints.ContainsKey(key) || store.floats.ContainsKey(key);

        /// <summary>
        /// Each setter, like DeleteKey and DeleteAll, rewrites the whole file at once, while Unity
        /// keeps changes in memory until Save or quit.
        /// </summary>
        public static void SetString(string key, string value) { Remove(key); store.strings[key] = value; Save(); }
        public static void SetInt(string key, int value) { Remove(key); store.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); store.floats[key] = value; Save(); }
        public static void DeleteKey(string key) { Remove(key); Save(); }

        static void Remove(string key)
        {
            Data.strings.Remove(key);
            store.ints.Remove(key);
            store.floats.Remove(key);
        }

        public static void DeleteAll()
        {
            store = new Store();
            loadedFrom = FilePath;
            Save();
        }

        public static void Save()
        {
            Store s = Data;
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(s, options));
        }
    }
}
