using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NewClientWpf.Util.Extensions
{
    public static class JsonExtension
    {
        /// <summary>
        /// The value at a JSONPath such as "$.data.indexId" converted to T, or defaultValue when
        /// the path is missing, null or can't be converted.
        /// </summary>
        public static T GetToken<T>(this JToken token, string path, T defaultValue = default(T))
        {
            try
            {
                var value = token?.SelectToken(path);
                if (value == null || value.Type == JTokenType.Null || value.Type == JTokenType.Undefined)
                {
                    return defaultValue;
                }
                return value.ToObject<T>();
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// The object the JSON text holds, or default(T) for empty text.
        /// </summary>
        public static T DeserializeJsonToObject<T>(this string json)
        {
            return JsonHelper.DeserializeJsonToObject<T>(json);
        }
    }
}
