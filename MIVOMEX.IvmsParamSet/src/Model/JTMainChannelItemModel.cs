/*
 * Holds one channel's encoding settings as string properties and moves them between
 * comma-separated "key=value" text and the model. LoadParams splits a slice such as
 * "Ch2isRec=1,Ch2Gop=25" into a dictionary and uses reflection to copy each value into the public
 * property named after the "Ch{ChannelIndex}" prefix. ChannelIndex must therefore be set before
 * loading. FormatParams writes the ParamBlock-tagged properties back as "Ch{ChannelIndex}{Name} =
 * value," entries. Only the first successful load takes effect.
 */
namespace MIVOMEX.ParamSet.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using CommonStructs;
    using Interface;

    public class JTMainChannelItemModel : ModelBase, IOperateParams
    {
        #region fields

        private string _bitRate;

        private string _encCtrlMode;

        private string _encodeOsd;

        private string _frameRate;

        private string _gop;

        /// <summary>
        /// Set only after values are applied; the null or empty early returns leave it false, so a
        /// later call can still load.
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
        /// 1-based number set by the parent; it forms the key prefix for both loading and
        /// formatting, e.g. 2 gives "Ch2".
        /// </summary>
        public int ChannelIndex { get; set; }

        public string ChHeader { get; set; }

        /// <summary>
        /// The property name is the key suffix, so "isRec" must keep this exact spelling: the
        /// parent model searches for "Ch{n}isRec" to find where each channel's slice begins.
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
            set { RaisePropertyChanged(() => EncodeOsd, ref _encodeOsd, value); }
        }

        #endregion

        #region methods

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

            // Entries are split on commas only, so a value containing a comma would be cut into
            // separate entries.
            var commands = cfgStr.Split(',').ToList();
            Dictionary<string, string> keyValues = new Dictionary<string, string>();
            if (!commands.Any())
            {
                return;
            }

            commands.ForEach(s =>
                {
                    // "Gop" alone yields an empty value, and "A=B=C" splits into three parts,
                    // matches neither branch and is dropped. Keys must be unique in the slice
                    // because Dictionary.Add throws on a repeat.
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


            // Keys are matched exactly and case-sensitively. With ChannelIndex 2,
            // "Ch2FrameRate=25" sets FrameRate to "25", while entries for other channels are
            // ignored.
            GetType().GetProperties().ToList().ForEach(p =>
                {
                    string key = $"Ch{ChannelIndex}{p.Name}";
                    if (keyValues.ContainsKey(key))
                    {
                        p.SetValue(this, keyValues[key]);
                    }

                    return;
                });
            _hasLoaded = true;
        }

        /// <summary>
        ///     转换最新参数类型
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            StringBuilder sb = new StringBuilder();

            // Groups tagged properties by their ParamBlock text; the text decides only grouping
            // and order, because every key is written with the "Ch{ChannelIndex}" prefix.
            Dictionary<string, List<System.Reflection.PropertyInfo>> cache =
                new Dictionary<string, List<System.Reflection.PropertyInfo>>();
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

            // Groups come out in insertion order, and properties within a group come out in the
            // order reflection returned them.
            cache.ToList().ForEach(kv =>
                {
                    kv.Value.ForEach(p =>
                        {
                            // Every entry ends with a comma, the last one included, so callers
                            // strip trailing commas; the spaces around "=" are accepted by
                            // LoadParams, which trims them.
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
