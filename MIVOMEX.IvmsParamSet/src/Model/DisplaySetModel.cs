using System.Collections.Generic;
using System.Linq;
using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Display settings: video norm and outputs, cruise, channel bit fields (flip, mirror, split,
    /// preview, audio), the VO/VI channel mapping and the per-channel encoding and preview
    /// switches.
    /// </summary>
    [ParamBlock("DisplaySet")]
    public class DisplaySetModel : BlockParamModel
    {
        public DisplaySetModel()
        {
            VoChns = new List<VoChnItemModel>();
            EncAndPreviews = new List<DisplayItemModel>();
        }

        /// <summary>
        /// One row per "VoChn{n}Number" key, n counting from 1.
        /// </summary>
        public List<VoChnItemModel> VoChns { get; }

        /// <summary>
        /// One row per "Ch{n}Enc" or "Ch{n}Preview" key, n counting from 1.
        /// </summary>
        public List<DisplayItemModel> EncAndPreviews { get; }

        public string AudioChnEn
        {
            get { return GetValue(nameof(AudioChnEn)); }
            set { SetValue(nameof(AudioChnEn), value); }
        }

        public string IsSupportFlip
        {
            get { return GetValue(nameof(IsSupportFlip)); }
            set { SetValue(nameof(IsSupportFlip), value); }
        }

        /// <summary>
        /// Sent as "VideoFlip" or, by older devices, "video_flip".
        /// </summary>
        public string VideoFlip
        {
            get { return GetValue(nameof(VideoFlip)) ?? GetValue("video_flip"); }
            set
            {
                SetValue(nameof(VideoFlip), value);
                SetValue("video_flip", value);
            }
        }

        public string VideoMirror
        {
            get { return GetValue(nameof(VideoMirror)); }
            set { SetValue(nameof(VideoMirror), value); }
        }

        public string multi_show_chn_bits
        {
            get { return GetValue(nameof(multi_show_chn_bits)); }
            set { SetValue(nameof(multi_show_chn_bits), value); }
        }

        public string multi_split_chn_bits
        {
            get { return GetValue(nameof(multi_split_chn_bits)); }
            set { SetValue(nameof(multi_split_chn_bits), value); }
        }

        public string preview_switch_chn_bits
        {
            get { return GetValue(nameof(preview_switch_chn_bits)); }
            set { SetValue(nameof(preview_switch_chn_bits), value); }
        }

        public override void LoadParams(string cfgStr)
        {
            var loaded = Items.Any();
            base.LoadParams(cfgStr);
            if (loaded || !Items.Any())
            {
                return;
            }
            for (var chn = 1; GetValue($"VoChn{chn}Number") != null; chn++)
            {
                int.TryParse(GetValue($"VoChn{chn}Number"), out var voChn);
                int.TryParse(GetValue($"ViChn{chn}MapNumber"), out var viChnMap);
                var item = new VoChnItemModel { Chn = chn, ChnName = chn.ToString(), VoChn = voChn, ViChnMap = viChnMap };
                item.LoadParams(cfgStr);
                var index = chn;
                // The rows write back through the block's entries.
                item.PropertyChanged += (s, e) =>
                {
                    SetValue($"VoChn{index}Number", item.VoChn.ToString());
                    SetValue($"ViChn{index}MapNumber", item.ViChnMap.ToString());
                };
                VoChns.Add(item);
            }
            for (var chn = 1; GetValue($"Ch{chn}Enc") != null || GetValue($"Ch{chn}Preview") != null; chn++)
            {
                EncAndPreviews.Add(new DisplayItemModel(this, chn));
            }
        }
    }
}
