using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NewClientWpf.Util
{
    /// <summary>
    /// JSON text to and from objects with Json.NET. Text that is empty or not valid JSON gives
    /// the default value, and the failure is logged.
    /// </summary>
    public static class JsonHelper
    {
        public static string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T DeserializeJsonToObject<T>(string json)
        {
            return (T)(DeserializeJsonToObject(json, typeof(T)) ?? default(T));
        }

        public static object DeserializeJsonToObject(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            try
            {
                return JsonConvert.DeserializeObject(json, type);
            }
            catch (JsonException e)
            {
                CommonHelper.LogDebug($"deserialize {type.Name} failed: {e.Message}\r\n{json}");
                return null;
            }
        }

        public static List<T> DeserializeJsonToList<T>(string json)
        {
            return DeserializeJsonToObject<List<T>>(json);
        }
    }
}
