using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using NewClientWpf.Modules.Device.Interface;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Channel mode of the "[VideoInMode]" block. The modes offered are those the device's
    /// ChannelMode bit mask allows, taken from the terminal model's list in ChannelModes.xml;
    /// LoadChannelModes must run before LoadParams, or no mode is offered.
    /// </summary>
    public class VideoInModeModel : ModelBase, IOperateParams
    {
        private readonly Dictionary<string, VideoInModeItemModel> _localCache = new Dictionary<string, VideoInModeItemModel>();
        private bool _hasLoaded;
        private string _loadedMode;
        private bool _supportMulType;

        public VideoInModeModel()
        {
            ChannelNodes = new ObservableCollection<VideoInModeItemModel>();
        }

        public bool SupportMulType
        {
            get => _supportMulType;
            set => Set(() => SupportMulType, ref _supportMulType, value);
        }

        public ObservableCollection<VideoInModeItemModel> ChannelNodes { get; }

        public void LoadParams(XmlNode doc)
        {
        }

        public void LoadParams(string cfgStr)
        {
            if (string.IsNullOrEmpty(cfgStr) || _hasLoaded)
            {
                return;
            }
            var values = new Dictionary<string, string>();
            GetSrcParamDict(cfgStr, values);
            if (!values.TryGetValue("ChannelMode", out var channelModeText) || !long.TryParse(channelModeText, out var channelMode))
            {
                return;
            }
            // Bit i of ChannelMode offers mode "i": 6 (binary 110) offers modes "1" and "2".
            var index = 1;
            for (var i = 1; i < 64; i++)
            {
                if (BitHelper.BitGet(i, channelMode) && _localCache.TryGetValue(i.ToString(), out var node))
                {
                    node.Index = index++;
                    ChannelNodes.Add(node);
                }
            }
            if (values.TryGetValue("CurChannelMode", out _loadedMode))
            {
                var current = ChannelNodes.FirstOrDefault(c => c.ModeValue == _loadedMode);
                if (current != null)
                {
                    current.IsChecked = true;
                }
            }
            SupportMulType = values.TryGetValue("SupportMulType", out var mul) && mul == "1";
            _hasLoaded = true;
        }

        /// <summary>
        /// Writes the checked mode; an empty string when none is checked, or when it is the loaded
        /// one and saveAllParams is not set.
        /// </summary>
        public string FormatParams(bool saveAllParams = false)
        {
            var result = ChannelNodes.FirstOrDefault(c => c.IsChecked);
            if (result == null || (!saveAllParams && result.ModeValue == _loadedMode))
            {
                return string.Empty;
            }
            return new StringBuilder().Append("[VideoInMode]\r\n").Append("CurChannelMode = " + result.ModeValue + "\r\n").ToString();
        }

        public new bool IsDataChanged()
        {
            var result = ChannelNodes.FirstOrDefault(c => c.IsChecked);
            return result != null && result.ModeValue != _loadedMode;
        }

        /// <summary>
        /// Reads the modes of the terminal model targetModel from ChannelModes.xml beside the
        /// program; a missing or unreadable file leaves no mode.
        /// </summary>
        public void LoadChannelModes(string targetModel)
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ChannelModes.xml");
            try
            {
                var modelNode = XDocument.Load(file).Element("TerminalModels")?.Elements()
                    .FirstOrDefault(e => e.Attribute("id")?.Value == targetModel);
                if (modelNode == null)
                {
                    return;
                }
                foreach (var mode in modelNode.Elements())
                {
                    var item = new VideoInModeItemModel
                    {
                        ModeValue = mode.Attribute("value")?.Value,
                        CVBS_960H = mode.Attribute("CVBS_960H")?.Value,
                        AHD_720P = mode.Attribute("AHD_720P")?.Value,
                        AHD_1080P = mode.Attribute("AHD_1080P")?.Value,
                        IPC_1080P = mode.Attribute("IPC_1080P")?.Value,
                        IPC_720P = mode.Attribute("IPC_720P")?.Value
                    };
                    if (item.ModeValue != null && !_localCache.ContainsKey(item.ModeValue))
                    {
                        _localCache.Add(item.ModeValue, item);
                    }
                }
            }
            catch (Exception e)
            {
                CommonHelper.LogDebug("load channel modes failed: " + e.Message);
            }
        }
    }
}
