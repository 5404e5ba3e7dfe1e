// Stand-in for UnityEngine.JsonUtility (Unity engine): JSON of public and [SerializeField] fields, System.Text.Json underneath.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only ToJson and FromJson exist here; Unity also offers FromJsonOverwrite, which fills an
    /// existing object.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint }))
                {
                    WriteObject(w, obj, 0);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            object result = SerializationRules.CreateInstance(type);
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                result = ReadInto(doc.RootElement, result);
            }
            return result;
        }

        // ---- writing ----

        private static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            if (obj is LayerMask)
            {
                w.WriteNumber("m_Bits", ((LayerMask)obj).value);
            }
            else
            {
                foreach (FieldInfo f in SerializationRules.SerializedFields(obj.GetType()))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(obj), f.FieldType, depth + 1);
                }
            }
            w.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter w, object value, Type type, int depth)
        {
            if (type == typeof(string))
            {
                w.WriteStringValue((string)value ?? "");
            }
            else if (type == typeof(bool))
            {
                w.WriteBooleanValue((bool)value);
            }
            else if (type.IsEnum)
            {
                w.WriteNumberValue(Convert.ToInt64(value));
            }
            else if (type == typeof(float))
            {
                w.WriteNumberValue((float)value);
            }
            else if (type == typeof(double))
            {
                w.WriteNumberValue((double)value);
            }
            else if (type == typeof(decimal))
            {
                w.WriteNumberValue((decimal)value);
            }
            else if (type == typeof(char))
            {
                w.WriteNumberValue((int)(char)value);
            }
            else if (type == typeof(ulong))
            {
                w.WriteNumberValue((ulong)value);
            }
            else if (type.IsPrimitive)
            {
                w.WriteNumberValue(Convert.ToInt64(value));
            }
            else if (typeof(Object).IsAssignableFrom(type))
            {
                w.WriteStartObject();
                w.WriteNumber("instanceID", Object.IsNull((Object)value) ? 0 : ((Object)value).GetInstanceID());
                w.WriteEndObject();
            }
            else if (type.IsArray || SerializationRules.IsList(type))
            {
                Type elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                w.WriteStartArray();
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        WriteValue(w, item, elem, depth + 1);
                    }
                }
                w.WriteEndArray();
            }
            else if (depth > 10)
            {
                w.WriteNullValue();
            }
            else
            {
                WriteObject(w, value ?? SerializationRules.CreateInstance(type), depth);
            }
        }

        // ---- reading ----

        private static object ReadInto(JsonElement el, object target)
        {
            if (el.ValueKind != JsonValueKind.Object)
            {
                throw new ArgumentException("JSON parse error: the root is not an object.");
            }
            foreach (FieldInfo f in SerializationRules.SerializedFields(target.GetType()))
            {
                JsonElement v;
                if (el.TryGetProperty(f.Name, out v))
                {
                    f.SetValue(target, ReadValue(v, f.FieldType, f.GetValue(target)));
                }
            }
            return target;
        }

        private static object ReadValue(JsonElement v, Type type, object current)
        {
            if (type == typeof(string))
            {
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? "" : v.GetRawText();
            }
            if (type == typeof(bool))
            {
                return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            }
            if (type.IsEnum)
            {
                if (v.ValueKind == JsonValueKind.String)
                {
                    return Enum.Parse(type, v.GetString(), true);
                }
                return Enum.ToObject(type, v.GetInt64());
            }
            if (type == typeof(char))
            {
                return (char)v.GetInt32();
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                if (v.ValueKind != JsonValueKind.Number)
                {
                    return current;
                }
                if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
                {
                    return Convert.ChangeType(v.GetDouble(), type);
                }
                if (type == typeof(ulong))
                {
                    return v.GetUInt64();
                }
                long l;
                return Convert.ChangeType(v.TryGetInt64(out l) ? l : (long)v.GetDouble(), type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                // Object references cannot be restored from an id outside the editor; keep the current one.
                return current;
            }
            if (type == typeof(LayerMask))
            {
                JsonElement bits;
                return v.ValueKind == JsonValueKind.Object && v.TryGetProperty("m_Bits", out bits) ? (LayerMask)bits.GetInt32() : current;
            }
            if (type.IsArray || SerializationRules.IsList(type))
            {
                if (v.ValueKind != JsonValueKind.Array)
                {
                    return current;
                }
                Type elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(elem));
                foreach (JsonElement item in v.EnumerateArray())
                {
                    list.Add(ReadValue(item, elem, elem.IsValueType ? Activator.CreateInstance(elem) : null));
                }
                if (type.IsArray)
                {
                    Array arr = Array.CreateInstance(elem, list.Count);
                    list.CopyTo(arr, 0);
                    return arr;
                }
                return list;
            }
            if (v.ValueKind != JsonValueKind.Object)
            {
                return current;
            }
            object target = current ?? SerializationRules.CreateInstance(type);
            return ReadInto(v, target);
        }
    }
}
