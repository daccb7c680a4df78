/*
 * Mirror-stream variant of the single-channel model. Its string settings are loaded by reflection
 * from "Ch{ChannelIndex}{Property}=value" entries and written back as "Ch{n}Name = value,"
 * entries. ChannelIndex must be set before LoadParams, because it decides which keys match and
 * also produces ChHeader. Loading takes effect at most once per instance.
 */
namespace MIVOMEX.ParamSet.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using CommonStructs;
    using Interface;

    /// <summary>
    /// Mirror-stream counterpart of JTMainChannelItemModel; only properties tagged with ParamBlock
    /// are written, including BitRate, EncCtrlMode and EncodeOsd.
    /// </summary>
    public class JTMirrorSetItemModel : ModelBase, IOperateParams
    {
        #region fields

        [ParamBlock("Ch{%d}")]
        private string _bitRate;

        [ParamBlock("Ch{%d}")]
        private string _encCtrlMode;

        [ParamBlock("Ch{%d}")]
        private string _encodeOsd;

        private string _frameRate;

        private string _gop;

        /// <summary>
        /// Stays false when LoadParams returns early on null or empty input, so only a non-empty
        /// slice locks the instance against reloading.
        /// </summary>
        private bool _hasLoaded;

        private string _haveAudio;

        private string _isRec;

        private string _lossAlmEnable;

        private string _prevCfgStr;

        private string _quality;

        private string _resolution;

        #endregion

        #region props

        /// <summary>
        /// Set by JTMirrorSetModel to the channel's 1-based number.
        /// </summary>
        public int ChannelIndex { get; set; }

        public string ChHeader
        {
            // Computed instead of stored, so it always follows ChannelIndex; 4 gives "CH4", in
            // uppercase unlike the "Ch" key prefix.
            get { return $"CH{ChannelIndex}"; }
        }

        /// <summary>
        /// Renaming this property would change the "Ch{n}isRec" key that JTMirrorSetModel uses to
        /// split the configuration into channels.
        /// </summary>
        [ParamBlock("Ch{%d}")]
        public string isRec
        {
            get { return _isRec; }
            set { RaisePropertyChanged(() => isRec, ref _isRec, value); }
        }

        [ParamBlock("Ch{%d}")]
        public string Resolution
        {
            get { return _resolution; }
            set { RaisePropertyChanged(() => Resolution, ref _resolution, value); }
        }

        [ParamBlock("Ch{%d}")]
        public string FrameRate
        {
            get { return _frameRate; }
            set { RaisePropertyChanged(() => FrameRate, ref _frameRate, value); }
        }

        [ParamBlock("Ch{%d}")]
        public string Quality
        {
            get { return _quality; }
            set { RaisePropertyChanged(() => Quality, ref _quality, value); }
        }

        [ParamBlock("Ch{%d}")]
        public string HaveAudio
        {
            get { return _haveAudio; }
            set { RaisePropertyChanged(() => HaveAudio, ref _haveAudio, value); }
        }

        [ParamBlock("Ch{%d}")]
        public string LossALMEnable
        {
            get { return _lossAlmEnable; }
            set { RaisePropertyChanged(() => LossALMEnable, ref _lossAlmEnable, value); }
        }

        [ParamBlock("Ch{%d}")]
        public string Gop
        {
            get { return _gop; }
            set { RaisePropertyChanged(() => Gop, ref _gop, value); }
        }

        [ParamBlock("Ch{%d}")]
        public string BitRate
        {
            get { return _bitRate; }
            set { RaisePropertyChanged(() => BitRate, ref _bitRate, value); }
        }

        [ParamBlock("Ch{%d}")]
        public string EncCtrlMode
        {
            get { return _encCtrlMode; }
            set { RaisePropertyChanged(() => EncCtrlMode, ref _encCtrlMode, value); }
        }

        [ParamBlock("Ch{%d}")]
        public string EncodeOsd
        {
            get { return _encodeOsd; }
            set { Set(() => EncodeOsd, ref _encodeOsd, value); }
        }

        #endregion

        #region methods

        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
            {
                return;
            }

            // An empty slice leaves every property at its current value, which is null for a fresh
            // instance.
            if (string.IsNullOrEmpty(cfgStr))
            {
                return;
            }

            _prevCfgStr = cfgStr;

            var commands = cfgStr.Split(',').ToList();
            Dictionary<string, string> keyValues = new Dictionary<string, string>();
            if (!commands.Any())
            {
                return;
            }

            // Text after a single "=" becomes the trimmed value. An entry without "=" gets an
            // empty value, and one with two or more "=" is skipped. A repeated key makes
            // Dictionary.Add throw, so each key may appear only once per slice.
            commands.ForEach(s =>
                {
                    string[] items = s.Split('=');
                    if (items.Length == 1)
                    {
                        keyValues.Add(items.First().Trim(), "");
                    }
                    else if (items.Length == 2)
                    {
                        keyValues.Add(items.First().Trim(), items.Last().Trim());
                    }

                    return;
                });


            // Matching uses the full key and is case-sensitive. With ChannelIndex 1,
            // "Ch1Quality=3" sets Quality to "3", while "ch1Quality" or "Ch2Quality" are ignored.
            GetType().GetProperties().ToList().ForEach(p =>
                {
                    string key = $"Ch{ChannelIndex}{p.Name}";
                    if (keyValues.ContainsKey(key))
                    {
                        p.SetValue(this, keyValues[key]);
                    }

                    return;
                });
            // Marked as loaded only after all values are applied.
            _hasLoaded = true;
        }

        /// <summary>
        ///     转换最新参数类型
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            StringBuilder sb = new StringBuilder();

            Dictionary<string, List<System.Reflection.PropertyInfo>> cache =
                new Dictionary<string, List<System.Reflection.PropertyInfo>>();
            // Attributes are read from public properties only, and the false argument skips
            // attributes inherited from base members.
            GetType().GetProperties().ToList().ForEach(p =>
                {
                    ParamBlockAttribute attribute =
                        p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as
                            ParamBlockAttribute;
                    if (attribute == null || string.IsNullOrEmpty(attribute.ParamBlock))
                    {
                        return;
                    }

                    if (cache.ContainsKey(attribute.ParamBlock))
                    {
                        cache[attribute.ParamBlock].Add(p);
                    }
                    else
                    {
                        List<System.Reflection.PropertyInfo> items = new List<System.Reflection.PropertyInfo> { p };
                        cache.Add(attribute.ParamBlock, items);
                    }
                });

            // All tagged properties share the "Ch{%d}" block, so this yields one group, ordered as
            // reflection returned the properties.
            cache.ToList().ForEach(kv =>
                {
                    kv.Value.ForEach(p =>
                        {
                            // With ChannelIndex 2 the output starts "Ch2isRec = ...,". Every
                            // entry, the last one included, ends in a comma that JTMirrorSetModel
                            // later removes or rewrites.
                            sb.Append($"Ch{ChannelIndex}{p.Name} = {GetObjectPropertyValue(this, p.Name)},");
                            return;
                        });
                    return;
                });

            return sb.ToString();
        }

        #endregion
    }
}
