namespace MIVOMEX.ParamSet.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Interface;

    /// <summary>
    /// Holds all channels of the JT1076 sub-stream section and writes them back as
    /// "[JT1076SubEncSet]"; the channel entries have the same keys as the main stream.
    /// </summary>
    public class JTSubChannelModel : ModelBase, IOperateParams
    {
        private bool _hasLoaded;

        private string _prevCfgStr;

        public JTSubChannelModel()
        {
            Channels = new List<JTMainChannelItemModel>();
        }

        public List<JTMainChannelItemModel> Channels { get; }

        /// <summary>
        /// Channels are numbered from "Ch1isRec" on and the numbering stops at the first gap.
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded || string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            _prevCfgStr = cfgStr;
            for (var i = 1; ; i++)
            {
                var start = cfgStr.IndexOf($"Ch{i}isRec", StringComparison.Ordinal);
                if (start < 0)
                {
                    break;
                }
                var next = cfgStr.IndexOf($"Ch{i + 1}isRec", StringComparison.Ordinal);
                var text = next < 0 ? cfgStr.Substring(start) : cfgStr.Substring(start, next - start).Trim(',');
                var item = new JTMainChannelItemModel { ChannelIndex = i, ChHeader = $"CH{i}" };
                item.LoadParams(text);
                Channels.Add(item);
            }
            _hasLoaded = true;
        }

        /// <summary>
        /// The entries that differ from the loaded text, or all of them with saveAllParams; an
        /// empty string when none is left.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var current = new StringBuilder();
            Channels.ForEach(c => current.Append(c.FormatParams(saveToMulti, saveAllParams)));
            var srcParams = new Dictionary<string, string>();
            var curParams = new Dictionary<string, string>();
            GetSrcParamDict(_prevCfgStr ?? string.Empty, srcParams);
            GetSrcParamDict(current.ToString(), curParams);
            var entries = curParams.Where(p => srcParams.ContainsKey(p.Key) && (saveAllParams || srcParams[p.Key] != p.Value))
                .Select(p => p.Key + " = " + p.Value).ToList();
            return entries.Any() ? "[JT1076SubEncSet]\r\n" + string.Join(",", entries) + "\r\n" : string.Empty;
        }

        public new bool IsDataChanged()
        {
            return Channels.Any(c => c.IsDataChanged());
        }
    }
}
