/*
 * Models the video input format settings. LoadParams reads a flat comma-separated "key = value"
 * string, sets the m_videoInFmt mask and builds one VideoInFormatChnModel per "ChNm_ViCaptureRes"
 * entry, after a leading all-channels row with ChnIndex -1. A PropertyChanged handler copies edits
 * to that row's VideoInFormat or ViCaptureRes onto every real channel. FormatParams rebuilds the
 * mask from the channel rows and serialises the mask and each channel's capture resolution. Under
 * a [VideoInFormatSet] header it writes only keys that existed in the loaded string, either all of
 * them or just the changed ones, so LoadParams must run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.Model
{
    public class VideoInFormatSetModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Set as soon as a non-empty string arrives, before parsing, so any later LoadParams call
        /// is ignored even if the first one threw partway.
        /// </summary>
        private bool _hasLoaded;

        private string _m_videoInFmt;
        /// <summary>
        /// The raw string given to LoadParams; FormatParams parses it again to decide which keys to
        /// write and whether each value changed.
        /// </summary>
        private string _prevCfgStr;

        public VideoInFormatSetModel()
        {
            Chns = new List<VideoInFormatChnModel>();
        }

        /// <summary>
        /// Channel format mask as a decimal string; FormatParams overwrites it from the channel
        /// rows before serialising.
        /// </summary>
        [ParamBlock("VideoInFormatSet")]
        public string m_videoInFmt
        {
            get => _m_videoInFmt;
            set => RaisePropertyChanged(() => m_videoInFmt, ref _m_videoInFmt, value);
        }

        public List<VideoInFormatChnModel> Chns { get; }


        public void LoadParams(string cfgStr)
        {
            if (string.IsNullOrEmpty(cfgStr) || _hasLoaded)
            {
                return;
            }

            _prevCfgStr = cfgStr;
            _hasLoaded = true;
            var paramList = cfgStr.Split(',').ToList();
            if (!paramList.Any())
            {
                return;
            }

            var keyValues = new Dictionary<string, string>();
            paramList.ForEach(s =>
            {
                // A piece with more than one '=' is dropped, a piece without '=' maps to an empty
                // value, and a key seen twice makes Dictionary.Add throw.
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
            // SetValue passes the parsed string unchanged, so a key only lands on a public string
            // property of the same name, such as m_videoInFmt.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                if (keyValues.ContainsKey(p.Name))
                {
                    p.SetValue(this, keyValues[p.Name]);
                }
            });
            // Row standing for all channels; its index -1 keeps it out of the mask and out of the
            // serialised output.
            var chnAll = new VideoInFormatChnModel
            {
                ChnIndex = -1,
                ChnName = ResourceHelper.FindKey("Ftp_AllChannel"),
                VideoInFormat = 0,
                ViCaptureRes = 0.ToString()
            };
            Chns.Add(chnAll);
            // Channel rows come from the raw string, not the parsed keys: "Ch3m_ViCaptureRes = 5"
            // gives channel 3 with resolution "5", and "Ch2m_ViCaptureRes = " with no digits falls
            // back to "0".
            var regex = new Regex(@"Ch(\d+)m_ViCaptureRes = (\d+)?");
            // Convert.ToInt32 returns 0 for a null string, so a missing m_videoInFmt key reads as
            // an empty mask; a non-numeric value throws FormatException.
            var fmt = Convert.ToInt32(m_videoInFmt);
            foreach (Match m in regex.Matches(cfgStr))
            {
                var chIndex = Convert.ToInt32(m.Groups[1].Value);
                var resValue = 0.ToString();

                if (m.Groups.Count >= 3)
                {
                    resValue = string.IsNullOrEmpty(m.Groups[2].Value) ? resValue : m.Groups[2].Value;
                }

                // Channel N takes its format from BitHelper.BitGet at position N - 1, the same
                // position FormatParams writes back.
                var chn = new VideoInFormatChnModel
                {
                    ChnIndex = chIndex,
                    VideoInFormat = BitHelper.BitGet(chIndex - 1, fmt),
                    ChnName = $"{ResourceHelper.FindKey("ChannelColHeader")}{chIndex}",
                    ViCaptureRes = resValue
                };
                Chns.Add(chn);
            }

            // Subscribed only after all rows exist, so it handles edits made after loading.
            chnAll.PropertyChanged += ChnAll_PropertyChanged;
        }

        /// <summary>
        /// Copies the changed all-channels value onto every row with an index other than -1; other
        /// property names are ignored.
        /// </summary>
        private void ChnAll_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var chnAll = sender as VideoInFormatChnModel;
            if (chnAll == null)
            {
                return;
            }

            if (e.PropertyName.Equals("VideoInFormat"))
            {
                Chns.ForEach(ch =>
                {
                    if (ch.ChnIndex != -1)
                    {
                        ch.VideoInFormat = chnAll.VideoInFormat;
                    }
                });
            }
            else if (e.PropertyName.Equals("ViCaptureRes"))
            {
                Chns.ForEach(ch =>
                {
                    if (ch.ChnIndex != -1)
                    {
                        ch.ViCaptureRes = chnAll.ViCaptureRes;
                    }
                });
            }
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sbCurrent = new StringBuilder();
            var sbResult = new StringBuilder();
            var root = $"[VideoInFormatSet]";
            sbResult.AppendLine(root);
            // Starts from 0 and only sets positions, so a channel whose VideoInFormat is anything
            // but 1 stays unset; channel N maps to position N - 1.
            var videoInFmt = 0;
            Chns.ForEach(ch =>
            {
                if (ch.ChnIndex >= 0 && ch.VideoInFormat == 1)
                {
                    videoInFmt = BitHelper.BitSet(ch.ChnIndex - 1, videoInFmt);
                }
            });
            m_videoInFmt = videoInFmt.ToString();

            // Only properties with a non-empty ParamBlock attribute are written here, which in
            // this class means m_videoInFmt.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                var attrs = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (attrs == null || string.IsNullOrEmpty(attrs.ParamBlock))
                {
                    return;
                }

                var value = GetObjectPropertyValue(this, p.Name);


                sbCurrent.Append($"{p.Name} = {value},");
            });
            Chns.ForEach(c =>
            {
                sbCurrent.Append(c.FormatParams(saveToMulti, saveAllParams));
            });
            // Drops the trailing comma left after the last channel pair.
            sbCurrent.Remove(sbCurrent.Length - 1, 1);
            var srcParams = new Dictionary<string, string>();
            var currentStr = new Dictionary<string, string>();
            GetSrcParamDict(_prevCfgStr, srcParams);
            GetSrcParamDict(sbCurrent.ToString(), currentStr);
            // Keys absent from the loaded string are never written. Example: loaded
            // "Ch1m_ViCaptureRes = 2" and still "2" is skipped unless saveAllParams is true;
            // changed to "4" it is written as "Ch1m_ViCaptureRes = 4".
            foreach (var kv in currentStr)
            {
                if (srcParams.ContainsKey(kv.Key))
                {
                    if (saveAllParams)
                    {
                        sbResult.Append($"{kv.Key} = {kv.Value},");
                    }
                    else
                    {
                        if (!srcParams[kv.Key].Equals(kv.Value))
                        {
                            sbResult.Append($"{kv.Key} = {kv.Value},");
                        }
                    }
                }
            }

            sbResult.Remove(sbResult.Length - 1, 1);
            sbResult.Append("\r\n");
            var result = sbResult.ToString();
            // RemoveEmptyTag gets the section name so a header with no pairs under it can be
            // dropped; the Replace then clears any comma left before a line break.
            result = RemoveEmptyTag("VideoInFormatSet", result);
            result = result.Replace(",\r\n", "\r\n");
            return result;

        }

        public bool IsDataChanged()
        {
            // Only the channel rows, including the all-channels row, are asked; the mask property
            // is not compared here.
            return Chns.Count(c => c.IsDataChanged()) > 0;
        }
    }

    public class VideoInFormatChnModel : ModelBase, IOperateParams
    {
        private int _chnIndex;
        private string _chnName;
        private string _viCaptureRes;

        private int _videoInFormat;

        public int ChnIndex
        {
            get => _chnIndex;
            set => Set(() => ChnIndex, ref _chnIndex, value);
        }

        public string ChnName
        {
            get => _chnName;
            set => Set(() => ChnName, ref _chnName, value);
        }

        public int VideoInFormat
        {
            get => _videoInFormat;
            set => RaisePropertyChanged(() => VideoInFormat, ref _videoInFormat, value);
        }

        [ParamBlock("Ch{%d}ViCaptureRes")]
        public string ViCaptureRes
        {
            get => _viCaptureRes;
            set => RaisePropertyChanged(() => ViCaptureRes, ref _viCaptureRes, value);
        }

        public void LoadParams(string cfgStr)
        {
        }

        /// <summary>
        /// Writes "ChNm_ViCaptureRes = value," with a trailing comma the parent strips; the
        /// all-channels row with index -1 yields an empty string, and LoadParams stays empty
        /// because the parent sets every value.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            if (ChnIndex >= 0)

            {
                sb.Append($"Ch{ChnIndex}m_ViCaptureRes = {ViCaptureRes},");
            }

            return sb.ToString();

        }
    }
}
