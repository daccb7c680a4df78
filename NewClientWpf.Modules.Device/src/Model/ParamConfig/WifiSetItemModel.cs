using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Modules.Device.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Wi-Fi settings for the entry picked by Index. In the text, the number follows the property
    /// name.
    /// </summary>
    public class WifiSetItemModel : ModelBase, IOperateParams
    {
        private string _authMode;
        private string _dhcpSwitch;
        private string _encrypt;
        private string _encryptSw;

        private string _gateWay;

        private bool _hasLoaded;

        private string _intSSID;

        private string _ipAddr;

        private string _pwd;

        private string _subNet;

        public int Index { get; set; }
        public string WifiName { get; set; }

        [ParamBlock("WifiSet")]
        public string EncryptSw
        {
            get { return _encryptSw; }
            set { RaisePropertyChanged(() => EncryptSw, ref _encryptSw, value); }
        }

        [ParamBlock("WifiSet")]
        public string AuthMode
        {
            get { return _authMode; }
            set { RaisePropertyChanged(() => AuthMode, ref _authMode, value); }
        }

        [ParamBlock("WifiSet")]
        public string Encrypt
        {
            get { return _encrypt; }
            set { RaisePropertyChanged(() => Encrypt, ref _encrypt, value); }
        }

        [ParamBlock("WifiSet")]
        public string IntSSID
        {
            get { return _intSSID; }
            set { RaisePropertyChanged(() => IntSSID, ref _intSSID, value); }
        }

        [ParamBlock("WifiSet")]
        public string Pwd
        {
            get { return _pwd; }
            set { RaisePropertyChanged(() => Pwd, ref _pwd, value); }
        }

        [ParamBlock("WifiSet")]
        public string IpAddr
        {
            get { return _ipAddr; }
            set { RaisePropertyChanged(() => IpAddr, ref _ipAddr, value); }
        }

        [ParamBlock("WifiSet")]
        public string SubNet
        {
            get { return _subNet; }
            set { RaisePropertyChanged(() => SubNet, ref _subNet, value); }
        }

        [ParamBlock("WifiSet")]
        public string GateWay
        {
            get { return _gateWay; }
            set { RaisePropertyChanged(() => GateWay, ref _gateWay, value); }
        }

        [ParamBlock("WifiSet")]
        public string DHCPSwitch
        {
            get { return _dhcpSwitch; }
            set { RaisePropertyChanged(() => DHCPSwitch, ref _dhcpSwitch, value); }
        }

        public void LoadParams(XmlNode doc)
        {
        }

        public void LoadParams(string cfgStr)
        {
            // Loads only once per instance. A null or empty string returns before the flag is set,
            // so a later call can still load.
            if (_hasLoaded)
            {
                return;
            }

            if (string.IsNullOrEmpty(cfgStr))
                return;

            var splits = cfgStr.Split(',').ToList();
            var keyValues = new Dictionary<string, string>();
            if (!splits.Any())
                return;

            splits.ForEach(s =>
            {
                // Only the first '=' splits key from value, so a value containing '=' loads whole.
                // A repeated key makes Add throw.
                var items = s.Split(new[] { '=' }, 2);

                if (items.Length == 1)
                {
                    // Every occurrence of Index's digits is removed before trimming, so with Index
                    // 1 both "IntSSID1" and "IntSSID 1" become "IntSSID" and match the property
                    // name.
                    keyValues.Add(items.First().Replace(Index.ToString(), "").Trim(), "");
                }
                else if (items.Length == 2)
                {
                    keyValues.Add(items.First().Replace(Index.ToString(), "").Trim(), items.Last().Trim());
                }
            });

            GetType()
                .GetProperties()
                .ToList()
                .ForEach(p =>
                {
                    var key = p.Name;

                    if (keyValues.ContainsKey(key))
                        p.SetValue(this, keyValues[key]);
                });

            _hasLoaded = true;
        }

        public string FormatParams(bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            // Tagged properties are grouped by their ParamBlock name and written block by block.
            var cache = new Dictionary<string, List<PropertyInfo>>();

            var ps = GetType().GetProperties().ToList();

            ps.ForEach(p =>
            {
                var attrs = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;

                if (attrs == null || string.IsNullOrEmpty(attrs.ParamBlock))
                    return;

                if (cache.ContainsKey(attrs.ParamBlock))
                {
                    cache[attrs.ParamBlock].Add(p);
                }
                else
                {
                    var newAttrs = new List<PropertyInfo>() { p };
                    cache.Add(attrs.ParamBlock, newAttrs);
                }
            });

            // Unlike the occlusion model, every tagged property is written, even when null or
            // empty, e.g. Index 1 with no password gives "Pwd 1 = ,".
            cache.ToList().ForEach(kv =>
            {
                kv.Value.ForEach(p =>
                {
                    // E.g. Index 1 with IntSSID "abc" gives "IntSSID 1 = abc,", and LoadParams
                    // strips the " 1" back off.
                    sb.Append($"{p.Name} {Index} = {this.GetObjectPropertyValue(this, p.Name)},");
                });
            });

            return sb.ToString();
        }
    }
}
