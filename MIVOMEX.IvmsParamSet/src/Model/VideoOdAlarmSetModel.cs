/*
 * Models the video OD alarm settings as one VideoOdItemAlarmModel per channel. LoadParams stores
 * the raw comma-separated string, derives the channel count from the number of pieces and lets
 * each channel parse that same string for its own index. FormatParams joins the channels' output
 * under a [VideoODAlarmSet] header. Unless all values are requested, it strips every pair found
 * unchanged in the loaded string and removes the header if no pair is left.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.Model
{
    public class VideoOdAlarmSetModel : ModelBase, IOperateParams
    {
        private bool _hasLoaded;
        /// <summary>
        /// Raw string from LoadParams; FormatParams searches its output for each piece of it to
        /// drop unchanged pairs.
        /// </summary>
        private string _prevCfgStr;
        

        public VideoOdAlarmSetModel()
        {
            VideoChannels = new ObservableCollection<VideoOdItemAlarmModel>();
        }

        public ObservableCollection<VideoOdItemAlarmModel> VideoChannels { get; }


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
            if (string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            // Assumes five pieces per channel and drops any remainder: 20 pieces give 4 channels,
            // and 22 still give 4.
            var ch = cfgStr.Split(',').Length;
            var channels = ch / 5;
            for (var i = 1; i <= channels; i++)
            {
                var chItem = new VideoOdItemAlarmModel
                {
                    ChIndex = i,
                    ChName = $"{ResourceHelper.FindKey("ChannelColHeader")}{i}",
                };
                // Each channel receives the whole string and picks out its own entries by ChIndex.
                chItem.LoadParams(cfgStr);
                VideoChannels.Add(chItem);
            }

            // Set only after the channels are built, so a call that returned early can be retried.
            _hasLoaded = true;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {

            var sb = new StringBuilder();
            var rootName = $"[VideoODAlarmSet]";
            sb.AppendLine(rootName);
            VideoChannels.ToList().ForEach(p =>
            {
                sb.Append(p.FormatParams(saveToMulti, saveAllParams));
            });
            // Removes the trailing comma the last channel left before closing the line.
            sb.Remove(sb.Length - 1, 1);
            sb.Append("\r\n");

            var currentCfgStr = sb.ToString();
            if (!saveAllParams)
            {
                var srcParams = _prevCfgStr?.Split(',').ToList() ?? new List<string>();
                if (srcParams.Any())
                {
                    srcParams.ForEach(s =>
                    {
                        //查找源字符串
                        var pos = currentCfgStr.IndexOf(s, StringComparison.Ordinal);
                        if (pos < 0)
                        {
                            return;
                        }

                        //参数字符串，如果以等号结束，说明没有参数,name=
                        if (s.Trim().EndsWith("="))
                        {
                            // Replace removes every occurrence of the empty pair with its comma,
                            // not only the first.
                            currentCfgStr = currentCfgStr.Replace(s + ",", "");
                            return;
                        }
                        //正常参数 name = Value
                        var next = s.Length;

                        // A piece is removed only if the next comma follows it directly, or if no
                        // comma follows and it ends at whitespace or the end, so "A = 1" does not
                        // match inside "A = 10". Example: loaded "A = 1,B = 0" and output "A = 1,B
                        // = 2" loses "A = 1", then its comma, leaving "B = 2".
                        var posTemp = currentCfgStr.IndexOf(",", pos, StringComparison.Ordinal);
                        if (posTemp > 0)
                        {
                            if (pos + next == posTemp)
                            {
                                currentCfgStr = currentCfgStr.Remove(pos, next);
                            }
                        }
                        else if (pos + next == currentCfgStr.Length || char.IsWhiteSpace(currentCfgStr[pos + next]))
                        {
                            currentCfgStr = currentCfgStr.Remove(pos, next);
                        }

                        // After a removal the comma that separated the pair from the next one sits
                        // at pos and is removed too.
                        if (currentCfgStr[pos] == ',')
                        {
                            currentCfgStr = currentCfgStr.Remove(pos, 1);
                        }
                    });
                }

                var heading = $"[VideoODAlarmSet]";
                // If no '=' remains between the header and the next '[' or the end, the whole
                // section, header included, is cut.
                var headingPos = currentCfgStr.IndexOf(heading, StringComparison.Ordinal);
                var nextSection = currentCfgStr.IndexOf("[", headingPos + 1, StringComparison.Ordinal);
                if (nextSection == -1)
                {
                    var str = currentCfgStr.Substring(headingPos);
                    if (!str.Contains("="))
                    {
                        currentCfgStr = currentCfgStr.Remove(headingPos);
                    }
                }
                else
                {
                    if (!currentCfgStr.Substring(headingPos, nextSection - headingPos).Contains("="))
                    {
                        currentCfgStr = currentCfgStr.Remove(headingPos, nextSection - headingPos);
                    }
                }
            }
            currentCfgStr = currentCfgStr.Replace(",\r\n", "\r\n");

            return currentCfgStr;
        }
        public bool IsDataChanged()
        {
            if (base.IsDataChanged())
            {
                return true;
            }
            // Reports a change if the base does or if any channel does.
            var cnt = VideoChannels.Count(p => p.IsDataChanged());
            return cnt > 0;
        }
    }
}
