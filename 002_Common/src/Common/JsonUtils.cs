/*
 * Sets up Newtonsoft.Json's process-wide default settings and wraps serialization behind ToJson
 * and FromJson. The settings add converters for enums as strings, Unity vectors and quaternions,
 * and a custom converter for dictionaries of ItemParam. That converter stores each dictionary
 * value as a separate, nested JSON string. It uses each key to pick the concrete type to rebuild.
 * Init has to run before the wrappers are used, because only then does DefaultSettings carry these
 * converters.
 */
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Common
{
    public class ItemParamDictConverter : JsonConverter
    {
        public override bool CanConvert(System.Type objectType)
        {
            return objectType == typeof(Dictionary<string, ItemParam>);
        }

        /// <summary>
        /// The key doubles as a type name, so the key "X" is resolved as type Common.X in the
        /// executing assembly. The matching string value is deserialized as that type. The "as"
        /// cast stores null for any result that is not an ItemParam.
        /// </summary>
        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var obj = serializer.Deserialize<Dictionary<string, string>>(reader);
            if (obj == null)
            {
                return null;
            }

            var res = new Dictionary<string, ItemParam>(obj.Count);
            foreach (var kvp in obj)
            {
                var param = JsonUtils.FromJson(kvp.Value, Assembly.GetExecutingAssembly().GetType("Common." + kvp.Key)) as ItemParam;
                res.Add(kvp.Key, param);
            }

            return res;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            var dict = (Dictionary<string, ItemParam>)value;
            writer.WriteStartObject();
            foreach (var kvp in dict)
            {
                writer.WritePropertyName(kvp.Key);
                // Each value is serialized on its own and written as a JSON string, so its JSON
                // appears escaped inside the outer object. ReadJson reverses this by reading the
                // values back as strings.
                writer.WriteValue(JsonUtils.ToJson(kvp.Value));
            }
            writer.WriteEndObject();
        }
    }

    public class JsonUtils
    {
        public static void Init()
        {
            var setting = new JsonSerializerSettings();
            setting.Converters.Add(new StringEnumConverter());
            setting.Converters.Add(new Vector2Converter());
            setting.Converters.Add(new Vector3Converter());
            setting.Converters.Add(new QuaternionConverter());
            setting.Converters.Add(new ItemParamDictConverter());
            // DefaultSettings is a factory, and every call returns this same settings instance, so
            // all default conversions share one converter list.
            JsonConvert.DefaultSettings = () => setting;
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static object FromJson(string json, System.Type type)
        {
            return JsonConvert.DeserializeObject(json, type);
        }
    }
}
