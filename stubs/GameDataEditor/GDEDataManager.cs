// Stands in for the Game Data Editor runtime: the data file, saved values and record lookups.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using GameDataEditor;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        // data key -> fields of that record (each with "_gdeSchema"), in file order
        public static Dictionary<string, object> DataDictionary = new Dictionary<string, object>();
        public static bool isInitialized;
        // one shared record object per data key, so references compare as the same object
        static Dictionary<string, IGDEData> records = new Dictionary<string, IGDEData>();

        public static void Init(string dataFilePath)
        {
            records.Clear();
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(dataFilePath)))
                DataDictionary = (Dictionary<string, object>)Plain(doc.RootElement);
            isInitialized = true;
        }

        static object Plain(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Plain(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Plain).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object o;
            DataDictionary.TryGetValue(key, out o);
            data = o as Dictionary<string, object>;
            return data != null;
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            keys = DataDictionary.Where(p => (p.Value as Dictionary<string, object>)?["_gdeSchema"] as string == schema).Select(p => p.Key).ToList();
            return keys.Count > 0;
        }

        // The shared record of a data key, loaded on first use; null for an unknown key.
        public static T Resolve<T>(string dataKey) where T : IGDEData, new()
        {
            IGDEData r;
            if (records.TryGetValue(dataKey, out r)) return (T)r;
            Dictionary<string, object> dict;
            if (!Get(dataKey, out dict)) return null;
            T t = new T();
            records[dataKey] = t;
            t.LoadFromDict(dataKey, dict);
            return t;
        }

        public static void SetInt(string key, int v) { PlayerPrefs.SetInt(key, v); }
        public static int GetInt(string key, int def) { return PlayerPrefs.GetInt(key, def); }
        public static void SetFloat(string key, float v) { PlayerPrefs.SetFloat(key, v); }
        public static float GetFloat(string key, float def) { return PlayerPrefs.GetFloat(key, def); }
        public static void SetString(string key, string v) { PlayerPrefs.SetString(key, v); }
        public static string GetString(string key, string def) { return PlayerPrefs.GetString(key, def); }
        public static void SetBool(string key, bool v) { PlayerPrefs.SetInt(key, v ? 1 : 0); }
        public static bool GetBool(string key, bool def) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key, 0) == 1 : def; }
        // A custom reference is saved as the data key it names.
        public static void SetCustom(string key, IGDEData v) { PlayerPrefs.SetString(key, v.Key); }
        public static T GetCustom<T>(string key, T def) where T : IGDEData, new()
        {
            return PlayerPrefs.HasKey(key) ? Resolve<T>(PlayerPrefs.GetString(key, "")) : def;
        }

        public static void ResetToDefault(string dataKey, string fieldName) { PlayerPrefs.DeleteKey(dataKey + "_" + fieldName); }
    }
}

// Global, as the game's files call these on GameDataEditor.GDEDataManager.DataDictionary without importing the namespace.
// A miss leaves the out value at its default and returns false.
public static class GDEDictionaryExtensions
{
    static bool TryGet<T>(Dictionary<string, object> dict, string key, Func<object, T> convert, out T value)
    {
        object o = null;
        bool found = dict != null && dict.TryGetValue(key, out o) && o != null;
        value = found ? convert(o) : default(T);
        return found;
    }

    static float F(object o) { return Convert.ToSingle(o, CultureInfo.InvariantCulture); }

    public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value) { return TryGet(dict, key, o => Convert.ToInt32(o, CultureInfo.InvariantCulture), out value); }
    public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value) { return TryGet(dict, key, F, out value); }
    public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value) { return TryGet(dict, key, o => Convert.ToString(o, CultureInfo.InvariantCulture), out value); }
    public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value) { return TryGet(dict, key, Convert.ToBoolean, out value); }
    // Colours are stored as [r, g, b, a].
    public static bool TryGetColor(this Dictionary<string, object> dict, string key, out Color value)
    {
        return TryGet(dict, key, o => { List<object> c = (List<object>)o; return new Color(F(c[0]), F(c[1]), F(c[2]), F(c[3])); }, out value);
    }

    // The field holds a data key; looked up in DataDictionary itself, the key is the record's own.
    public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
    {
        TryGet(dict, key, o => GDEDataManager.Resolve<T>(o as string ?? key), out value);
        return value != null;
    }

    public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> value) where T : IGDEData, new()
    {
        return TryGet(dict, key, o => ((List<object>)o).Select(k => GDEDataManager.Resolve<T>((string)k)).ToList(), out value);
    }
}
