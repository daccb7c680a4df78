using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using MIVOMEX.Framework.Model;
using MIVOMEX.ParamSet.Utilities;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Base of the parameter models. Values set through RaisePropertyChanged are tracked: the first
    /// value a property receives is the one loaded from the device, and the model counts as changed
    /// once any tracked property holds another value. Values set through Set are view state and are
    /// not tracked.
    /// </summary>
    public class ModelBase : ObservableBase
    {
        private readonly Dictionary<string, object> _loadedValues = new Dictionary<string, object>();

        /// <summary>
        /// Marks the model changed whatever its values, e.g. a new item that must be saved.
        /// </summary>
        public bool IsChanged { get; set; }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression, ref T field, T value)
        {
            var name = ((MemberExpression)propertyExpression.Body).Member.Name;
            if (!_loadedValues.ContainsKey(name))
            {
                _loadedValues.Add(name, value);
            }
            Set(propertyExpression, ref field, value);
        }

        public bool IsDataChanged()
        {
            if (IsChanged)
            {
                return true;
            }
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
        /// Raises PropertyChanged for the named property, also from outside the model.
        /// </summary>
        public new void RaisePropertyChanged(string propertyName)
        {
            base.RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// A new model of the same type holding the same public values; the copy counts them as
        /// loaded.
        /// </summary>
        public object Clone()
        {
            var clone = Activator.CreateInstance(GetType());
            foreach (var p in GetType().GetProperties())
            {
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                {
                    p.SetValue(clone, p.GetValue(this));
                }
            }
            return clone;
        }

        /// <summary>
        /// Value of the named property as written to the parameter text; null stays null.
        /// </summary>
        public string GetObjectPropertyValue<T>(T obj, string propertyName)
        {
            return obj?.GetType().GetProperty(propertyName)?.GetValue(obj)?.ToString();
        }

        /// <summary>
        /// Fills srcParams with the "Key = Value" pairs of cfgStr.
        /// </summary>
        public void GetSrcParamDict(string cfgStr, Dictionary<string, string> srcParams)
        {
            CommonHelper.GetSrcParamDict(cfgStr, srcParams);
        }

        /// <summary>
        /// Drops each "[Block]" section of the cache that holds no "Key = Value" entry, so that a
        /// block with nothing changed is not sent.
        /// </summary>
        public string RemoveEmptyTags(Dictionary<string, List<PropertyInfo>> cache, string cfgStr)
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
                var next = cfgStr.IndexOf("\r\n[", start + header.Length, StringComparison.Ordinal);
                var end = next < 0 ? cfgStr.Length : next + 2;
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
