/*
 * Holds per-server alarm-information upload settings as "1"/"0" string flags, reads them from a
 * comma-separated "key = value" configuration text and writes them back in that form. The
 * container model finds which two-digit server indices the text names, builds one item model per
 * index, lets each item pick its own "ServerNN"-prefixed keys, and hands the same text to a
 * separate upload-set model. On output it joins the items' pairs and keeps only keys that existed
 * in the loaded text, and unless every parameter is requested, only those whose value changed. It
 * then appends the upload-set model's output. Inside each item, paired string and bool properties
 * keep a master attach-upload flag in step with three per-category flags.
 */
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using log4net;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// One server's settings. ServerIndex must be set before LoadParams or FormatParams because it
    /// forms every key prefix.
    /// </summary>
    public class SuBiaoAlarmInfoUploadItemModel : ModelBase, IOperateParams
    {
        public string ServerName { get; set; }
        public int ServerIndex { get; set; }

        /// <summary>
        /// String forms of a checked and an unchecked flag, compared against values read from the
        /// configuration text.
        /// </summary>
        private string isChecked = "1";
        private string unChecked = "0";

        private string _alarmInfoUpload;
        /// <summary>
        /// Master attach-upload flag. Setting it to "1" checks all three category flags only when
        /// none is checked, and any other value clears all three. The category setters then
        /// re-derive this flag through CheckAttachUploadChecked.
        /// </summary>
        [ParamBlock("SuBiaoAlarmInfoUploadSet")]
        public string AttachUpload
        {
            get => _attachUpload;
            set { 
                if (_attachUpload != value)
                {
                    _attachUpload = value;
                    RaisePropertyChanged(() => AttachUpload);
                    IsChanged = true;
                    // Trace of clearing with all three categories checked: clearing DSM re-derives
                    // this flag as "1" while ADAS and BSD remain checked, clearing ADAS leaves it
                    // "1", and clearing BSD sets it back to "0".
                    if (_attachUpload == isChecked)
                    {
                        CheckSubAttachUploadChecked(true);
                    }
                    else
                        CheckSubAttachUploadChecked(false);
                }
            }
        }
        /// <summary>
        /// Derives the master flag from the three category flags: "1" if any is checked, otherwise
        /// "0". It marks the item changed even when the master value was already right, so every
        /// category toggle counts as a change.
        /// </summary>
        private void CheckAttachUploadChecked()
        {
            if(DSM_AttachUploadChecked || ADAS_AttachUploadChecked || BSD_AttachUploadChecked)
            {
                AttachUpload = isChecked;
            }else
                AttachUpload= unChecked;

            IsChanged = true;
        }

        /// <summary>
        /// Pushes a master-flag change down to the category flags. It does nothing while any
        /// category string is null or empty, so a master value read before all three category
        /// values does not set them.
        /// </summary>
        private void CheckSubAttachUploadChecked(bool check)
        {
            if(string.IsNullOrEmpty(_BSD_AttachUpload) || string.IsNullOrEmpty(_ADAS_AttachUpload) || string.IsNullOrEmpty(_DSM_AttachUpload))
            {
                return;
            }
            if (check)
            {
                // Checking the master fills in categories only when none is set, so a partial
                // selection such as only ADAS checked is kept.
                if(!DSM_AttachUploadChecked && !ADAS_AttachUploadChecked && !BSD_AttachUploadChecked)
                {
                    DSM_AttachUploadChecked = true;
                    ADAS_AttachUploadChecked = true;
                    BSD_AttachUploadChecked = true;
                }                
            }
            else
            {
                // Each of these setters calls CheckAttachUploadChecked. The master field already
                // holds the new value, so the re-entry stops once the flags agree.
                DSM_AttachUploadChecked = false;
                ADAS_AttachUploadChecked = false;
                BSD_AttachUploadChecked = false;
            }            
        }

        /// <summary>
        /// Setting this flag raises change notification but does not touch any attach flag.
        /// </summary>
        [ParamBlock("SuBiaoAlarmInfoUploadSet")]
        public string AlarmInfoUpload
        {
            get => _alarmInfoUpload;
            set => RaisePropertyChanged(() => AlarmInfoUpload, ref _alarmInfoUpload, value);
        }
        private bool _hasLoaded;
        private string _attachUpload;
        private string _dsm_AttachUpload;
        /// <summary>
        /// Category string properties. Their leading underscore becomes part of the key, e.g.
        /// "Server01_DSM_AttachUpload". Each setter mirrors the value into the matching bool, and
        /// any value other than "1" counts as unchecked. IsChanged is set only indirectly, when the
        /// bool actually changes and its setter calls CheckAttachUploadChecked.
        /// </summary>
        [ParamBlock("SuBiaoAlarmInfoUploadSet")]
        public string _DSM_AttachUpload
        {
            get => _dsm_AttachUpload;
            set
            {
                if (_dsm_AttachUpload != value)
                {
                    _dsm_AttachUpload = value;
                    RaisePropertyChanged(() => _DSM_AttachUpload);
                    if (value == isChecked)
                    {
                        DSM_AttachUploadChecked = true;
                    }
                    else
                    {
                        DSM_AttachUploadChecked = false;
                    }
                }
            }
        }
        private string _adas_AttachUpload;
        [ParamBlock("SuBiaoAlarmInfoUploadSet")]
        public string _ADAS_AttachUpload
        {
            get => _adas_AttachUpload;
            set
            {
                if (_adas_AttachUpload != value)
                {
                    _adas_AttachUpload = value;
                    RaisePropertyChanged(() => _ADAS_AttachUpload);
                    // The literal "1" is the same value as isChecked.
                    if (value == "1")
                    {
                        ADAS_AttachUploadChecked = true;
                    }
                    else
                    {
                        ADAS_AttachUploadChecked = false;
                    }
                }
            }
        }
        private string _bsd_AttachUpload;
        [ParamBlock("SuBiaoAlarmInfoUploadSet")]
        public string _BSD_AttachUpload
        {
            get => _bsd_AttachUpload;
            set
            {
                if (_bsd_AttachUpload != value)
                {
                    _bsd_AttachUpload = value;
                    RaisePropertyChanged(() => _BSD_AttachUpload);
                    if (value == isChecked)
                    {
                        BSD_AttachUploadChecked = true;
                    }
                    else
                    {
                        BSD_AttachUploadChecked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Bool views of the category flags for binding. Each setter writes the backing string
        /// field directly rather than the string property, so it does not loop back into this
        /// setter and raises no notification for the string. It then re-derives the master flag.
        /// </summary>
        private bool _bsd_AttachUploadChecked;
        public bool BSD_AttachUploadChecked {
            get => _bsd_AttachUploadChecked;
            set
            {
                if (_bsd_AttachUploadChecked != value)
                {
                    _bsd_AttachUploadChecked = value;
                    RaisePropertyChanged(() => BSD_AttachUploadChecked);
                    if (value)
                        _bsd_AttachUpload = isChecked;
                    else
                        _bsd_AttachUpload = unChecked;
                    CheckAttachUploadChecked();
                }
            }
        }
        private bool _adas_AttachUploadChecked;
        public bool ADAS_AttachUploadChecked {
            get => _adas_AttachUploadChecked;
            set
            {
                if (_adas_AttachUploadChecked != value)
                {
                    _adas_AttachUploadChecked = value;
                    RaisePropertyChanged(() => ADAS_AttachUploadChecked);
                    if (value)
                        _adas_AttachUpload = isChecked;
                    else
                        _adas_AttachUpload = unChecked;
                    CheckAttachUploadChecked();
                }
            }
        }

        private bool _dsm_AttachUploadChecked;
        public bool DSM_AttachUploadChecked {
            get => _dsm_AttachUploadChecked;
            set
            {
                if (_dsm_AttachUploadChecked != value)
                {
                    _dsm_AttachUploadChecked = value;
                    RaisePropertyChanged(() => DSM_AttachUploadChecked);                    
                    if (value)
                        _dsm_AttachUpload = isChecked;
                    else
                        _dsm_AttachUpload = unChecked;
                    CheckAttachUploadChecked();
                }
            }
        }

        /// <summary>
        /// Reads this server's values from the whole configuration text, which also holds other
        /// servers' keys. It runs once per instance, and a null or empty text leaves the item
        /// unloaded, so a later call can still load.
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
                return;
            if (string.IsNullOrEmpty(cfgStr))
                return;

            // The text is split into tokens on commas, then each token on '='; keys and values are
            // trimmed. A token with no '=' becomes a key with an empty value, and a token with two
            // or more '=' signs is dropped. A repeated key makes Dictionary.Add throw, and nothing
            // here catches it.
            var lines = cfgStr.Split(',').ToList();
            var kvDict = new Dictionary<string, string>();

            if (!lines.Any()) return;
            lines.ForEach(s =>
            {
                var con = s.Split('=');
                if (con.Length == 1)
                {
                    kvDict.Add(con.First().Trim(), "");
                }
                else if (con.Length == 2)
                {
                    kvDict.Add(con.First().Trim(), con.Last().Trim());
                }
            });


            // Every public property is matched by name, not only those marked with ParamBlock. For
            // example, with ServerIndex 3, AlarmInfoUpload looks for "Server03AlarmInfoUpload".
            // Values go through the property setters, so the order in which properties are visited
            // decides how the attach flags settle.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                string tmpStr = string.Format($"Server{ServerIndex:D2}{p.Name}");
                if (kvDict.ContainsKey(tmpStr))
                {
                    p.SetValue(this, kvDict[tmpStr]);
                }
            });

            // The flag is set only after the values were applied, so an exception above leaves the
            // instance able to load again.
            _hasLoaded = true;
        }

        /// <summary>
        /// Emits one "ServerNNName = value," pair per property marked with ParamBlock, each ending
        /// with a comma, e.g. "Server01AlarmInfoUpload = 1,". Properties are grouped by block name
        /// before output. Any exception returns an empty string.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            try
            {
                var strBlder = new StringBuilder();
                var cache = new Dictionary<string, List<PropertyInfo>>();

                // Properties without the attribute, or with an empty block name, are skipped, so
                // ServerName, ServerIndex and the bool views are never written.
                GetType().GetProperties().ToList().ForEach(p =>
                {
                    var pAttr = p.GetCustomAttributes(typeof(ParamBlockAttribute), false)
                    .FirstOrDefault() as ParamBlockAttribute;

                    if (pAttr == null || string.IsNullOrEmpty(pAttr.ParamBlock))
                        return;
                    if (cache.ContainsKey(pAttr.ParamBlock))
                    {
                        cache[pAttr.ParamBlock].Add(p);
                    }
                    else
                    {
                        var list = new List<PropertyInfo> { p };
                        cache.Add(pAttr.ParamBlock, list);
                    }
                });

                cache.ToList().ForEach(kv =>
                {
                    kv.Value.ForEach(p =>
                    {
                        strBlder.Append($"Server{ServerIndex:D2}{p.Name} = {GetObjectPropertyValue(this, p.Name)},");
                    });
                });
                return strBlder.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Container for all servers' settings plus the separate upload-set section. LoadParams must
    /// run before FormatParams, because the output keeps only keys found in the loaded text.
    /// </summary>
    public class SuBiaoAlarmInfoUploadModel : ModelBase, IOperateParams
    {
        public SuBiaoAlarmInfoUploadModel()
        {
            Servers = new ObservableCollection<SuBiaoAlarmInfoUploadItemModel>();
            SuBiaoUploadSet = new SubiaoUploadSetModel();
            // Logger resolved through the service locator. FormatParams calls it with a null
            // check.
            _logger = CommonServiceLocator.ServiceLocator.Current.GetInstance<log4net.ILog>();
        }

        private bool _hasLoaded;
        /// <summary>
        /// The text given to LoadParams, kept as the baseline FormatParams compares against.
        /// </summary>
        private string _prevCfgStr;
        private readonly ILog _logger;

        private ObservableCollection<SuBiaoAlarmInfoUploadItemModel> _servers;
        public ObservableCollection<SuBiaoAlarmInfoUploadItemModel> Servers
        {
            get => _servers;
            set => Set(() => Servers, ref _servers, value);
        }

        public SubiaoUploadSetModel SuBiaoUploadSet { get; set; }


        private bool _ShowServers = true;
        public bool ShowServers
        {
            get => _ShowServers;
            set => Set(() => ShowServers, ref _ShowServers, value);
        }

        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
                return;

            if (string.IsNullOrEmpty(cfgStr))
                return;
            _prevCfgStr = cfgStr;

            // Every "Server" followed by two digits yields an index, e.g.
            // "Server03AlarmInfoUpload" gives 3. Each index is added once, in order of first
            // appearance.
            var regex = new System.Text.RegularExpressions.Regex("Server(\\d\\d)");
            var matches = regex.Matches(cfgStr);
            var results = new List<int>();

            foreach (System.Text.RegularExpressions.Match ma in matches)
            {
                if (ma.Groups.Count > 1)
                {
                    var indexReal = Convert.ToInt32(ma.Groups[1].Value);
                    // Index 6 is kept only when the current user holds the "config.showSeventhBb"
                    // permission. Otherwise that server gets no item and its keys are never
                    // written back.
                    if(indexReal==6)
                    {
                        if(Framework.Manager.UserPrivilegeManager.Instance.HasXmlPermission("config.showSeventhBb"))
                        {
                            if (!results.Contains(indexReal))
                            {
                                results.Add(Convert.ToInt32(ma.Groups[1].Value));
                            }
                        }
                    }
                    else
                    {
                        if (!results.Contains(indexReal))
                        {
                            results.Add(Convert.ToInt32(ma.Groups[1].Value));
                        }
                    }
                    
                }
            }

            // Each item receives the full text and selects its own keys by prefix. Its display
            // name comes from the resource key "SuBiaoServerNN".
            results.ForEach(serverId =>
            {
                var tmpModel = new SuBiaoAlarmInfoUploadItemModel
                {
                    ServerIndex = serverId,
                    ServerName = ResourceHelper.FindKey($"SuBiaoServer{serverId:D2}")
                };
                tmpModel.LoadParams(cfgStr);
                Servers.Add(tmpModel);
            });

            // The upload-set section reads the same text independently of the servers.
            SuBiaoUploadSet.LoadParams(cfgStr);

            _hasLoaded = true;

            // The server list is hidden when the text named no servers, or only index 6 without
            // the permission.
            ShowServers = Servers.Count > 0;
        }


        /// <summary>
        /// Builds the output section: a "[SuBiaoAlarmInfoUploadSet]" header line, the server pairs
        /// filtered against the loaded text, then the upload-set model's output. Any exception is
        /// logged at debug level and yields an empty string.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            try
            {
                var strBlder = new StringBuilder();
                StringBuilder srcBuilder = new StringBuilder();

                foreach (var i in Servers)
                {
                    strBlder.Append(i.FormatParams(saveToMulti, saveAllParams));
                }

                if (strBlder.Length > 0)
                {
                    // Drops the trailing comma left by the last item and ends the line.
                    strBlder = strBlder.Remove(strBlder.Length - 1, 1).Append("\r\n");
                }
                var retr = strBlder.ToString();


                // Both the loaded text and the fresh output are parsed into key/value dictionaries
                // so values can be compared key by key.
                var prevDict = new Dictionary<string, string>();
                var currDict = new Dictionary<string, string>();
                GetSrcParamDict(_prevCfgStr, prevDict);
                GetSrcParamDict(retr, currDict);
                var tagStr = "[SuBiaoAlarmInfoUploadSet]";
                srcBuilder.AppendLine(tagStr);
                currDict.ToList().ForEach(p =>
                {
                    var k = p.Key;
                    // A key absent from the loaded text is never written, whatever its current
                    // value.
                    if (prevDict.ContainsKey(k))
                    {
                        var v = p.Value;
                        // With saveAllParams, every known key is written. Otherwise only keys
                        // whose value differs from the loaded text are written, by ordinal
                        // case-sensitive comparison. For example, "Server01AlarmInfoUpload" loaded
                        // as "0" and now "1" is written, while an unchanged key is left out.
                        if (saveAllParams)
                        {
                            srcBuilder.Append(k + " = " + v + ",");
                        }
                        else
                        {
                            if (!prevDict[k].Equals(v))
                            {
                                srcBuilder.Append(k + " = " + v + ",");
                            }
                        }
                    }
                });
                // Removes the comma after the last written pair. When no pair was written, the
                // last character is the header's line end, so nothing is removed.
                if (srcBuilder.Length > 0 && srcBuilder[srcBuilder.Length - 1] == ',')
                {
                    srcBuilder.Remove(srcBuilder.Length - 1, 1);
                }
                srcBuilder.Append("\r\n");
                srcBuilder.Append(SuBiaoUploadSet.FormatParams(saveToMulti, saveAllParams));

                retr = srcBuilder.ToString();
                retr = RemoveEmptyTag(tagStr, retr);
                // Strips any comma that ends a line anywhere in the result, including inside the
                // upload-set model's part.
                retr = retr.Replace(",\r\n", "\r\n");

                return retr;
            }
            catch (Exception ex)
            {
                _logger?.Debug("SuBiaoAlarmInfoUploadModel FormatParams:" + ex.Message);
                return string.Empty;
            }
        }
        /// <summary>
        /// Reports a change when the base model, the upload-set model or any server item reports
        /// one. It is declared with new, so it hides the base method, and only callers typed as
        /// SuBiaoAlarmInfoUploadModel reach this version.
        /// </summary>
        public new bool IsDataChanged()
        {
            return (base.IsDataChanged()) || SuBiaoUploadSet.IsDataChanged()
                || Servers.Count(p => p.IsDataChanged()) > 0;
        }
    }
}
