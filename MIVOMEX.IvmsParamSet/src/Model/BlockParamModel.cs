using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// A parameter block kept as its "Key = Value" entries in the order the device sent them, for
    /// the pages whose keys vary by device. The block name is the class's ParamBlock attribute.
    /// Subclasses expose the keys their pages read as properties through GetValue and SetValue;
    /// changing an entry raises PropertyChanged under its key.
    /// </summary>
    public class BlockParamModel : ModelBase, IOperateParams
    {
        private bool _hasLoaded;

        public BlockParamModel()
        {
            Items = new ObservableCollection<ParamItemModel>();
        }

        public ObservableCollection<ParamItemModel> Items { get; }

        /// <summary>
        /// Value of the key, or null when the device did not send it.
        /// </summary>
        public string GetValue(string key)
        {
            return Items.FirstOrDefault(i => i.Key == key)?.Value;
        }

        /// <summary>
        /// Changes the value of a key the device sent; a key it did not send is not added.
        /// </summary>
        public void SetValue(string key, string value)
        {
            var item = Items.FirstOrDefault(i => i.Key == key);
            if (item != null)
            {
                item.Value = value;
            }
        }

        /// <summary>
        /// The entries written as they are, which the page shows; a model that writes some keys
        /// from its rows leaves those out.
        /// </summary>
        public virtual IEnumerable<ParamItemModel> GetEntries()
        {
            return Items;
        }

        /// <summary>
        /// Reads "Key = Value" entries separated by commas or line breaks. Loads only once; an
        /// entry without "=" is skipped and a repeated key keeps its first value.
        /// </summary>
        public virtual void LoadParams(string cfgStr)
        {
            if (_hasLoaded || string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            _hasLoaded = true;
            foreach (var entry in cfgStr.Split(new[] { ',', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var index = entry.IndexOf('=');
                if (index <= 0)
                {
                    continue;
                }
                var key = entry.Substring(0, index).Trim();
                if (key.Length == 0 || Items.Any(i => i.Key == key))
                {
                    continue;
                }
                var item = new ParamItemModel { Key = key, Value = entry.Substring(index + 1).Trim() };
                item.PropertyChanged += (s, e) => RaisePropertyChanged(key);
                Items.Add(item);
            }
        }

        /// <summary>
        /// Writes "[Block]" and the entries that changed, or every entry with saveAllParams; an
        /// empty string when there is nothing to write.
        /// </summary>
        public virtual string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var entries = Items.Where(i => saveAllParams || i.IsDataChanged()).Select(i => i.Key + " = " + i.Value).ToList();
            if (!entries.Any())
            {
                return string.Empty;
            }
            var attr = GetType().GetCustomAttributes(typeof(ParamBlockAttribute), true).FirstOrDefault() as ParamBlockAttribute;
            var sb = new StringBuilder();
            sb.Append("[" + attr?.ParamBlock + "]\r\n");
            sb.Append(string.Join(",", entries));
            sb.Append("\r\n");
            return sb.ToString();
        }

        public new virtual bool IsDataChanged()
        {
            return base.IsDataChanged() || Items.Any(i => i.IsDataChanged());
        }
    }
}
