/*
 * Holds Wi-Fi settings read from one comma-separated "key = value" string. It fills its own
 * properties from that string, then cuts the text from the first EncryptSw onward into
 * WifiSetItemModel entries and a list of scanned networks. FormatParams writes a "[WifiSet]"
 * block, comparing against the string LoadParams kept, so LoadParams has to run first. _hasLoaded
 * lets loading happen once per instance. Picking a scanned network copies its SSID and modes into
 * the selected entry, and IsDataChanged joins the entries' change state with the base class's.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.Model
{
    public class WifiSetModel : ModelBase, IOperateParams
    {
        private string _ap;
        private string _extSSID;
        /// <summary>
        /// Set at the end of a load, or when the string has no EncryptSw part; after that every
        /// LoadParams call returns at once, so Wifis and WifiSearchInfos are never filled twice.
        /// </summary>
        private bool _hasLoaded;
        private string _isMultiHotSpot;
        private string _isOpen;
        private string _moduleType;
        /// <summary>
        /// Raw string given to LoadParams; FormatParams parses it as the baseline that decides
        /// which keys may be written and which values count as changed.
        /// </summary>
        private string _prevCfgStr;
        private string _pwd;
        private string _wifiUploadServerIp;


        private WifiSetItemModel _selectWifi;
        private WifiInfo _selectSearchWifi;
        private bool _ShowWifiSearch;

        private string extSSIDTemp = string.Empty;

        public WifiSetModel()
        {
            Wifis = new List<WifiSetItemModel>();
            WifiSearchInfos = new ObservableCollection<WifiInfo>();
        }

        public List<WifiSetItemModel> Wifis { get; set; }

        public WifiSetItemModel SelectWifi
        {
            set
            {
                RaisePropertyChanged(() => SelectWifi, ref _selectWifi, value);
            }
            get { return _selectWifi; }
        }

        public ObservableCollection<WifiInfo> WifiSearchInfos { get; set; }

        /// <summary>
        /// After storing the pick, copies its SSID and its auth and encryption modes, as strings,
        /// into the selected entry, but only when an entry is selected and the pick has a non-empty
        /// SSID; the blank first row added by LoadParams therefore changes nothing.
        /// </summary>
        public WifiInfo SelectSearchWifi
        {
            set
            {
                RaisePropertyChanged(() => SelectSearchWifi, ref _selectSearchWifi, value);
                if (SelectWifi != null && value != null && !string.IsNullOrEmpty(value.SSID))
                {
                    SelectWifi.IntSSID = value.SSID;
                    SelectWifi.Encrypt = value.EncryptMode.ToString();
                    SelectWifi.AuthMode = value.AuthMode.ToString();
                }
            }
            get { return _selectSearchWifi; }
        }

        /// <summary>
        /// Properties carrying ParamBlock("WifiSet") are the ones FormatParams writes; LoadParams
        /// fills a property only when a key equals its name exactly, case included, so this
        /// lower-case name is the key text.
        /// </summary>
        [ParamBlock("WifiSet")]
        public string isOpen
        {
            set { RaisePropertyChanged(() => isOpen, ref _isOpen, value); }
            get { return _isOpen; }
        }

        [ParamBlock("WifiSet")]
        public string ModuleType
        {
            set { RaisePropertyChanged(() => ModuleType, ref _moduleType, value); }
            get { return _moduleType; }
        }

        [ParamBlock("WifiSet")]
        public string IsMultiHotSpot
        {
            set { RaisePropertyChanged(() => IsMultiHotSpot, ref _isMultiHotSpot, value); }
            get { return _isMultiHotSpot; }
        }

        [ParamBlock("WifiSet")]
        public string ExtSSID
        {
            set { RaisePropertyChanged(() => ExtSSID, ref _extSSID, value); }
            get { return _extSSID; }
        }

        [ParamBlock("WifiSet")]
        public string Ap
        {
            set { RaisePropertyChanged(() => Ap, ref _ap, value); }
            get { return _ap; }
        }

        [ParamBlock("WifiSet")]
        public string Pwd
        {
            set { RaisePropertyChanged(() => Pwd, ref _pwd, value); }
            get { return _pwd; }
        }

        [ParamBlock("WifiSet")]
        public string wifiUploadServerIp
        {
            set { RaisePropertyChanged(() => wifiUploadServerIp, ref _wifiUploadServerIp, value); }
            get { return _wifiUploadServerIp; }
        }

        public bool ShowWifiSearch
        {
            set { RaisePropertyChanged(() => ShowWifiSearch, ref _ShowWifiSearch, value); }
            get { return _ShowWifiSearch; }
        }

        #region IOperateParams Members

        public void LoadParams(string cfgStr)
        {
            // Null or empty input leaves the model unchanged and still unloaded, so a later call
            // with real text can load it.
            if (string.IsNullOrEmpty(cfgStr) || _hasLoaded)
                return;
            _prevCfgStr = cfgStr;
            var sections = cfgStr.Split(',').ToList();
            if (sections.Count < 1)
                return;

            var keyValues = new Dictionary<string, string>();
            sections.ForEach(s =>
            {
                // A piece with no '=' becomes a key with an empty value. Only the first '=' splits
                // key from value, so a value containing '=' loads whole. A key that repeats makes
                // Dictionary.Add throw.
                var kv = s.Split(new[] { '=' }, 2);
                if (kv.Length == 1)
                    keyValues.Add(kv.First().Trim(), "");
                else if (kv.Length == 2)
                    keyValues.Add(kv.First().Trim(), kv.Last().Trim());
            });

            // Any public property whose name matches a key gets the raw value string, whether or
            // not it has ParamBlock; keys matching no property are ignored here.
            var props = GetType().GetProperties().ToList();
            props.ForEach(p =>
            {
                if (keyValues.ContainsKey(p.Name))
                    p.SetValue(this, keyValues[p.Name]);
            });

            // Everything from the first EncryptSw on describes networks; without it only the
            // top-level keys above are loaded.
            var wifiIndex = cfgStr.IndexOf("EncryptSw", StringComparison.Ordinal);
            if (wifiIndex < 0)
            {
                _hasLoaded = true;
                return;
            }

            var wifiStr = cfgStr.Substring(wifiIndex).Split(',').ToList();
            var wifiCount = wifiStr.Count(p => p.Contains("EncryptSw"));
            var searchWifiCount = wifiStr.Count(p => p.Contains("SignalLevel"));
            // This assumes every network entry has the same number of pieces. For example, 12
            // pieces before the first search result and 3 EncryptSw give 4 pieces per entry.
            // wifiCount is at least 1 here, because the cut text starts with EncryptSw.
            var entryPieceCount = wifiStr.FindIndex(p => p.StartsWith("SSID 0") || p.Contains("SignalLevel"));
            if (entryPieceCount < 0)
                entryPieceCount = wifiStr.Count;
            // Integer division drops leftovers: 14 pieces over 3 networks gives 4 pieces each, and
            // the last 2 pieces go to no entry.
            var wifiPropertyCount = entryPieceCount / wifiCount;
            var strBuilder = new StringBuilder();
            for (var n = 1; n <= wifiCount; n++)
            {
                strBuilder.Clear();
                // Entry n starts at piece (n - 1) * size, so with size 4 the second entry takes
                // pieces 4 to 7.
                var startIndex = wifiPropertyCount * (n - 1);
                for (var j = 0; j < wifiPropertyCount; j++)
                {
                    strBuilder.Append(wifiStr[startIndex + j]);
                    strBuilder.Append(",");
                }
                // Drops the comma after the entry's last piece before the text goes to the entry's
                // LoadParams.
                strBuilder.Remove(strBuilder.Length - 1, 1);
                // Index counts from 0 while the display name counts from 1, so the first entry is
                // Index 0 named IntSSID-1.
                var wifi = new WifiSetItemModel { Index = n - 1, WifiName = string.Format("IntSSID-{0}", n) };
                wifi.LoadParams(strBuilder.ToString());
                Wifis.Add(wifi);
            }

            if (Wifis.Count > 0)
                SelectWifi = Wifis[0];

            if (searchWifiCount > 0)
            {
                ShowWifiSearch = true;
                // Placeholder row with an empty SSID and both modes at 4 heads the scan list
                // whenever any scan result exists.
                WifiSearchInfos.Add(new WifiInfo { SSID = string.Empty, SSIDAndSignal = string.Empty, AuthMode = 4, EncryptMode = 4 });
            }
            else
                ShowWifiSearch = false;

            // Scan results are numbered by the digit in keys such as "SSID 0 =", from 0 up to
            // searchWifiCount - 1; each number is searched across all pieces, so their order in
            // the string does not matter.
            for (var i = 0; i < searchWifiCount; i++)
            {
                foreach (var s in wifiStr)
                {
                    if (s.StartsWith(string.Format("SSID {0} =", i)))
                    {
                        var ssid = s.Replace(string.Format("SSID {0} = ", i), string.Empty);
                        // A missing AuthMode or EncryptMode keeps the default 4; for example "SSID
                        // 1 = Lab" with "SignalLevel 1 = -60" shows as "Lab  (-60dBm)".
                        var signalLevel = wifiStr.FirstOrDefault(x => x.Contains(string.Format("SignalLevel {0} =", i)));
                        var authMode = wifiStr.FirstOrDefault(x => x.Contains(string.Format("AuthMode {0} =", i)));
                        var encryptMode = wifiStr.FirstOrDefault(x => x.Contains(string.Format("EncryptMode {0} =", i)));
                        var auth = 4;
                        var enMode = 4;
                        if (!string.IsNullOrEmpty(signalLevel))
                            signalLevel = signalLevel.Replace(string.Format("SignalLevel {0} =", i), string.Empty).Trim();
                        if (!string.IsNullOrEmpty(authMode))
                            auth = Convert.ToInt32(authMode.Replace(string.Format("AuthMode {0} =", i), string.Empty).Trim());
                        if (!string.IsNullOrEmpty(encryptMode))
                            enMode = Convert.ToInt32(encryptMode.Replace(string.Format("EncryptMode {0} =", i), string.Empty).Trim());
                        WifiSearchInfos.Add(new WifiInfo { SSID = ssid, SSIDAndSignal = ssid + "  (" + signalLevel + "dBm)", AuthMode = auth, EncryptMode = enMode });
                    }
                }
            }

            _hasLoaded = true;
        }

        /// <summary>
        /// Builds "name = value" text for every ParamBlock property plus each entry's own output,
        /// parses it and the loaded string into dictionaries, and emits keys found in both;
        /// saveToMulti only goes to the entries.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sbCurrent = new StringBuilder();
            var sbChanged = new StringBuilder();
            var title = "[WifiSet]";
            sbChanged.AppendLine(title);
            var props = GetType().GetProperties().ToList();
            props.ForEach(p =>
            {
                var attr = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (attr == null || string.IsNullOrEmpty(attr.ParamBlock))
                    return;
                var propertyValue = GetObjectPropertyValue(this, p.Name);
                sbCurrent.Append(p.Name + " = " + propertyValue + ",");
            });
            Wifis.ForEach(c =>
            {
                sbCurrent.Append(c.FormatParams(saveToMulti, saveAllParams));
            });

            sbCurrent.Remove(sbCurrent.Length - 1, 1);

            var dictSrc = new Dictionary<string, string>();
            var dictCurr = new Dictionary<string, string>();
            GetSrcParamDict(_prevCfgStr, dictSrc);
            GetSrcParamDict(sbCurrent.ToString(), dictCurr);

            // A key missing from the loaded string is never written, even when its property now
            // has a value; with saveAllParams every shared key is written, otherwise only those
            // whose value differs.
            foreach (var item in dictCurr)
            {
                if (dictSrc.ContainsKey(item.Key))
                {
                    if (saveAllParams)
                        sbChanged.Append(item.Key + " = " + item.Value + ",");
                    else if (!dictSrc[item.Key].Equals(item.Value))
                        sbChanged.Append(item.Key + " = " + item.Value + ",");
                }
            }
            // Removes the final character, normally the comma after the last written pair, before
            // the block is closed with a line break.
            sbChanged.Remove(sbChanged.Length - 1, 1);
            sbChanged.Append("\r\n");
            var result = sbChanged.ToString();
            result = RemoveEmptyTag("WifiSet", result);
            // Clears any comma left right before a line break, so the block's last value ends the
            // line cleanly.
            result = result.Replace(",\r\n", "\r\n");
            return result;
        }

        public bool IsDataChanged()
        {
            // One changed entry is enough to report the whole model as changed, whatever the base
            // check returns.
            var wifiChanged = Wifis.Count(c => c.IsDataChanged()) > 0;
            return wifiChanged || base.IsDataChanged();
        }

        #endregion
    }
}
