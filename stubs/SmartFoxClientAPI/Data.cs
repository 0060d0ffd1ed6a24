// A small working replacement of the SmartFox client library (SmartFoxClientAPI): the data
// classes the game's scripts use (Room, User, SFSObject) and the JSON form they travel in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

// The server stand-in writes its values in the same wire format.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SmartFoxServer")]

namespace SmartFoxClientAPI.Data
{
    /// <summary>A room of the zone, as the server described it.</summary>
    public sealed class Room
    {
        private readonly int id;
        private readonly string name;
        private readonly bool isPrivate;

        internal Room(int id, string name, bool isPrivate) { this.id = id; this.name = name; this.isPrivate = isPrivate; }

        public int GetId() { return id; }
        public string GetName() { return name; }
        public bool IsPrivate() { return isPrivate; }
        public override string ToString() { return "Room " + id + " " + name; }

        internal static Room From(JsonElement e)
        {
            return new Room(e.GetProperty("id").GetInt32(), e.GetProperty("name").GetString(),
                e.TryGetProperty("priv", out JsonElement p) && p.GetBoolean());
        }
    }

    /// <summary>A user of the zone, as the server described it.</summary>
    public sealed class User
    {
        private readonly int id;
        private readonly string name;

        internal User(int id, string name) { this.id = id; this.name = name; }

        public int GetId() { return id; }
        public string GetName() { return name; }
        public override string ToString() { return "User " + id + " " + name; }

        internal static User From(JsonElement e)
        {
            return new User(e.GetProperty("id").GetInt32(), e.GetProperty("name").GetString());
        }
    }

    /// <summary>
    /// A set of named values. Values keep their type on the wire (string, number, bool, nested
    /// SFSObject); GetString renders any of them as text and GetNumber reads numbers from
    /// numbers, numeric strings and bools. A received JSON array becomes an SFSObject keyed
    /// "0", "1"...
    /// </summary>
    public sealed class SFSObject
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void Put(string key, object value) { values[key] = value; }

        /// <summary>The value as text (numbers in invariant culture), or null if absent.</summary>
        public string GetString(string key)
        {
            if (!values.TryGetValue(key, out object v) || v == null) return null;
            if (v is string s) return s;
            if (v is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
            return v.ToString();
        }

        /// <summary>The value as a number; 0 if absent or not numeric.</summary>
        public double GetNumber(string key)
        {
            if (!values.TryGetValue(key, out object v) || v == null) return 0;
            if (v is string s)
                return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
            if (v is bool b) return b ? 1 : 0;
            try { return Convert.ToDouble(v, CultureInfo.InvariantCulture); } catch (Exception) { return 0; }
        }

        /// <summary>The nested object under key, or null.</summary>
        public SFSObject GetObj(string key)
        {
            return values.TryGetValue(key, out object v) ? v as SFSObject : null;
        }

        public int Size() { return values.Count; }

        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, object> kv in values) parts.Add(kv.Key + "=" + (kv.Value is SFSObject ? kv.Value.ToString() : GetString(kv.Key)));
            return "{" + string.Join(", ", parts) + "}";
        }

        internal void Write(Utf8JsonWriter w)
        {
            w.WriteStartObject();
            foreach (KeyValuePair<string, object> kv in values) { w.WritePropertyName(kv.Key); Wire.WriteValue(w, kv.Value); }
            w.WriteEndObject();
        }

        internal static SFSObject From(JsonElement e)
        {
            SFSObject o = new SFSObject();
            if (e.ValueKind == JsonValueKind.Array)
            {
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray()) o.Put((i++).ToString(CultureInfo.InvariantCulture), Wire.ReadValue(item));
            }
            else if (e.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty p in e.EnumerateObject()) o.Put(p.Name, Wire.ReadValue(p.Value));
            }
            return o;
        }
    }

    /// <summary>Values to and from the JSON lines exchanged with the server.</summary>
    internal static class Wire
    {
        internal static void WriteValue(Utf8JsonWriter w, object v)
        {
            switch (v)
            {
                case null: w.WriteNullValue(); break;
                case string s: w.WriteStringValue(s); break;
                case bool b: w.WriteBooleanValue(b); break;
                case SFSObject o: o.Write(w); break;
                case IDictionary d:
                    w.WriteStartObject();
                    foreach (DictionaryEntry e in d) { w.WritePropertyName(Convert.ToString(e.Key, CultureInfo.InvariantCulture)); WriteValue(w, e.Value); }
                    w.WriteEndObject();
                    break;
                case IEnumerable list:
                    w.WriteStartArray();
                    foreach (object item in list) WriteValue(w, item);
                    w.WriteEndArray();
                    break;
                case int or long or short or byte or sbyte or uint or ushort:
                    w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture)); break;
                case ulong u: w.WriteNumberValue(u); break;
                case decimal m: w.WriteNumberValue(m); break;
                case float f when float.IsFinite(f): w.WriteNumberValue(f); break;
                case double x when double.IsFinite(x): w.WriteNumberValue(x); break;
                case IFormattable f: w.WriteStringValue(f.ToString(null, CultureInfo.InvariantCulture)); break;
                default: w.WriteStringValue(v.ToString()); break;
            }
        }

        internal static object ReadValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    if (e.TryGetInt32(out int i)) return i;
                    if (e.TryGetInt64(out long l)) return l;
                    return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Object:
                case JsonValueKind.Array: return SFSObject.From(e);
                default: return null;
            }
        }
    }
}
