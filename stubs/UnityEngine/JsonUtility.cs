// Stand-in for Unity's JsonUtility: public and [SerializeField] fields, Unity's serialization rules, System.Text.Json underneath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { WriteIndented = true };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            if (obj == null) return "";
            return WriteObject(obj, 0).ToJsonString(prettyPrint ? pretty : null);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        /// <summary>
        /// Types deriving from MonoBehaviour or ScriptableObject are created here like any other
        /// type. Unity's FromJson refuses them with an ArgumentException and fills such objects
        /// only through FromJsonOverwrite.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            object obj = Create(type);
            if (!string.IsNullOrEmpty(json)) Populate(JsonNode.Parse(json).AsObject(), obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (!string.IsNullOrEmpty(json)) Populate(JsonNode.Parse(json).AsObject(), objectToOverwrite);
        }

        static object Create(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && (t == type || t.Assembly != typeof(JsonUtility).Assembly); t = t.BaseType)
                chain.Insert(0, t);
            var fields = new List<FieldInfo>();
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType))
                        fields.Add(f);
            return fieldCache[type] = fields.ToArray();
        }

        static bool Serializable(Type t)
        {
            Type e = Element(t);
            if (e != null) return Element(e) == null && Serializable(e);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            // Fields holding a UnityEngine.Object are left out of the JSON in this stub, whereas
            // Unity writes such a reference as an object holding its instance ID.
            if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        static Type Element(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        static JsonObject WriteObject(object obj, int depth)
        {
            var o = new JsonObject();
            foreach (FieldInfo f in Fields(obj.GetType()))
                o[f.Name] = Write(f.GetValue(obj), f.FieldType, depth);
            return o;
        }

        static JsonNode Write(object value, Type t, int depth)
        {
            Type e = Element(t);
            if (e != null)
            {
                var a = new JsonArray();
                if (value != null)
                    foreach (object item in (IEnumerable)value) a.Add(Write(item, e, depth));
                return a;
            }
            if (t == typeof(string)) return JsonValue.Create((string)value ?? "");
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(value));
            if (t == typeof(bool)) return JsonValue.Create((bool)value);
            if (t == typeof(float)) return JsonValue.Create((float)value);
            if (t == typeof(double)) return JsonValue.Create((double)value);
            if (t == typeof(char)) return JsonValue.Create((int)(char)value);
            if (t.IsPrimitive) return JsonValue.Create(Convert.ToInt64(value));
            if (depth >= 10) return new JsonObject();
            return WriteObject(value ?? Create(t), depth + 1);
        }

        static void Populate(JsonObject json, object obj)
        {
            foreach (FieldInfo f in Fields(obj.GetType()))
                if (json.TryGetPropertyValue(f.Name, out JsonNode node))
                    f.SetValue(obj, Read(node, f.FieldType, f.GetValue(obj)));
        }

        static object Read(JsonNode node, Type t, object existing)
        {
            Type e = Element(t);
            if (e != null)
            {
                var items = new List<object>();
                if (node is JsonArray arr)
                    foreach (JsonNode n in arr) items.Add(Read(n, e, null));
                IList list = t.IsArray ? Array.CreateInstance(e, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++)
                    if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
                return list;
            }
            if (node is JsonObject obj)
            {
                object target = existing ?? Create(t);
                Populate(obj, target);
                return target;
            }
            if (node == null || !(node is JsonValue v)) return existing ?? (t.IsValueType ? Activator.CreateInstance(t) : null);
            JsonElement el = v.GetValue<JsonElement>();
            if (t == typeof(string)) return el.ValueKind == JsonValueKind.String ? el.GetString() : el.GetRawText();
            if (t == typeof(bool)) return el.ValueKind == JsonValueKind.True || (el.ValueKind == JsonValueKind.Number && el.GetDouble() != 0);
            if (el.ValueKind != JsonValueKind.Number) return existing;
            if (t == typeof(float)) return (float)el.GetDouble();
            if (t == typeof(double)) return el.GetDouble();
            long l = el.TryGetInt64(out long x) ? x : (long)el.GetDouble();
            if (t.IsEnum) return Enum.ToObject(t, l);
            if (t == typeof(char)) return (char)l;
            return Convert.ChangeType(l, t, CultureInfo.InvariantCulture);
        }
    }
}
