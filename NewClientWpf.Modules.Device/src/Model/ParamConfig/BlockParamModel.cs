using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Xml;
using NewClientWpf.Modules.Device.Interface;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// A device parameter page kept as its "Key = Value" entries in the order the device sent
    /// them, for the pages whose keys vary by device. An entry belongs to the "[Block]" header
    /// above it in the text, or to the model's block when the text has no header. Subclasses
    /// expose the keys their pages read as properties through GetValue and SetValue; changing an
    /// entry raises PropertyChanged under its key. A model given an XML tag reads and writes the
    /// attributes of that element of the XML parameters instead.
    /// </summary>
    public class BlockParamModel : ModelBase, IOperateParams
    {
        private readonly string _xmlTag;
        private bool _hasLoaded;
        private bool _isXml;

        public BlockParamModel(string blockName, string xmlTag = null)
        {
            BlockName = blockName;
            _xmlTag = xmlTag;
            Items = new ObservableCollection<ParamItemModel>();
        }

        /// <summary>
        /// Block the entries without a header are written under.
        /// </summary>
        public string BlockName { get; protected set; }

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
        /// Reads the attributes of the model's XML element; loads only once.
        /// </summary>
        public virtual void LoadParams(XmlNode doc)
        {
            if (_hasLoaded || string.IsNullOrEmpty(_xmlTag))
            {
                return;
            }
            var node = doc?.SelectSingleNode(_xmlTag);
            if (node?.Attributes == null)
            {
                return;
            }
            _hasLoaded = true;
            _isXml = true;
            foreach (XmlAttribute attribute in node.Attributes)
            {
                AddItem(_xmlTag, attribute.Name, attribute.Value);
            }
        }

        /// <summary>
        /// Reads "Key = Value" entries separated by commas or line breaks, and "[Block]" headers.
        /// Loads only once; an entry without "=" is skipped and a repeated key of a block keeps
        /// its first value.
        /// </summary>
        public virtual void LoadParams(string cfgStr)
        {
            if (_hasLoaded || string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            _hasLoaded = true;
            string block = null;
            foreach (var part in cfgStr.Split(new[] { ',', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var entry = part.Trim();
                if (entry.StartsWith("[") && entry.EndsWith("]"))
                {
                    block = entry.Substring(1, entry.Length - 2).Trim();
                    continue;
                }
                var index = entry.IndexOf('=');
                if (index <= 0)
                {
                    continue;
                }
                var key = entry.Substring(0, index).Trim();
                AddItem(block ?? GetBlockName(key), key, entry.Substring(index + 1).Trim());
            }
        }

        /// <summary>
        /// Writes each block with its entries that changed, or every entry with saveAllParams, as
        /// "[Block]\r\nKey = Value,Key = Value\r\n"; an empty string when there is nothing to write.
        /// XML parameters are written as the model's element with all its attributes.
        /// </summary>
        public virtual string FormatParams(bool saveAllParams = false)
        {
            if (_isXml)
            {
                return FormatXml();
            }
            var sb = new StringBuilder();
            foreach (var block in Items.Where(i => saveAllParams || IsToWrite(i)).GroupBy(i => i.Block))
            {
                sb.Append("[" + block.Key + "]\r\n");
                sb.Append(string.Join(",", block.Select(i => i.Key + " = " + i.Value)));
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        public new bool IsDataChanged()
        {
            return base.IsDataChanged() || Items.Any(i => i.IsDataChanged());
        }

        /// <summary>
        /// Block of a key the text gave no header for.
        /// </summary>
        protected virtual string GetBlockName(string key)
        {
            return BlockName;
        }

        /// <summary>
        /// Whether a partial save writes the entry; by default when it changed.
        /// </summary>
        protected virtual bool IsToWrite(ParamItemModel item)
        {
            return item.IsDataChanged();
        }

        private void AddItem(string block, string key, string value)
        {
            if (key.Length == 0 || Items.Any(i => i.Block == block && i.Key == key))
            {
                return;
            }
            var item = new ParamItemModel { Block = block, Key = key, Value = value };
            item.PropertyChanged += (s, e) => RaisePropertyChanged(key);
            Items.Add(item);
        }

        private string FormatXml()
        {
            var doc = new XmlDocument();
            var element = doc.CreateElement(_xmlTag);
            foreach (var item in Items)
            {
                element.SetAttribute(item.Key, item.Value ?? string.Empty);
            }
            return element.OuterXml;
        }
    }
}
