/*
 * Represents one IP camera as a set of string properties filled from a flat comma-separated config
 * string in which every key carries a per-camera prefix. LoadParams strips "IPC{IpcIndex}" and
 * LoadSearchParams strips "SearchIPC{n}" before copying values onto properties of the same name,
 * each guarded by its own one-shot flag. The IpcOnLine and IpcInvaild setters turn numeric codes
 * into localized status text for display. FormatParams writes every ParamBlock-tagged property
 * back with the prefix restored and leaves a trailing comma for the caller to trim.
 */
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MIVOMEX.ParamSet.Model
{
    public class IpcCameraModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// The setter ignores null, so once assigned, Channel can be replaced but never cleared.
        /// </summary>
        private KeyValueModel _channel;
        public KeyValueModel Channel
        {
            get { return _channel; }
            set
            {

                if (value == null)
                {
                    return;
                }
                RaisePropertyChanged(() => Channel, ref _channel, value);
            }
        }
        public int localNum { get; set; }
        private bool _rowVisual = true;

        public bool RowVisual
        {
            get
            {
                return _rowVisual;
            }
            set
            {
                this.Set(() => RowVisual, ref _rowVisual, value);
            }
        }

        /// <summary>
        /// Camera number used to build the key prefix; it must be set before LoadParams and
        /// FormatParams, because both read it.
        /// </summary>
        public int IpcIndex { get; set; }
        private string _ptotocolType;

        [ParamBlock("IPCameraSet")]
        public string PtotocolType { get => _ptotocolType; set => RaisePropertyChanged(() => PtotocolType, ref _ptotocolType, value); }

        private string _deviceIP;

        [ParamBlock("IPCameraSet")]
        public string DeviceIP { get => _deviceIP; set => RaisePropertyChanged(() => DeviceIP, ref _deviceIP, value); }
        private string _netMask;

        [ParamBlock("IPCameraSet")]
        public string NetMask { get => _netMask; set => RaisePropertyChanged(() => NetMask, ref _netMask, value); }
        private string _macAddr;

        /// <summary>
        /// Has no ParamBlock attribute, so it can be loaded but is never written by FormatParams;
        /// the same holds for Version, LocalChnName and the two status properties.
        /// </summary>
        public string MacAddr { get => _macAddr; set => RaisePropertyChanged(() => MacAddr, ref _macAddr, value); }
        private string _userName;

        [ParamBlock("IPCameraSet")]
        public string UserName { get => _userName; set => RaisePropertyChanged(() => UserName, ref _userName, value); }
        private string _passWord;

        [ParamBlock("IPCameraSet")]
        public string PassWord { get => _passWord; set => RaisePropertyChanged(() => PassWord, ref _passWord, value); }
        private string _version;

        public string Version { get => _version; set => RaisePropertyChanged(() => Version, ref _version, value); }
        private string _localChn;

        [ParamBlock("IPCameraSet")]
        public string LocalChn { get => _localChn; set => RaisePropertyChanged(() => LocalChn, ref _localChn, value); }
        private string _localChnName;

        public string LocalChnName { get => _localChnName; set => Set(() => LocalChnName, ref _localChnName, value); }
        private string _ipcOnLine;

        public string IpcOnLine
        {
            get => _ipcOnLine; set
            {
                Set(() => IpcOnLine, ref _ipcOnLine, value);
                int result;
                // Code 1 shows Online and 2 shows Offline; any other number or non-numeric text
                // leaves the previous status text in place.
                if (int.TryParse(this.IpcOnLine, out result))
                {
                    switch (result)
                    {
                        case 1:
                            IpcOnlineStatus = ResourceHelper.FindKey("Online");
                            break;
                        case 2:
                            IpcOnlineStatus = ResourceHelper.FindKey("Offline");
                            break;
                    }
                }
            }
        }
        private string _ipcOnlineStatus;

        public string IpcOnlineStatus
        {
            get => _ipcOnlineStatus; set => Set(() => IpcOnlineStatus, ref _ipcOnlineStatus, value);
        }
        private string _ipcInvaild;

        [ParamBlock("IPCameraSet")]
        public string IpcInvaild
        {
            get => _ipcInvaild; set
            {
                // Null or blank input is dropped, so loading an entry with an empty value keeps
                // the previous code and status.
                if (string.IsNullOrEmpty(value) || value.Trim() == "")
                {
                    return;
                }
                RaisePropertyChanged(() => IpcInvaild, ref _ipcInvaild, value);
                int result;
                // Maps the two StructIpcInfoStatus codes to InValid and Valid text; other codes
                // leave IpcInvalidStatus unchanged.
                if (int.TryParse(this.IpcInvaild, out result))
                {
                    switch (result)
                    {
                        case (int)StructIpcInfoStatus.CONSTSTATUS_EMPTY:
                            IpcInvalidStatus = ResourceHelper.FindKey("InValid");
                            break;
                        case (int)StructIpcInfoStatus.CONSTSTATUS_IPCCAMERA:
                            IpcInvalidStatus = ResourceHelper.FindKey("Valid");
                            break;
                    }
                }
            }
        }
        private string _ipcInvalidStatus;

        public string IpcInvalidStatus
        {
            get => _ipcInvalidStatus; set => Set(() => IpcInvalidStatus, ref _ipcInvalidStatus, value);
        }
        private string _netDevPort;

        [ParamBlock("IPCameraSet")]
        public string NetDevPort { get => _netDevPort; set => RaisePropertyChanged(() => NetDevPort, ref _netDevPort, value); }
        /// <summary>
        /// Blocks reloading after the first successful LoadParams; empty input does not set it.
        /// </summary>
        private bool _hasLoaded;

        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
            {
                return;
            }

            if (string.IsNullOrEmpty(cfgStr))
            {
                return;
            }

            var lsSrcParams = cfgStr.Split(',').ToList();
            var lsSrcParamDict = new Dictionary<string, string>();
            if (!lsSrcParams.Any())
            {
                return;
            }
            // String.Replace removes every occurrence of the prefix: with IpcIndex 3,
            // "IPC3LocalChn" becomes LocalChn, while with IpcIndex 1, "IPC12LocalChn" becomes
            // "2LocalChn", which matches no property, so other cameras' entries are ignored.
            var strNoFormat = "IPC" + this.IpcIndex.ToString();
            // Channel is reset to a fresh KeyValueModel on each load.
            Channel = new KeyValueModel();
            lsSrcParams.ForEach(s =>
             {
                 // Splitting at the first '=' only keeps any further '=' inside the value; when a
                 // key repeats, the first value wins.
                 string[] values = s.Split(new[] { '=' }, 2);
                 if (values.Length == 1)
                 {
                     var emptyKey = values.First().Replace(strNoFormat, "").Trim();
                     if (!lsSrcParamDict.ContainsKey(emptyKey)) lsSrcParamDict.Add(emptyKey, "");
                     return;
                 }
                 else if (values.Length == 2 && !lsSrcParamDict.Keys.Contains(values.First().Replace(strNoFormat, "").Trim()))
                 {
                     lsSrcParamDict.Add(values.First().Replace(strNoFormat, "").Trim(), values.Last().Trim());
                 }
             });
            base.GetType().GetProperties().ToList().ForEach(p =>
            {
                if (lsSrcParamDict.ContainsKey(p.Name))
                {
                    p.SetValue(this, lsSrcParamDict[p.Name]);
                }
            });
            _hasLoaded = true;
        }

        /// <summary>
        /// A separate flag, so search data can be loaded once whether or not LoadParams has already
        /// run.
        /// </summary>
        private bool _hasLoadedSearch;

        public void LoadSearchParams(string cfgStr, int ipcIndex)
        {
            if (_hasLoadedSearch)
            {
                return;
            }

            if (string.IsNullOrEmpty(cfgStr))
            {
                return;
            }

            var lsSrcParams = cfgStr.Split(',').ToList();
            var lsSrcParamDict = new Dictionary<string, string>();
            if (!lsSrcParams.Any())
            {
                return;
            }
            // The prefix comes from the ipcIndex argument, not IpcIndex; with ipcIndex 2,
            // "SearchIPC2DeviceIP" becomes DeviceIP while "IPC2DeviceIP" keeps its prefix and
            // matches nothing.
            var strNoFormat = "SearchIPC" + ipcIndex.ToString();
            lsSrcParams.ForEach(s =>
            {
                // Unlike LoadParams this splits at every '=', so a piece with more than one '=' is
                // skipped; repeated keys keep their first value.
                string[] values = s.Split('=');
                if (values.Length == 1)
                {
                    var emptyKey = values.First().Replace(strNoFormat, "").Trim();
                    if (!lsSrcParamDict.ContainsKey(emptyKey)) lsSrcParamDict.Add(emptyKey, "");
                    return;
                }
                else if (values.Length == 2)
                {
                    string key = values.First().Replace(strNoFormat, "").Trim();
                    if (!lsSrcParamDict.Keys.Contains(key))
                    {
                        lsSrcParamDict.Add(key, values.Last().Trim());
                    }
                }
            });
            base.GetType().GetProperties().ToList().ForEach(p =>
            {
                if (lsSrcParamDict.ContainsKey(p.Name))
                {
                    p.SetValue(this, lsSrcParamDict[p.Name]);
                }
            });

            _hasLoadedSearch = true;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            var cache = new Dictionary<string, List<PropertyInfo>>();
            // Grouping by block name here serves only to select properties that carry a ParamBlock
            // attribute; no block header is written.
            base.GetType().GetProperties().ToList().ForEach(p =>
            {
                var pMetaData = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;

                if (string.IsNullOrEmpty(pMetaData?.ParamBlock)) return;

                if (cache.ContainsKey(pMetaData.ParamBlock))
                {
                    cache[pMetaData.ParamBlock].Add(p);
                }
                else
                {
                    var lsPInfo = new List<PropertyInfo> { p };
                    cache.Add(pMetaData.ParamBlock, lsPInfo);
                }
            });

            cache.ToList().ForEach(kv =>
            {
                // Every tagged property is written, changed or not, and saveToMulti and
                // saveAllParams take no part; e.g. with IpcIndex 2 and LocalChn "1" this appends
                // "IPC2LocalChn = 1,".
                kv.Value.ForEach(p =>
                {
                    sb.Append(string.Format("IPC{0}{1} = {2},",
                        this.IpcIndex,
                        p.Name, GetObjectPropertyValue(this, p.Name
                        )));
                });
            });
            // The result keeps its trailing comma; IpcSetModel.FormatParams removes the final one
            // after joining all cameras.
            return sb.ToString();
        }
    }
}
