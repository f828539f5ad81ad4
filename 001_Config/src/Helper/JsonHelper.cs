using UnityEngine;
using Newtonsoft.Json;

namespace Config.Helper {
    /// <summary>
    /// Thin wrappers. FromJson uses Newtonsoft with default settings unless settings are passed.
    /// </summary>
    public static class JsonHelper {
        public static T FromJson<T>(string json) {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static T FromJson<T>(string json, JsonSerializerSettings settings) {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static object FromJson(string json, System.Type type) {
            return JsonConvert.DeserializeObject(json, type);
        }

        public static object FromJson(string json, System.Type type, JsonSerializerSettings settings) {
            return JsonConvert.DeserializeObject(json, type, settings);
        }

        /// <summary>
        /// handle simple json, fast but unrecommend
        /// </summary>
        /// <typeparam name="T">type for class, with all fields SerializeField</typeparam>
        /// <param name="json">json content</param>
        /// <returns></returns>
        public static T FromJsonFast<T>(string json) {
            // JsonUtility only fills fields Unity can serialize. Properties, dictionaries and
            // top-level arrays are not read.
            return JsonUtility.FromJson<T>(json);
        }

        /// <summary>
        /// handle simple json, fast but unrecommend
        /// </summary>
        /// <param name="json">json content</param>
        /// <param name="type">type for target type</param>
        /// <returns></returns>
        public static object FromJsonFast(string json, System.Type type) {
            return JsonUtility.FromJson(json, type);
        }

    }
}
