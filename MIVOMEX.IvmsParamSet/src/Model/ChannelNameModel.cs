/*
 * Holds the per-channel settings of the "ChnNameSet" parameter block. LoadParams parses the block
 * text once, builds one ChannelModel per channel from 1 to MaxChnNum and keeps the raw text.
 * FormatParams renders every channel, compares the result with that kept text and writes only keys
 * the original contained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    [ParamBlock("ChnNameSet")]
    public class ChannelNameModel : ModelBase, IOperateParams
    {
        public ChannelNameModel()
        {
            this.Channels = new List<ChannelModel>();
        }

        public List<ChannelModel> Channels { get; set; }
        /// <summary>
        /// Must be set before LoadParams; at zero no channels are created.
        /// </summary>
        public int MaxChnNum { get; set; }

        private bool _hasLoaded = false;
        /// <summary>
        /// Baseline that FormatParams compares current values against.
        /// </summary>
        private string _prevCfgStr;
        public void LoadParams(string cfgStr)
        {
            if (string.IsNullOrEmpty(cfgStr) || _hasLoaded)
            {
                return;
            }
            _prevCfgStr = cfgStr;

            var dict = new Dictionary<string, string>();
            GetSrcParamDict(cfgStr, dict);
            for (int i = 1; i <= this.MaxChnNum; i++)
            {
               var chName = $"Ch{i}Name";
               var chXPos = $"Ch{i}XPos";
               var chYPos = $"Ch{i}YPos";
               var chEnable = $"Ch{i}Enable";
                dict.TryGetValue(chName, out string name);
                dict.TryGetValue(chXPos, out string xpos);
                dict.TryGetValue(chYPos, out string ypos);
                dict.TryGetValue(chEnable, out string enable);
                // Rebuilds each channel's entry in the form ChannelModel parses. A missing name
                // stays empty, while missing positions and enable flag default to "0".
                var chCfgStr = $"{chName} = {name},{chXPos} = {xpos ?? "0"},{chYPos} = {ypos ?? "0"},{chEnable} = {enable ?? "0"}";
                // ChIndex is set first because the child strips this number from its keys.
                var model = new ChannelModel {ChIndex = i};
                model.LoadParams(chCfgStr);
                this.Channels.Add(model);
            }
            _hasLoaded = true;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            StringBuilder stringBuilder = new StringBuilder();
            StringBuilder builder = new StringBuilder();
            // Without a ParamBlock attribute the result is an empty string.
            var attr = this.GetType().GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
            if (attr == null)
            {
                return stringBuilder.ToString();
            }
            var prevDict = new Dictionary<string, string>();
            var curDict = new Dictionary<string, string>();
            GetSrcParamDict(this._prevCfgStr, prevDict);
            this.Channels.ForEach(c =>
            {
                builder.Append(c.FormatParams(saveToMulti, saveAllParams));
            });
            GetSrcParamDict(builder.ToString(), curDict);

            stringBuilder.AppendLine($"[{attr.ParamBlock}]");
            // Keys absent from the loaded text are never written. If only Ch1Name changed from A
            // to B, only "Ch1Name = B," is appended; saveAllParams writes every shared key.
            foreach (var pair in curDict)
            {
                if (prevDict.ContainsKey(pair.Key))
                {
                    if (saveAllParams)
                    {
                        stringBuilder.Append($"{pair.Key} = {pair.Value},");
                    }
                    else if (!prevDict[pair.Key].Equals(pair.Value))
                    {
                        stringBuilder.Append($"{pair.Key} = {pair.Value},");
                    }
                }
            }
            // Drops the final comma. If no pair was appended, this removes the header's last
            // line-end character instead.
            stringBuilder.Remove(stringBuilder.Length - 1, 1);
            stringBuilder.Append("\r\n");
            var formatted = stringBuilder.ToString();
            formatted = RemoveEmptyTag(attr.ParamBlock, formatted);
            formatted = formatted.Replace(",\r\n", "\r\n");
            return formatted;
        }

        public bool IsDataChanged()
        {
            // True when at least one channel reports a change through its inherited IsDataChanged.
            return this.Channels.Count(c => c.IsDataChanged()) > 0;
        }
    }
    
}
