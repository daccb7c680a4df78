using System.Collections.Generic;
using System.Linq;
using System.Text;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// GB28181 channel ids: one "Chn{n}GUID" entry per channel, n counting from 1.
    /// </summary>
    [ParamBlock("GB28181_ChnInfoSet")]
    public class GB28181ChnParamSetModel : ModelBase, IOperateParams
    {
        private bool _hasLoaded;

        public GB28181ChnParamSetModel()
        {
            Channels = new List<GB28181ChnItemParamModel>();
        }

        public List<GB28181ChnItemParamModel> Channels { get; }

        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded || string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            var srcParams = new Dictionary<string, string>();
            GetSrcParamDict(cfgStr, srcParams);
            for (var i = 1; srcParams.ContainsKey($"Chn{i}GUID"); i++)
            {
                var channel = new GB28181ChnItemParamModel { ChIndex = i, ChName = i.ToString() };
                channel.DevChnGuid = srcParams[$"Chn{i}GUID"];
                channel.LoadParams(cfgStr);
                Channels.Add(channel);
            }
            _hasLoaded = true;
        }

        /// <summary>
        /// "[GB28181_ChnInfoSet]" with the changed channels, or every channel with saveAllParams;
        /// an empty string when nothing changed.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var entries = Channels.Where(c => saveAllParams || c.IsDataChanged()).Select(c => c.FormatParams(saveToMulti, saveAllParams)).ToList();
            if (!entries.Any())
            {
                return string.Empty;
            }
            var sb = new StringBuilder();
            sb.Append("[GB28181_ChnInfoSet]\r\n");
            sb.Append(string.Concat(entries).TrimEnd(','));
            sb.Append("\r\n");
            return sb.ToString();
        }

        public new bool IsDataChanged()
        {
            return Channels.Any(c => c.IsDataChanged());
        }
    }
}
