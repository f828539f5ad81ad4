/*
 * Json.NET converters for Unity's Vector2, Vector3 and Quaternion. Each writes a flat object of
 * lowercase component fields and reads such an object back, filling absent components with 0. Each
 * one claims exactly its own type through CanConvert.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Writes a Vector2 as {"x":..,"y":..}, the form JsonUtility uses; a missing member reads as 0.
    /// </summary>
    public class Vector2Converter : JsonConverter
    {
        public override bool CanConvert(System.Type objectType)
        {
            return objectType == typeof(Vector2);
        }

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            // JObject.Load reads the whole object at the reader's position. A token that is not an
            // object, such as a JSON null, makes it throw JsonReaderException.
            var obj = JObject.Load(reader);
            // A missing or null member casts to a null float? and becomes 0, so {"x":1.5} reads as
            // (1.5, 0). Extra members are ignored.
            return new Vector2((float?)obj["x"] ?? 0, (float?)obj["y"] ?? 0);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var v = (Vector2)value;
            writer.WriteStartObject();
            // Names are written in lowercase to match the case-sensitive JObject lookups in
            // ReadJson; any other casing would read back as 0.
            writer.WritePropertyName("x");
            writer.WriteValue(v.x);
            writer.WritePropertyName("y");
            writer.WriteValue(v.y);
            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// Writes a Vector3 as {"x":..,"y":..,"z":..}; a missing member reads as 0.
    /// </summary>
    public class Vector3Converter : JsonConverter
    {
        public override bool CanConvert(System.Type objectType)
        {
            return objectType == typeof(Vector3);
        }

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var obj = JObject.Load(reader);
            // Example: {"x":1,"z":2} reads as (1, 0, 2).
            return new Vector3((float?)obj["x"] ?? 0, (float?)obj["y"] ?? 0, (float?)obj["z"] ?? 0);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var v = (Vector3)value;
            writer.WriteStartObject();
            writer.WritePropertyName("x");
            writer.WriteValue(v.x);
            writer.WritePropertyName("y");
            writer.WriteValue(v.y);
            writer.WritePropertyName("z");
            writer.WriteValue(v.z);
            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// Writes a Quaternion as {"x":..,"y":..,"z":..,"w":..}; a missing member reads as 0.
    /// </summary>
    public class QuaternionConverter : JsonConverter
    {
        public override bool CanConvert(System.Type objectType)
        {
            return objectType == typeof(Quaternion);
        }

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var obj = JObject.Load(reader);
            // Absent members give 0 here too, so {} reads as (0,0,0,0), not the identity rotation
            // (0,0,0,1).
            return new Quaternion((float?)obj["x"] ?? 0, (float?)obj["y"] ?? 0, (float?)obj["z"] ?? 0, (float?)obj["w"] ?? 0);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var v = (Quaternion)value;
            writer.WriteStartObject();
            writer.WritePropertyName("x");
            writer.WriteValue(v.x);
            writer.WritePropertyName("y");
            writer.WriteValue(v.y);
            writer.WritePropertyName("z");
            writer.WriteValue(v.z);
            // w goes last, in the same order as the Quaternion constructor's arguments.
            writer.WritePropertyName("w");
            writer.WriteValue(v.w);
            writer.WriteEndObject();
        }
    }
}
