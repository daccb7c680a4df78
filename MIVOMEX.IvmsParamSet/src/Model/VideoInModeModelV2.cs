/*
 * Holds the video input mode settings in two forms. VideoInModeModelEx keeps one CurChannelMode
 * string and takes its first assigned value as the baseline for change detection. It writes that
 * value under [VideoInMode] only if it existed in the loaded string and, unless all values are
 * requested, only if it changed. VideoInModeModel presents a list of selectable modes:
 * LoadChannelModes first fills a cache from ChannelModes.xml for one terminal model. LoadParams
 * then turns the ChannelMode bit mask into ordered nodes from that cache and checks the node
 * matching CurChannelMode, whose ModeValue FormatParams writes back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.Utilities;
using Prism.Mvvm;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// One selectable mode: ModeValue is what gets written as CurChannelMode, Index is its 1-based
    /// position in the loaded list, and the five string properties hold the matching attributes
    /// from ChannelModes.xml.
    /// </summary>
    public class VideoInModeItemModel : ModelBase
    {
        private string _AHD_1080P;

        private string _AHD_720P;

        private string _CVBS_960H;

        private int _index;

        private string _IPC_1080P;

        private string _IPC_720P;
        private bool _isChecked;

        private string _modeValue;

        public bool IsChecked
        {
            get => _isChecked;
            set => Set(() => IsChecked, ref _isChecked, value);
        }

        public int Index
        {
            get => _index;
            set => Set(() => Index, ref _index, value);
        }

        public string CVBS_960H
        {
            get => _CVBS_960H;
            set => Set(() => CVBS_960H, ref _CVBS_960H, value);
        }

        public string AHD_720P
        {
            get => _AHD_720P;
            set => Set(() => AHD_720P, ref _AHD_720P, value);
        }

        public string AHD_1080P
        {
            get => _AHD_1080P;
            set => Set(() => AHD_1080P, ref _AHD_1080P, value);
        }

        public string IPC_1080P
        {
            get => _IPC_1080P;
            set => Set(() => IPC_1080P, ref _IPC_1080P, value);
        }

        public string IPC_720P
        {
            get => _IPC_720P;
            set => Set(() => IPC_720P, ref _IPC_720P, value);
        }

        public string ModeValue
        {
            get => _modeValue;
            set => Set(() => ModeValue, ref _modeValue, value);
        }
    }

    public class VideoInModeModelEx : ModelBase, IOperateParams
    {
        private string _curChannelMode;
        private bool _hasLoaded;
        /// <summary>
        /// Raw string from LoadParams; FormatParams parses it again to find which keys existed and
        /// their loaded values.
        /// </summary>
        private string _prevCfgStr;
        /// <summary>
        /// The first value ever assigned to CurChannelMode; isFirstLoad turns false after that
        /// assignment, so later edits cannot move this baseline.
        /// </summary>
        private string firstChannelModl = string.Empty;
        private bool isFirstLoad = true;

        [ParamBlock("VideoInMode")]
        public string CurChannelMode
        {
            get => _curChannelMode;
            set
            {
                Set(() => CurChannelMode, ref _curChannelMode, value);
                // If the loaded string has no CurChannelMode key, the first user edit becomes the
                // baseline and IsDataChanged stays false after it.
                if (isFirstLoad)
                {
                    firstChannelModl = value;
                    isFirstLoad = false;
                }
            }
        }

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

            _prevCfgStr = cfgStr;
            // Flat "key = value" parsing: a piece with several '=' is dropped, a bare key gets an
            // empty value and a repeated key makes Dictionary.Add throw.
            var paramList = cfgStr.Split(',').ToList();
            var keyValues = new Dictionary<string, string>();
            if (!paramList.Any())
            {
                return;
            }

            paramList.ForEach(s =>
            {
                var kv = s.Split('=');
                if (kv.Length == 1)
                {
                    keyValues.Add(kv.First().Trim(), "");
                }

                else if (kv.Length == 2)
                {
                    keyValues.Add(kv.First().Trim(), kv.Last().Trim());
                }
            });
            GetType().GetProperties().ToList().ForEach(p =>
            {
                if (keyValues.ContainsKey(p.Name))
                {
                    p.SetValue(this, keyValues[p.Name]);
                }
            });
            // Set only after a full parse, so a call that returned early on an empty string can be
            // retried.
            _hasLoaded = true;
        }

        public bool IsDataChanged()
        {
            return firstChannelModl != CurChannelMode;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();

            // Groups every property with a non-empty ParamBlock attribute by block name so each
            // block gets one header; here that is CurChannelMode under VideoInMode.
            var cache = new Dictionary<string, List<PropertyInfo>>();
            GetType().GetProperties().ToList().ForEach(p =>
            {
                var ps = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (ps == null || string.IsNullOrEmpty(ps.ParamBlock))
                {
                    return;
                }

                if (cache.ContainsKey(ps.ParamBlock))
                {
                    cache[ps.ParamBlock].Add(p);
                }
                else
                {
                    var info = new List<PropertyInfo>
                    {
                        p
                    };
                    cache.Add(ps.ParamBlock, info);
                }
            });

            var srcParams = new Dictionary<string, string>();
            GetSrcParamDict(_prevCfgStr, srcParams);

            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine($"[{kv.Key}]");
                kv.Value.ForEach(p =>
                {
                    var key = p.Name;
                    // Only keys present in the loaded string are written. Example: loaded
                    // "CurChannelMode = 2" and now "4" gives "[VideoInMode]" then "CurChannelMode
                    // = 4"; still "2" leaves the header empty unless saveAllParams is true.
                    if (srcParams.ContainsKey(key))
                    {
                        var value = GetObjectPropertyValue(this, p.Name);
                        if (saveAllParams)
                        {
                            sb.Append(key + " = " + value + ",");
                        }
                        else
                        {
                            // string.Equals(object) is true only for a string with the same
                            // characters, so a non-string property value always counts as changed.
                            if (!srcParams[key].Equals(value))
                            {
                                sb.Append(key + " = " + value + ",");
                            }
                        }
                    }
                });
                // Removes the block's last character, normally the trailing comma, before closing
                // the line.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });
            var result = sb.ToString();
            // RemoveEmptyTags receives the grouped blocks so headers with no pairs under them can
            // be removed.
            result = RemoveEmptyTags(cache, result);
            result = result.Replace(",\r\n", "\r\n");
            return result;
        }
    }

    [ParamBlock("VideoInMode")]
    public class VideoInModeModel : ModelBase, IOperateParams
    {
        private bool _hasLoaded;
        private string _selectedModelId;
        private bool _supportMulType;

        /// <summary>
        /// Mode items from ChannelModes.xml keyed by ModeValue; LoadChannelModes must fill it
        /// before LoadParams, or no node is found.
        /// </summary>
        private readonly Dictionary<string, VideoInModeItemModel> _localCache =
            new Dictionary<string, VideoInModeItemModel>();
        public VideoInModeModel()
        {
            ChannelNodes = new ObservableCollection<VideoInModeItemModel>();
        }

        public bool SupportMulType
        {
            get => _supportMulType;
            set => Set(() => SupportMulType, ref _supportMulType, value);
        }

        public ObservableCollection<VideoInModeItemModel> ChannelNodes { get; set; }
        public void LoadParams(string cfgStr)
        {
            if (string.IsNullOrEmpty(cfgStr) || _hasLoaded)
            {
                return;
            }

            // GetSectionValue looks up a key in the loaded string; without a ChannelMode value the
            // method returns before _hasLoaded is set, so it can run again.
            var curChannelMode = CommonHelper.GetSectionValue(cfgStr, "ChannelMode");
            if (string.IsNullOrEmpty(curChannelMode))
            {
                return;
            }

            long channelMode;
            if (long.TryParse(curChannelMode, out channelMode))
            {
                // Marshal.SizeOf<long>() is 8, so positions 1 to 63 are tested and position 0 is
                // never read.
                var maxSize = Marshal.SizeOf<long>() * 8;
                var index = 1;
                for (var i = 1; i < maxSize; i++)
                {
                    // Each set position N selects the cached mode whose ModeValue is "N", numbered
                    // in ascending order: with positions 2 and 5 set and both cached, mode "2"
                    // gets Index 1 and mode "5" gets Index 2; uncached positions take no number.
                    if (BitHelper.BitGet(i, channelMode))
                    {
                        var key = i.ToString();
                        if (_localCache.ContainsKey(key))
                        {
                            _localCache[key].Index = index++;
                            ChannelNodes.Add(_localCache[key]);
                        }
                    }
                }

                // Checks the node whose ModeValue equals CurChannelMode; if none matches, nothing
                // is checked.
                curChannelMode = CommonHelper.GetSectionValue(cfgStr, "CurChannelMode");
                if (!string.IsNullOrEmpty(curChannelMode))
                {
                    var result = ChannelNodes.FirstOrDefault(c => c.ModeValue == curChannelMode);
                    if (result != null)
                    {
                        result.IsChecked = true;
                    }
                }
            }

            // Read even when ChannelMode is not a number; only the exact value "1" counts as true.
            SupportMulType = CommonHelper.GetSectionValue(cfgStr, "SupportMulType") == "1";
            _hasLoaded = true;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            // Only the first checked node is written, with no comparison against the loaded value;
            // with no checked node the result is empty.
            var result = ChannelNodes.FirstOrDefault(c => c.IsChecked);
            if (result != null)
            {
                sb.AppendLine("[VideoInMode]");
                sb.AppendLine("CurChannelMode=" + result.ModeValue);
            }
            return sb.ToString();
        }

        public bool IsDataChanged()
        {
            // True whenever any node is checked, which includes the node LoadParams checked from
            // CurChannelMode.
            return ChannelNodes.Count(t => t.IsChecked) > 0;
        }

        public void LoadChannelModes(string targetModel)
        {
            // Read from the application base directory; any exception, such as a missing file or a
            // model element without an id attribute, is swallowed and leaves the cache unchanged
            // by the failed step.
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ChannelModes.xml");
            try
            {
                var root = XDocument.Load(file).Element("TerminalModels");
                if (root == null)
                {
                    return;
                }

                var targetModelNode = root.Elements().ToList().FirstOrDefault(e => e.Attribute("id").Value == targetModel);
                if (targetModelNode != null)
                {
                    targetModelNode.Elements().Select(device => new VideoInModeItemModel
                    {
                        ModeValue = device.Attribute("value")?.Value,
                        CVBS_960H = device.Attribute("CVBS_960H")?.Value,
                        AHD_720P = device.Attribute("AHD_720P")?.Value,
                        AHD_1080P = device.Attribute("AHD_1080P")?.Value,
                        IPC_1080P = device.Attribute("IPC_1080P")?.Value,
                        IPC_720P = device.Attribute("IPC_720P")?.Value
                    }).ToList().ForEach(c =>
                    {
                        // The first item for each ModeValue is kept; a null ModeValue makes
                        // ContainsKey throw, which the catch swallows, so the remaining items are
                        // not added.
                        if (!_localCache.ContainsKey(c.ModeValue))
                        {
                            _localCache.Add(c.ModeValue, c);
                        }
                    });
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Plain holder grouping a model's id, display name, attached values string and its list of
    /// modes, with no loading or serialising logic.
    /// </summary>
    public class ModelType : ModelBase
    {
        private string _modelId;

        private string _modelName;

        public ModelType()
        {
            ChannelModes = new List<VideoInModeItemModel>();
        }

        public string ModelName
        {
            get => _modelName;
            set => Set(() => ModelName, ref _modelName, value);
        }

        public string ModelId
        {
            get => _modelId;
            set => Set(() => ModelId, ref _modelId, value);
        }

        public string AttachedValues { get; set; }

        public List<VideoInModeItemModel> ChannelModes { get; set; }
    }
}
