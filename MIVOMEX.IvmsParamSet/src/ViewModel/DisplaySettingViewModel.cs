/*
 * Holds the display-parameter page state: LoadParams takes a configuration string, sets the 0/1
 * Show* flags from which key names appear in it, rebuilds the option lists, and has
 * DisplaySetModel parse the values. It then derives ReverseIsSupportFlip and EncColVisual from the
 * parsed data. Commands from the view pass a bit index and set or clear that bit in one of
 * CurrentData's integer fields, which are stored as decimal strings. SaveParams,
 * CheckParamsValidation and IsDataChanged all work on the same CurrentData instance, so edits made
 * through the commands are what gets validated and saved.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Model;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using System.Windows;
using System.Windows.Input;
using log4net.Repository.Hierarchy;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class DisplaySettingViewModel : ParamBaseViewModel
    {

        private readonly IEventAggregator _eventAggregator;

        #region 属性

        private int _chNum;
        /// <summary>
        /// Number of entries InitDataSource puts in ChannelDataSource, read when LoadParams runs,
        /// so it must be set before loading; for example ChNum = 4 gives items "1" to "4", and 0 or
        /// a negative value gives an empty list.
        /// </summary>
        public int ChNum
        {
            get => _chNum;
            set => Set(() => ChNum, ref _chNum, value);
        }

        private int _chNumAHD;
        public int ChNumAHD
        {
            get => _chNumAHD;
            set => Set(() => ChNumAHD, ref _chNumAHD, value);
        }

        private long _reverseIsSupportFlip;
        /// <summary>
        /// Bitwise inverse of the low 16 bits of IsSupportFlip, computed in LoadParams with XOR
        /// 0xFFFF; for example IsSupportFlip "5" gives 5 ^ 65535 = 65530, and bits above the
        /// sixteenth pass through unchanged.
        /// </summary>
        public long ReverseIsSupportFlip
        {
            get => _reverseIsSupportFlip;
            set => Set(() => ReverseIsSupportFlip, ref _reverseIsSupportFlip, value);
        }

        /// <summary>
        /// 视频翻转/镜像参数是否有效
        /// </summary>
        private int _showFlipParams;

        /// <summary>
        /// Like the other Show* flags, holds 1 or 0 and is written by LoadParams; this one is
        /// computed only after CurrentData has parsed the string.
        /// </summary>
        public int ShowFlipParams
        {
            get => _showFlipParams;
            set => Set(() => ShowFlipParams, ref _showFlipParams, value);
        }

        /// <summary>
        /// 视频制式参数是否有效
        /// </summary>
        private int _showVideoInputMode;
        public int ShowVideoInputMode
        {
            get => _showVideoInputMode;
            set => Set(() => ShowVideoInputMode, ref _showVideoInputMode, value);
        }

        /// <summary>
        /// 巡航参数是否有效
        /// </summary>
        private int _showCruiseSw;
        public int ShowCruiseSw
        {
            get => _showCruiseSw;
            set => Set(() => ShowCruiseSw, ref _showCruiseSw, value);
        }

        /// <summary>
        /// 视频输出支持制式是否有效
        /// </summary>
        private int _showVideoOutputMode;

        public int ShowVideoOutputMode
        {
            get => _showVideoOutputMode;
            set => Set(() => ShowVideoOutputMode, ref _showVideoOutputMode, value);
        }

        /// <summary>
        /// VGA通道号相关参数是否有效
        /// </summary>
        private int _showVChn;
        /// <summary>
        /// Derived flag, 1 when either the VI or the VO channel flag is 1, so a shared channel area
        /// can be shown if either part applies.
        /// </summary>
        public int ShowVChn
        {
            get => _showVChn;
            set => Set(() => ShowVChn, ref _showVChn, value);
        }

        /// <summary>
        /// VO通道号相关参数是否有效
        /// </summary>
        private int _showVoChn;
        public int ShowVoChn
        {
            get => _showVoChn;
            set => Set(() => ShowVoChn, ref _showVoChn, value);
        }

        /// <summary>
        /// VI通道号相关参数是否有效
        /// </summary>
        private int _showViChn;

        public int ShowViChn
        {
            get => _showViChn;
            set => Set(() => ShowViChn, ref _showViChn, value);
        }

        private int _showAudioChnEnable;
        public int ShowAudioChnEnable
        {
            get => _showAudioChnEnable;
            set => Set(() => ShowAudioChnEnable, ref _showAudioChnEnable, value);
        }

        private int _showVideoOutputResolutionMode;
        public int ShowVideoOutputResolutionMode
        {
            get => _showVideoOutputResolutionMode;
            set => Set(() => ShowVideoOutputResolutionMode, ref _showVideoOutputResolutionMode, value);
        }

        private bool _EncColVisual = true;

        /// <summary>
        /// Starts true before any load; LoadParams sets it true only if at least one EncAndPreviews
        /// entry has a non-empty Enc, otherwise false.
        /// </summary>
        public bool EncColVisual
        {
            get => _EncColVisual;
            set => Set(() => EncColVisual, ref _EncColVisual, value);
        }
        #endregion

        #region 接口
        /// <summary>
        /// Created once in the constructor and never replaced; the bit-field properties it exposes
        /// are decimal strings that the command handlers parse and rewrite.
        /// </summary>
        public DisplaySetModel CurrentData { get; }
        #endregion

        #region 列表数据源
        /// <summary>
        /// These lists stay null until the first LoadParams, and each load assigns new list
        /// instances rather than changing the old ones.
        /// </summary>
        public List<KeyValueModel> EncDataSource { get; private set; }
        public List<KeyValueModel> PreviewDataSource { get; private set; }
        public List<KeyValueModel> SysNormDataSource { get; private set; }
        public List<KeyValueModel> VideoOutputResolutionModeDataSource { get; private set; }
        /// <summary>
        /// Unlike the lists above, this single collection is cleared and refilled in place on each
        /// load.
        /// </summary>
        public ObservableCollection<KeyValueModel> ChannelDataSource { get; }


        #endregion

        /// <summary>
        /// Resolves the event aggregator through ServiceLocator.Current, so the locator must be
        /// configured before this view model is constructed.
        /// </summary>
        public DisplaySettingViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            CurrentData = new DisplaySetModel();
            ChannelDataSource = new ObservableCollection<KeyValueModel>();

            InitCommand();
        }

        public ICommand SetVideoMirrorBitCommand { get; private set; }
        public ICommand ResetVideoMirrorBitCommand { get; private set; }
        public ICommand SetVideoFlipBitCommand { get; private set; }
        public ICommand ResetVideoFlipBitCommand { get; private set; }
        public ICommand SetIsSupportFlipBitCommand { get; private set; }
        public ICommand ResetIsSupportFlipBitCommand { get; private set; }

        public ICommand SetMultiSplitChnBitsCommand { get; private set; }
        public ICommand ReSetMultiSplitChnBitsCommand { get; private set; }
        public ICommand SetPreviewSwitchChnBitsCommand { get; private set; }
        public ICommand ReSetPreviewSwitchChnBitsCommand { get; private set; }
        public ICommand SetMultiShowChnBitsCommand { get; private set; }
        public ICommand ReSetMultiShowChnBitsCommand { get; private set; }
        public ICommand SetAudioChnEnBitsCommand { get; private set; }
        public ICommand ReSetAudioChnEnBitsCommand { get; private set; }
        /// <summary>
        /// Each Set/Reset pair targets one bit field in CurrentData; the view supplies the bit
        /// index as the command parameter.
        /// </summary>
        private void InitCommand()
        {
            SetVideoMirrorBitCommand = new DelegateCommand<int?>(OnSetVideoMirrorBit);
            ResetVideoMirrorBitCommand = new DelegateCommand<int?>(OnResetVideoMirrorBit);
            SetVideoFlipBitCommand = new DelegateCommand<int?>(OnSetVideoFlipBit);
            ResetVideoFlipBitCommand = new DelegateCommand<int?>(OnResetVideoFlipBit);
            SetIsSupportFlipBitCommand = new DelegateCommand<int?>(OnSetIsSupportFlipBit);
            ResetIsSupportFlipBitCommand = new DelegateCommand<int?>(OnResetIsSupportFlipBit);
            SetPreviewSwitchChnBitsCommand = new DelegateCommand<int?>(OnSetPreviewSwitchChnBits);
            ReSetPreviewSwitchChnBitsCommand = new DelegateCommand<int?>(OnReSetPreviewSwitchChnBits);
            SetMultiSplitChnBitsCommand = new DelegateCommand<int?>(OnSetMultiSplitChnBits);
            ReSetMultiSplitChnBitsCommand = new DelegateCommand<int?>(OnReSetMultiSplitChnBits);
            SetMultiShowChnBitsCommand = new DelegateCommand<int?>(OnSetMultiShowChnBits);
            ReSetMultiShowChnBitsCommand = new DelegateCommand<int?>(OnReSetMultiShowChnBits);
            SetAudioChnEnBitsCommand = new DelegateCommand<int?>(OnSetAudioChnEnBit);
            ReSetAudioChnEnBitsCommand = new DelegateCommand<int?>(OnReSetAudioChnEnBit);
        }

        /// <summary>
        /// Shared pattern of every bit handler: a null index is ignored, the stored string is
        /// parsed with int.TryParse, and if it is empty, non-numeric or beyond int range nothing
        /// changes; otherwise the BitHelper result is written back as a decimal string.
        /// </summary>
        private void OnReSetAudioChnEnBit(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val;

            if (int.TryParse(CurrentData.AudioChnEn, out val))
            {
                CurrentData.AudioChnEn = BitHelper.BitClear(bitIndex.Value, val).ToString();
            }
        }

        private void OnSetAudioChnEnBit(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val;

            if (int.TryParse(CurrentData.AudioChnEn, out val))
            {
                CurrentData.AudioChnEn = BitHelper.BitSet(bitIndex.Value, val).ToString();
            }
        }

        private void OnSetMultiSplitChnBits(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val;

            if (int.TryParse(CurrentData.multi_split_chn_bits, out val))
            {
                CurrentData.multi_split_chn_bits = BitHelper.BitSet(bitIndex.Value, val).ToString();
            }
        }

        private void OnReSetMultiSplitChnBits(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val;

            if (int.TryParse(CurrentData.multi_split_chn_bits, out val))
            {
                CurrentData.multi_split_chn_bits = BitHelper.BitClear(bitIndex.Value, val).ToString();
            }
        }

        private void OnSetPreviewSwitchChnBits(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val;

            if (int.TryParse(CurrentData.preview_switch_chn_bits, out val))
            {
                CurrentData.preview_switch_chn_bits = BitHelper.BitSet(bitIndex.Value, val).ToString();
            }
        }

        private void OnReSetPreviewSwitchChnBits(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val;

            if (int.TryParse(CurrentData.preview_switch_chn_bits, out val))
            {
                CurrentData.preview_switch_chn_bits = BitHelper.BitClear(bitIndex.Value, val).ToString();
            }
        }


        private void OnSetMultiShowChnBits(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val;

            if (int.TryParse(CurrentData.multi_show_chn_bits, out val))
            {
                CurrentData.multi_show_chn_bits = BitHelper.BitSet(bitIndex.Value, val).ToString();
            }
        }

        private void OnReSetMultiShowChnBits(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val;

            if (int.TryParse(CurrentData.multi_show_chn_bits, out val))
            {
                CurrentData.multi_show_chn_bits = BitHelper.BitClear(bitIndex.Value, val).ToString();
            }
        }

        private void OnSetVideoFlipBit(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val;

            if (int.TryParse(CurrentData.VideoFlip, out val))
            {
                CurrentData.VideoFlip = BitHelper.BitSet(bitIndex.Value, val).ToString();
            }
        }

        private void OnResetVideoFlipBit(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val;

            if (int.TryParse(CurrentData.VideoFlip, out val))
            {
                CurrentData.VideoFlip = BitHelper.BitClear(bitIndex.Value, val).ToString();
            }
        }

        private void OnSetIsSupportFlipBit(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val;

            if (int.TryParse(CurrentData.IsSupportFlip, out val))
            {
                CurrentData.IsSupportFlip = BitHelper.BitSet(bitIndex.Value, val).ToString();
            }
        }

        /// <summary>
        /// Parses both IsSupportFlip and VideoFlip first, so if either string fails to parse
        /// neither field is changed; when both parse, the same bit index is cleared in each so the
        /// two fields change together.
        /// </summary>
        private void OnResetIsSupportFlipBit(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val, val1;

            if (int.TryParse(CurrentData.IsSupportFlip, out val) && int.TryParse(CurrentData.VideoFlip, out val1))
            {
                CurrentData.IsSupportFlip = BitHelper.BitClear(bitIndex.Value, val).ToString();
                CurrentData.VideoFlip = BitHelper.BitClear(bitIndex.Value, val1).ToString();
            }
        }

        /// <summary>
        /// Option values are the strings "0" and "1", matching the string form CurrentData uses;
        /// Enable/Disable labels come from ResourceHelper while the standard and output-mode names
        /// are fixed text.
        /// </summary>
        private void InitDataSource()
        {
            EncDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Enable"), Value = "1"},
            };

            PreviewDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Enable"), Value = "1"},
            };

            SysNormDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = "PAL", Value = "0"},
                new KeyValueModel(){Name = "NTSC", Value = "1"}
            };

            // Clearing first keeps repeated LoadParams calls from appending a second set of
            // channel numbers.
            ChannelDataSource.Clear();
            for (var c = 1; c <= ChNum; c++)
            {
                ChannelDataSource.Add(new KeyValueModel() { Name = c.ToString(), Value = c.ToString() });
            }

            VideoOutputResolutionModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = "AHD", Value = "0"},
                new KeyValueModel(){Name = "CVBS", Value = "1"}
            };
        }

        private void OnSetVideoMirrorBit(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val;

            if (int.TryParse(CurrentData.VideoMirror, out val))
            {
                CurrentData.VideoMirror = BitHelper.BitSet(bitIndex.Value, val).ToString();
            }
        }

        private void OnResetVideoMirrorBit(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            int val;

            if (int.TryParse(CurrentData.VideoMirror, out val))
            {
                CurrentData.VideoMirror = BitHelper.BitClear(bitIndex.Value, val).ToString();
            }
        }

        #region ParamBaseViewModel

        /// <summary>
        /// Each Show* flag is a plain substring test on the whole string, not a key parse, so a key
        /// name that appears inside a longer name or inside a value also turns its flag on; a null
        /// cfgStr throws on the first Contains.
        /// </summary>
        public override void LoadParams(string cfgStr)
        {
            ShowVideoInputMode = cfgStr.Contains("video_input_mode") ? 1 : 0;
            ShowVideoOutputMode = cfgStr.Contains("video_out_mode") ? 1 : 0;
            ShowCruiseSw = cfgStr.Contains("Cruise_Sw") ? 1 : 0;
            ShowVoChn = cfgStr.Contains("VoChn1Number") ? 1 : 0;
            ShowViChn = cfgStr.Contains("ViChn1MapNumber") ? 1 : 0;
            // Must follow the ShowViChn and ShowVoChn assignments because it reads both.
            ShowVChn = (ShowViChn > 0 || ShowVoChn > 0) ? 1 : 0;
            ShowAudioChnEnable = cfgStr.Contains("AudioChnEn") ? 1 : 0;
            ShowVideoOutputResolutionMode = cfgStr.Contains("video_output_resolution_mode") ? 1 : 0;
            // Builds the lists before CurrentData parses the string; the channel list depends only
            // on ChNum, not on anything in cfgStr.
            InitDataSource();

            CurrentData.LoadParams(cfgStr);
            // The || is evaluated before ?:, so either spelling of the flip key yields 1.
            ShowFlipParams = cfgStr.Contains("VideoFlip") || cfgStr.Contains("video_flip") ? 1 : 0;

            int val;
            // If IsSupportFlip does not parse, ReverseIsSupportFlip keeps whatever value it had
            // from an earlier load.
            if (int.TryParse(CurrentData.IsSupportFlip, out val))
            {
                ReverseIsSupportFlip = val ^ 0xFFFF;
            }

            bool enc = false;
            foreach (var col in CurrentData.EncAndPreviews)
            {
                if (!string.IsNullOrEmpty(col.Enc))
                    enc = true;
            }
            EncColVisual = enc;
        }

        /// <summary>
        /// saveToMulti is not used here; saveAllParams is passed through to FormatParams together
        /// with a fixed false.
        /// </summary>
        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams, false);
        }

        /// <summary>
        /// A Distinct count smaller than the total count means at least one value repeats; for
        /// example ViChnMap values 1, 2, 2 give 2 distinct against 3 entries and fail. The map
        /// check runs first, so if both kinds of duplicates exist only its message is set in
        /// ErrorMsg.
        /// </summary>
        public override bool CheckParamsValidation()
        {
            if (ShowViChn == 1)
            {
                if (CurrentData.VoChns.Select(c => c.ViChnMap).Distinct().Count() < CurrentData.VoChns.Count)
                {
                    ErrorMsg = ResourceHelper.FindKey("ExistDuplicatedMapChannels");
                    return false;
                }
            }

            if (ShowVoChn == 1)
            {
                if (CurrentData.VoChns.Select(c => c.VoChn).Distinct().Count() < CurrentData.VoChns.Count)
                {
                    ErrorMsg = ResourceHelper.FindKey("ExistDuplicatedChannels");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 是否发生改变的参数
        /// </summary>
        /// <returns></returns>
        public override bool IsDataChanged()
        {
            // Change tracking lives entirely in CurrentData; the flags and lists of this view
            // model are not part of the comparison.
            return CurrentData.IsDataChanged();
        }

        #endregion

    }
}
