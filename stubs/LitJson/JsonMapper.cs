// Stand-in for LitJson (JsonMapper, JsonData), which NuGet does not serve; it hands on to System.Text.Json with public fields included.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace LitJson
{
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    public class JsonException : Exception
    {
        public JsonException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public static class JsonMapper
    {
        private static readonly JsonSerializerOptions s_plain = NewOptions();
        private static readonly Dictionary<Type, List<KeyValuePair<Type, Func<object, object>>>> s_importers = new Dictionary<Type, List<KeyValuePair<Type, Func<object, object>>>>();
        private static JsonSerializerOptions s_options = s_plain;

        private static JsonSerializerOptions NewOptions()
        {
            return new JsonSerializerOptions
            {
                IncludeFields = true,
                NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
                MaxDepth = 128
            };
        }

        public static string ToJson(object obj)
        {
            return obj == null ? "null" : JsonSerializer.Serialize(obj, obj.GetType(), s_options);
        }

        public static T ToObject<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, s_options);
            }
            catch (System.Text.Json.JsonException e)
            {
                throw new JsonException("Can't read " + typeof(T) + " from JSON: " + e.Message, e);
            }
        }

        public static JsonData ToObject(string json)
        {
            return JsonData.Wrap(JsonNode.Parse(json));
        }

        public static void RegisterImporter<TJson, TValue>(ImporterFunc<TJson, TValue> importer)
        {
            if (!s_importers.TryGetValue(typeof(TValue), out List<KeyValuePair<Type, Func<object, object>>> list))
            {
                list = new List<KeyValuePair<Type, Func<object, object>>>();
                s_importers[typeof(TValue)] = list;
            }
            list.RemoveAll(p => p.Key == typeof(TJson));
            list.Add(new KeyValuePair<Type, Func<object, object>>(typeof(TJson), v => importer((TJson)v)));
            JsonSerializerOptions options = NewOptions();
            foreach (KeyValuePair<Type, List<KeyValuePair<Type, Func<object, object>>>> entry in s_importers)
            {
                options.Converters.Add((JsonConverter)Activator.CreateInstance(typeof(ImporterConverter<>).MakeGenericType(entry.Key), entry.Value));
            }
            s_options = options;
        }

        private sealed class ImporterConverter<TValue> : JsonConverter<TValue>
        {
            private readonly List<KeyValuePair<Type, Func<object, object>>> m_importers;

            public ImporterConverter(List<KeyValuePair<Type, Func<object, object>>> importers)
            {
                m_importers = importers;
            }

            /// <summary>
            /// The choice of importer differs from LitJson, which picks an importer by the JSON
            /// value's own type. This stub instead tries each registered source type in order of
            /// registration and uses the first that deserializes without error. A re-registered
            /// source type moves to the end of that order.
            /// </summary>
            public override TValue Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                using (JsonDocument doc = JsonDocument.ParseValue(ref reader))
                {
                    foreach (KeyValuePair<Type, Func<object, object>> importer in m_importers)
                    {
                        object input;
                        try
                        {
                            input = doc.RootElement.Deserialize(importer.Key, s_plain);
                        }
                        catch (System.Text.Json.JsonException)
                        {
                            continue;
                        }
                        return (TValue)importer.Value(input);
                    }
                    return doc.RootElement.Deserialize<TValue>(s_plain);
                }
            }

            public override void Write(Utf8JsonWriter writer, TValue value, JsonSerializerOptions options)
            {
                JsonSerializer.Serialize(writer, value, s_plain);
            }
        }
    }

    /// <summary>
    /// This stub's JsonData offers only the IsObject, IsArray and IsString checks and ToString.
    /// LitJson's JsonData also has indexers by key and by index, Count, Keys and conversions to
    /// numbers and strings.
    /// </summary>
    public class JsonData
    {
        private readonly JsonNode m_node;

        private JsonData(JsonNode node)
        {
            m_node = node;
        }

        internal static JsonData Wrap(JsonNode node)
        {
            return node == null ? null : new JsonData(node);
        }

        public bool IsObject => m_node is JsonObject;
        public bool IsArray => m_node is JsonArray;
        public bool IsString => Kind == JsonValueKind.String;

        private JsonValueKind Kind => m_node.GetValueKind();

        public override string ToString()
        {
            return IsString ? m_node.GetValue<string>() : IsObject ? "JsonData object" : IsArray ? "JsonData array" : m_node.ToJsonString();
        }
    }
}
