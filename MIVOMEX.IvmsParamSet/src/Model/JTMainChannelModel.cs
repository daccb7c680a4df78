/*
 * Splits a multi-channel configuration string into per-channel item models and rebuilds the
 * "[JT1076MainEncSet]" section from them. LoadParams cuts the text at each "Ch{n}isRec" marker,
 * passes each slice to a JTMainChannelItemModel and keeps the full text as the baseline.
 * FormatParams joins the channels' output and compares it key by key with that baseline. It then
 * writes either every shared key or only the keys whose values changed.
 */
namespace MIVOMEX.ParamSet.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Interface;

    public class JTMainChannelModel : ModelBase, IOperateParams
    {
        #region fields

        private bool _hasLoaded;

        private string _prevCfgStr;

        #endregion

        #region contructors

        public JTMainChannelModel()
        {
            Channels = new List<JTMainChannelItemModel>();
        }

        #endregion

        #region props

        public List<JTMainChannelItemModel> Channels { get; }

        #endregion

        #region methods

        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
            {
                return;
            }

            _prevCfgStr = cfgStr;

            string header = "Ch{%d}isRec";
            // Channels are numbered from 1 and must be contiguous: the loop stops at the first
            // missing "Ch{i}isRec", so with only Ch1 and Ch3 present just channel 1 is loaded.
            for (int i = 1; ; i++)
            {
                string h = header.Replace("{%d}", i.ToString());
                int start = cfgStr.IndexOf(h, StringComparison.Ordinal);
                if (start < 0)
                {
                    break;
                }

                // A channel's slice runs up to the next channel's isRec marker, so each channel's
                // isRec must come before its other keys. For example,
                // "Ch1isRec=1,Ch1Gop=25,Ch2isRec=0" gives channel 1 the slice
                // "Ch1isRec=1,Ch1Gop=25" once the comma is trimmed.
                int nextStart = cfgStr.IndexOf($"Ch{i + 1}isRec", StringComparison.Ordinal);
                string subStr;
                if (nextStart < 0)
                {
                    subStr = cfgStr.Substring(start);
                }
                else
                {
                    subStr = cfgStr.Substring(start, nextStart - start).Trim(',');
                }

                // ChHeader uses uppercase "CH", unlike the "Ch" key prefix.
                JTMainChannelItemModel itemModel = new JTMainChannelItemModel
                {
                    ChannelIndex = i,
                    ChHeader = $"CH{i}"
                };
                itemModel.LoadParams(subStr);
                Channels.Add(itemModel);
            }

            _hasLoaded = true;
        }

        /// <summary>
        ///     转换最新参数类型
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb1 = new StringBuilder();
            Channels.ForEach(c =>
                {
                    sb1.Append(c.FormatParams(saveToMulti, saveAllParams));
                    return;
                });
            // Drops the last trailing comma; with no channels the builder is empty, and nothing
            // is removed.
            if (sb1.Length > 0)
            {
                sb1 = sb1.Remove(sb1.Length - 1, 1);
            }
            sb1.Append("\r\n");
            var current = sb1.ToString();

            var srcParams = new Dictionary<string,string>();
            var compareParams = new Dictionary<string,string>();

            // The null fallback lets FormatParams run before LoadParams, in which case the
            // baseline is empty.
            GetSrcParamDict(this._prevCfgStr ?? string.Empty,srcParams);
            GetSrcParamDict(current, compareParams);
            
            string header = "[JT1076MainEncSet]";
            var sb2= new StringBuilder();
            sb2.AppendLine(header);
            // Only keys found in both the baseline and the current output are written, so a key
            // absent from the loaded text is never emitted.
            compareParams.ToList().ForEach(p =>
            {
                string key = p.Key;
                if (srcParams.ContainsKey(key))
                {
                    string value = p.Value;
                    if (saveAllParams)
                    {
                        sb2.Append(key + " = " + value + ",");
                    }
                    else
                    {
                        // Values are compared as exact, case-sensitive strings; "25" and " 25"
                        // count as different.
                        if (!srcParams[key].Equals(value))
                        {
                            sb2.Append(key + " = " + value + ",");
                        }
                    }
                }
            });

            sb2.Remove(sb2.Length - 1, 1);
            sb2.Append("\r\n");
            current = sb2.ToString();

            current = RemoveEmptyTag(header, current);
            // Removes the comma left in front of each line break.
            current = current.Replace(",\r\n", "\r\n");

            return current;
        }

        public bool IsDataChanged()
        {
            return Channels.Count(c => c.IsDataChanged()) > 0;
        }

        #endregion
    }
}
