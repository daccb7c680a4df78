using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using NewClientWpf.Infrastructure;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// Base of the device parameter models. Values set through RaisePropertyChanged(expression,
    /// ref field, value) are tracked: the first value a property receives is the one loaded from
    /// the device, and the model counts as changed once any tracked property holds another value.
    /// </summary>
    public class ModelBase : ObservableBase
    {
        private readonly Dictionary<string, object> _loadedValues = new Dictionary<string, object>();

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression, ref T field, T value)
        {
            var name = GetPropertyName(propertyExpression);
            if (name != null && !_loadedValues.ContainsKey(name))
            {
                _loadedValues.Add(name, value);
            }
            Set(propertyExpression, ref field, value);
        }

        public bool IsDataChanged()
        {
            foreach (var kv in _loadedValues)
            {
                var property = GetType().GetProperty(kv.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                               ?? GetType().GetProperty(kv.Key);
                if (!Equals(property?.GetValue(this), kv.Value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A new model of the same type holding the same public values; values that are models
        /// themselves are cloned too, so changing the copy leaves this model as it is.
        /// </summary>
        public object Clone()
        {
            var clone = Activator.CreateInstance(GetType());
            foreach (var p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                {
                    var value = p.GetValue(this);
                    p.SetValue(clone, value is ModelBase model ? model.Clone() : value);
                }
            }
            return clone;
        }

        /// <summary>
        /// The public values of obj by the key the device knows them under: the JsonProperty name
        /// where there is one, else the property name. JsonIgnore properties are left out.
        /// </summary>
        public Dictionary<string, object> DicKeyValues<T>(T obj)
        {
            var result = new Dictionary<string, object>();
            if (obj == null)
            {
                return result;
            }
            foreach (var p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || p.GetIndexParameters().Length > 0 || p.IsDefined(typeof(JsonIgnoreAttribute), true))
                {
                    continue;
                }
                var key = (p.GetCustomAttribute(typeof(JsonPropertyAttribute), true) as JsonPropertyAttribute)?.PropertyName ?? p.Name;
                if (!result.ContainsKey(key))
                {
                    result.Add(key, p.GetValue(obj));
                }
            }
            return result;
        }

        /// <summary>
        /// Value of the named property as written to the parameter text; null stays null.
        /// </summary>
        public string GetObjectPropertyValue<T>(T obj, string propertyName)
        {
            return obj?.GetType().GetProperty(propertyName)?.GetValue(obj)?.ToString();
        }

        /// <summary>
        /// Fills srcParams with the "Key = Value" (or "Key=Value") pairs of cfgStr, separated by commas
        /// or line breaks; the first value of a key wins.
        /// </summary>
        public void GetSrcParamDict(string cfgStr, Dictionary<string, string> srcParams)
        {
            if (string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            foreach (Match match in Regex.Matches(cfgStr, @"([A-Za-z][^=,\r\n]*?)\s*=\s*([^,\r\n]*)"))
            {
                var key = match.Groups[1].Value.Trim();
                if (!srcParams.ContainsKey(key))
                {
                    srcParams.Add(key, match.Groups[2].Value.Trim());
                }
            }
        }

        /// <summary>
        /// Drops each "[Block]" section of the cache that holds no "Key = Value" entry, so that a
        /// block with nothing changed is not sent.
        /// </summary>
        public string RemoveEmptyTags<T>(Dictionary<string, T> cache, string cfgStr)
        {
            foreach (var block in cache.Keys)
            {
                cfgStr = RemoveEmptyTag(block, cfgStr);
            }
            return cfgStr;
        }

        /// <summary>
        /// Drops every section named by tag, given with or without its brackets, that holds no
        /// "Key = Value" entry. A section runs from its header to the next line starting with "[".
        /// </summary>
        public string RemoveEmptyTag(string tag, string cfgStr)
        {
            if (string.IsNullOrEmpty(tag) || string.IsNullOrEmpty(cfgStr))
            {
                return cfgStr;
            }
            var header = tag.StartsWith("[") ? tag : "[" + tag + "]";
            var start = cfgStr.IndexOf(header, StringComparison.Ordinal);
            while (start >= 0)
            {
                var next = cfgStr.IndexOf("\n[", start + header.Length, StringComparison.Ordinal);
                var end = next < 0 ? cfgStr.Length : next + 1;
                if (cfgStr.Substring(start, end - start).Contains("="))
                {
                    start = cfgStr.IndexOf(header, end, StringComparison.Ordinal);
                }
                else
                {
                    cfgStr = cfgStr.Remove(start, end - start);
                    start = cfgStr.IndexOf(header, start, StringComparison.Ordinal);
                }
            }
            return cfgStr;
        }
    }
}
