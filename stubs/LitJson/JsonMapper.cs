// Stand-in for LitJson, written from the project's callers (not LitJson's code): reading JSON, handed on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        /// <summary>The JSON text as a tree; throws on null or malformed text.</summary>
        public static JsonData ToObject(string json)
        {
            if (json == null) throw new ArgumentNullException(nameof(json));
            using (JsonDocument doc = JsonDocument.Parse(json))
                return new JsonData(doc.RootElement.Clone());
        }
    }

    /// <summary>A JSON value. A missing key throws KeyNotFoundException; a JSON null reads as null;
    /// ToString gives a scalar's plain text (a string unquoted, a number as written).</summary>
    public class JsonData
    {
        readonly JsonElement element;

        internal JsonData(JsonElement element) { this.element = element; }

        static JsonData Wrap(JsonElement e) { return e.ValueKind == JsonValueKind.Null ? null : new JsonData(e); }

        public JsonData this[string key]
        {
            get
            {
                if (element.ValueKind != JsonValueKind.Object) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
                if (!element.TryGetProperty(key, out JsonElement v)) throw new KeyNotFoundException("The given key '" + key + "' was not present in the dictionary.");
                return Wrap(v);
            }
        }

        public JsonData this[int index]
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array) return Wrap(element[index]);
                if (element.ValueKind == JsonValueKind.Object)
                {
                    int i = 0;
                    foreach (JsonProperty p in element.EnumerateObject()) if (i++ == index) return Wrap(p.Value);
                    throw new ArgumentOutOfRangeException(nameof(index));
                }
                throw new InvalidOperationException("Instance of JsonData is not a list");
            }
        }

        public int Count
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
                if (element.ValueKind == JsonValueKind.Object) { int n = 0; foreach (JsonProperty p in element.EnumerateObject()) n++; return n; }
                throw new InvalidOperationException("Instance of JsonData is not a collection");
            }
        }

        public override string ToString()
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.String: return element.GetString();
                case JsonValueKind.True: return "True";
                case JsonValueKind.False: return "False";
                default: return element.GetRawText();
            }
        }
    }
}
