using System.Collections.Generic;
using System.Linq;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Sub-stream encoding set per channel ("Ch{n}Resolution", "Ch{n}BitRate"...), n counting from
    /// 1 while "Ch{n}Resolution" is sent.
    /// </summary>
    [ParamBlock("SubEncSet")]
    public class SubChannelModelV1 : ModelBase, IOperateParams
    {
        private bool _hasLoaded;
        private readonly Dictionary<string, string> _srcParams = new Dictionary<string, string>();

        public SubChannelModelV1()
        {
            Channels = new List<SubChannelItemModelV1>();
        }

        public List<SubChannelItemModelV1> Channels { get; }

        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded || string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            _hasLoaded = true;
            GetSrcParamDict(cfgStr, _srcParams);
            for (var i = 1; _srcParams.ContainsKey($"Ch{i}Resolution"); i++)
            {
                var channel = new SubChannelItemModelV1 { ChlIndex = i };
                channel.LoadParams(_srcParams);
                Channels.Add(channel);
            }
        }

        /// <summary>
        /// "[SubEncSet]" with the settings that differ from the loaded text, or all sent settings
        /// with saveAllParams; an empty string when nothing changed.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var entries = new List<string>();
            foreach (var channel in Channels)
            {
                foreach (var name in SubChannelItemModelV1.SettingNames)
                {
                    var key = $"Ch{channel.ChlIndex}{name}";
                    var value = GetObjectPropertyValue(channel, name);
                    if (_srcParams.TryGetValue(key, out var src) && (saveAllParams || src != value))
                    {
                        entries.Add(key + " = " + value);
                    }
                }
            }
            return entries.Any() ? "[SubEncSet]\r\n" + string.Join(",", entries) + "\r\n" : string.Empty;
        }

        public new bool IsDataChanged()
        {
            return Channels.Any(c => c.IsDataChanged());
        }
    }
}
