/*
 * Backs a sub-stream encoding settings page shown in one of three layouts. ShowSubChannelV1
 * selects the per-channel model CurrentDataV1, ShowJt1076SubChannel selects JTCurrentData, and
 * with neither set the normal CurrentData is used. LoadParams reads VideoOutModeType, IsDiskOrSd
 * and the Show flags, so they should be set before it runs. It fills the chosen model from the
 * config string and extends option lists; in the per-channel layout it also hooks every channel
 * and keeps a snapshot copy of each in _v1Channels. Ch_PropertyChanged mirrors channel edits into
 * that snapshot and rebuilds the shared resolution, frame-rate and bit-rate lists from each
 * channel's limits. SaveParams writes the snapshot back onto the bound channels with change
 * handling suppressed, then formats only the chosen model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Extension;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Model;
using CommonServiceLocator;

namespace MIVOMEX.ParamSet.ViewModel
{
    /// <summary>
    /// Overrides LoadParams, SaveParams and IsDataChanged from ParamBaseViewModel. The option
    /// collections are shared by all channels, so their contents reflect whichever channel's change
    /// was handled last.
    /// </summary>
    public class SubChannelViewModel : ParamBaseViewModel
    {
        /// <summary>
        /// Set by the first LoadParams call. Later calls then return at once, and until it is set
        /// CurrentData_PropertyChanged ignores every change.
        /// </summary>
        private bool _hasLoaded;
        private bool _showEncodeMode;
        private bool _showJt1076SubChannel;
        private bool _showSubChannelNormal;
        /// <summary>
        /// ShowSubChannelV1 is checked before ShowJt1076SubChannel in LoadParams, SaveParams and
        /// IsDataChanged, so when both are true the per-channel model wins.
        /// </summary>
        private bool _showSubChannelV1;
        /// <summary>
        /// True only while SaveParams copies snapshot values back. Ch_PropertyChanged returns early
        /// then, so the write-back neither mirrors into the snapshot nor rebuilds option lists.
        /// </summary>
        private bool _isSaving;

        /// <summary>
        /// Resolved from the service locator in the constructor. Its SubEncParamVer switches
        /// behaviour: 1 or more enables snapshot mirroring and limit handling. Exactly 2 adds the
        /// V2 bit-rate lists and drops Q720P, and 2 or more ties Gop to frame rate.
        /// </summary>
        private readonly AppDataContext _appDataContext;

        private SubChannelItemModelV1 _CurrSelectChannelV1;
        private bool _showV2BitRate;
        private bool _showLegsInfo;
        private int _currentChannelIndex;

        /// <summary>
        /// Starts as an empty item created in the constructor. Ch_PropertyChanged only writes its
        /// Gop, copying the frame rate when SubEncParamVer is 2 or more.
        /// </summary>
        public SubChannelItemModelV1 CurrSelectChannelV1
        {
            get => _CurrSelectChannelV1;
            set => Set(() => CurrSelectChannelV1, ref _CurrSelectChannelV1, value);
        }

        /// <summary>
        /// Snapshot copies of CurrentDataV1.Channels made during LoadParams, in the same order.
        /// Edits are mirrored into them by matching ChlIndex, while SaveParams restores them by
        /// position. They hold the values that survive a save, including resolutions, frame rates
        /// and bit rates corrected to fit a channel's limits.
        /// </summary>
        private List<SubChannelItemModelV1> _v1Channels = new List<SubChannelItemModelV1>();

        /// <summary>
        /// Full resolution table used when a channel reports SupportResolution. Entries are tested
        /// by array position, not by Value, so the two diverge after 640x360: position 11 is
        /// 2304x1296 with Value 12, and position 16 is 2592x1944 with Value 17.
        /// </summary>
        private readonly KeyValueModel[] _resolutions =
        {
            new KeyValueModel {Name = "D1", Value = "0"},
            new KeyValueModel {Name = "HD1", Value = "1"},
            new KeyValueModel {Name = "CIF", Value = "2"},
            new KeyValueModel {Name = "QCIF", Value = "3"},
            new KeyValueModel {Name = "960H", Value = "4"},
            new KeyValueModel {Name = "720P", Value = "5"},
            new KeyValueModel {Name = "1080P", Value = "6"},
            new KeyValueModel {Name = "320x240", Value = "7"},
            new KeyValueModel {Name = "640x480", Value = "8"},
            new KeyValueModel {Name = "960P", Value = "9"},
            new KeyValueModel {Name = "640x360", Value = "10"},
            new KeyValueModel {Name = "2304x1296", Value = "12"},
            new KeyValueModel {Name = "2560x1440", Value = "13"},
            new KeyValueModel {Name = "3072x1728", Value = "14"},
            new KeyValueModel {Name = "3072x2048", Value = "15"},
            new KeyValueModel {Name = "3840x2160", Value = "16"},
            new KeyValueModel {Name = "2592x1944", Value = "17"}
        };

        /// <summary>
        /// Creates all three models up front, so each model property is non-null whatever the
        /// layout. Only CurrentData is subscribed here; the V1 channels are hooked later in
        /// LoadParams, after their values are loaded.
        /// </summary>
        public SubChannelViewModel()
        {
            _appDataContext = ServiceLocator.Current.GetInstance<AppDataContext>();
            CurrentData = new SubChannelModel();
            JTCurrentData = new JTSubChannelModel();
            CurrentDataV1 = new SubChannelModelV1();
            CurrentData.PropertyChanged += CurrentData_PropertyChanged;
            InitDataSource();

            CurrSelectChannelV1 = new SubChannelItemModelV1();
        }

        /// <summary>
        /// When this is 1 at the first LoadParams, frame rates 26 to 30 are appended to the default
        /// list of 1 to 25.
        /// </summary>
        public int VideoOutModeType { get; set; }
        /// <summary>
        /// Read each time the normal-layout non-CIF bit-rate list is rebuilt. When false, that list
        /// gets an extra entry 140 with code 15.
        /// </summary>
        public bool IsDiskOrSd { get; set; }

        public SubChannelModel CurrentData { get; }
        public JTSubChannelModel JTCurrentData { get; }
        public SubChannelModelV1 CurrentDataV1 { get; }

        /// <summary>
        /// Starts with four entries. Its contents, not the instance, are replaced when a V1 channel
        /// reports SupportResolution, and it loses Q720P when SubEncParamVer is 2.
        /// </summary>
        public ObservableCollection<KeyValueModel> ResolutionDataSource { get; private set; }
        /// <summary>
        /// One collection whose contents are swapped by three paths. The normal-layout lists use a
        /// position code as Value (16 -&gt; 0, 24 -&gt; 1), while the V2 lists use the number
        /// itself as Value, so the meaning of Value depends on the path that last filled it.
        /// </summary>
        public ObservableCollection<KeyValueModel> BitRateDataSource { get; private set; }
        /// <summary>
        /// Names and Values are the same numbers. Ch_PropertyChanged replaces the contents with the
        /// range from a channel's FrameRateMin to FrameRateMax.
        /// </summary>
        public ObservableCollection<KeyValueModel> FrameRateDataSource { get; private set; }
        public List<KeyValueModel> MainCbrDataSource { get; private set; }
        public List<KeyValueModel> EncCtrlModeDataSource { get; private set; }
        public List<KeyValueModel> EncodeOsdDataSource { get; private set; }
        /// <summary>
        /// Names 1 to 8 map to stored Values 0 to 7.
        /// </summary>
        public List<KeyValueModel> QualityDataSource { get; private set; }
        public List<KeyValueModel> EncodeModeDataSource { get; private set; }

        /// <summary>
        /// Set by LoadParams when the config string contains the text encodeMode anywhere.
        /// </summary>
        public bool ShowEncodeMode
        {
            get => _showEncodeMode;
            set => Set(() => ShowEncodeMode, ref _showEncodeMode, value);
        }

        public bool ShowSubChannelV1
        {
            get => _showSubChannelV1;
            set => Set(() => ShowSubChannelV1, ref _showSubChannelV1, value);
        }

        /// <summary>
        /// Set by LoadParams to whether SubEncParamVer equals 2.
        /// </summary>
        public bool ShowV2BitRate
        {
            get => _showV2BitRate;
            set => Set(() => ShowV2BitRate, ref _showV2BitRate, value);
        }

        public bool ShowSubChannelNormal
        {
            get => _showSubChannelNormal;
            set => Set(() => ShowSubChannelNormal, ref _showSubChannelNormal, value);
        }

        public bool ShowJt1076SubChannel
        {
            get => _showJt1076SubChannel;
            set => Set(() => ShowJt1076SubChannel, ref _showJt1076SubChannel, value);
        }

        public bool ShowLegsInfo
        {
            get => _showLegsInfo;
            set => Set(() => ShowLegsInfo, ref _showLegsInfo, value);
        }

        /// <summary>
        /// Re-raises the limit properties of the selected channel, so Ch_PropertyChanged rebuilds
        /// the shared resolution and frame-rate lists for it. An index outside the channel list, or
        /// SubEncParamVer below 1, only stores the value.
        /// </summary>
        public int CurrentChannelIndex
        {
            get => _currentChannelIndex;
            set
            {
                SetProperty(ref _currentChannelIndex, value, nameof(CurrentChannelIndex));
                if (_appDataContext.SubEncParamVer >= 1 &&
                    CurrentChannelIndex >= 0 && CurrentChannelIndex < CurrentDataV1.Channels.Count)
                {
                    // SupportResolution is raised before FrameRateMax. The resolution rebuild in
                    // turn re-raises Resolution, which on version 2 refreshes the bit-rate list,
                    // so all three lists follow the newly selected channel.
                    CurrentDataV1.Channels[CurrentChannelIndex].RaisePropertyChanged("SupportResolution");
                    CurrentDataV1.Channels[CurrentChannelIndex].RaisePropertyChanged("BitRateMax");
                    CurrentDataV1.Channels[CurrentChannelIndex].RaisePropertyChanged("FrameRateMax");
                    CurrentDataV1.Channels[CurrentChannelIndex].RaisePropertyChanged("ImageQualityMax");
                }
            }
        }

        /// <summary>
        /// Normal layout only. After loading, a change of resolution rebuilds the bit-rate list
        /// with the same steps as RefreshBitRateDataSource.
        /// </summary>
        private void CurrentData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_hasLoaded) return;

            if (e.PropertyName == nameof(CurrentData.resolution))
            {
                BitRateDataSource.Clear();
                // Resolution code 2 (CIF in the resolution list) gets 16 entries from 16 to 512
                // with codes 0 to 15. Any other code gets 15 entries from 16 to 120, plus 140 as
                // code 15 when IsDiskOrSd is false.
                if (CurrentData.resolution == "2")
                {
                    BitRateDataSource.AddRange(new List<KeyValueModel>
                    {
                        new KeyValueModel {Name = "16", Value = "0"},
                        new KeyValueModel {Name = "24", Value = "1"},
                        new KeyValueModel {Name = "32", Value = "2"},
                        new KeyValueModel {Name = "40", Value = "3"},
                        new KeyValueModel {Name = "48", Value = "4"},
                        new KeyValueModel {Name = "56", Value = "5"},
                        new KeyValueModel {Name = "64", Value = "6"},
                        new KeyValueModel {Name = "72", Value = "7"},
                        new KeyValueModel {Name = "80", Value = "8"},
                        new KeyValueModel {Name = "96", Value = "9"},
                        new KeyValueModel {Name = "128", Value = "10"},
                        new KeyValueModel {Name = "160", Value = "11"},
                        new KeyValueModel {Name = "200", Value = "12"},
                        new KeyValueModel {Name = "256", Value = "13"},
                        new KeyValueModel {Name = "384", Value = "14"},
                        new KeyValueModel {Name = "512", Value = "15"}
                    });
                }
                else
                {
                    BitRateDataSource.AddRange(new List<KeyValueModel>
                    {
                        new KeyValueModel {Name = "16", Value = "0"},
                        new KeyValueModel {Name = "18", Value = "1"},
                        new KeyValueModel {Name = "20", Value = "2"},
                        new KeyValueModel {Name = "24", Value = "3"},
                        new KeyValueModel {Name = "30", Value = "4"},
                        new KeyValueModel {Name = "32", Value = "5"},
                        new KeyValueModel {Name = "36", Value = "6"},
                        new KeyValueModel {Name = "40", Value = "7"},
                        new KeyValueModel {Name = "50", Value = "8"},
                        new KeyValueModel {Name = "60", Value = "9"},
                        new KeyValueModel {Name = "70", Value = "10"},
                        new KeyValueModel {Name = "80", Value = "11"},
                        new KeyValueModel {Name = "90", Value = "12"},
                        new KeyValueModel {Name = "100", Value = "13"},
                        new KeyValueModel {Name = "120", Value = "14"}
                    });

                    if (!IsDiskOrSd)
                        BitRateDataSource.Add(new KeyValueModel {Name = "140", Value = "15"});
                }

                // Raised for CurrentData itself, so bindings to it are re-evaluated after the
                // bit-rate list has been swapped.
                RaisePropertyChanged(() => CurrentData);
            }
        }

        /// <summary>
        /// Builds the defaults used before any device-specific changes. It is called once from the
        /// constructor, so the later Clear and Add calls work on these same collection instances.
        /// </summary>
        private void InitDataSource()
        {
            // Q720P carries Value 10. LoadParams removes it when SubEncParamVer is 2, and a
            // SupportResolution report replaces the whole list.
            ResolutionDataSource = new ObservableCollection<KeyValueModel>
            {
                new KeyValueModel {Name = "D1", Value = "0"},
                new KeyValueModel {Name = "CIF", Value = "2"},
                new KeyValueModel {Name = "QCIF", Value = "3"},
                new KeyValueModel {Name = "Q720P", Value = "10"}
            };

            BitRateDataSource = new ObservableCollection<KeyValueModel>
            {
                new KeyValueModel {Name = "16", Value = "0"},
                new KeyValueModel {Name = "24", Value = "1"},
                new KeyValueModel {Name = "32", Value = "2"},
                new KeyValueModel {Name = "40", Value = "3"},
                new KeyValueModel {Name = "48", Value = "4"},
                new KeyValueModel {Name = "56", Value = "5"},
                new KeyValueModel {Name = "64", Value = "6"},
                new KeyValueModel {Name = "72", Value = "7"},
                new KeyValueModel {Name = "80", Value = "8"},
                new KeyValueModel {Name = "96", Value = "9"},
                new KeyValueModel {Name = "128", Value = "10"},
                new KeyValueModel {Name = "160", Value = "11"},
                new KeyValueModel {Name = "200", Value = "12"},
                new KeyValueModel {Name = "256", Value = "13"},
                new KeyValueModel {Name = "384", Value = "14"},
                new KeyValueModel {Name = "512", Value = "15"}
            };


            FrameRateDataSource = new ObservableCollection<KeyValueModel>
            {
                new KeyValueModel {Name = "1", Value = "1"},
                new KeyValueModel {Name = "2", Value = "2"},
                new KeyValueModel {Name = "3", Value = "3"},
                new KeyValueModel {Name = "4", Value = "4"},
                new KeyValueModel {Name = "5", Value = "5"},
                new KeyValueModel {Name = "6", Value = "6"},
                new KeyValueModel {Name = "7", Value = "7"},
                new KeyValueModel {Name = "8", Value = "8"},
                new KeyValueModel {Name = "9", Value = "9"},
                new KeyValueModel {Name = "10", Value = "10"},
                new KeyValueModel {Name = "11", Value = "11"},
                new KeyValueModel {Name = "12", Value = "12"},
                new KeyValueModel {Name = "13", Value = "13"},
                new KeyValueModel {Name = "14", Value = "14"},
                new KeyValueModel {Name = "15", Value = "15"},
                new KeyValueModel {Name = "16", Value = "16"},
                new KeyValueModel {Name = "17", Value = "17"},
                new KeyValueModel {Name = "18", Value = "18"},
                new KeyValueModel {Name = "19", Value = "19"},
                new KeyValueModel {Name = "20", Value = "20"},
                new KeyValueModel {Name = "21", Value = "21"},
                new KeyValueModel {Name = "22", Value = "22"},
                new KeyValueModel {Name = "23", Value = "23"},
                new KeyValueModel {Name = "24", Value = "24"},
                new KeyValueModel {Name = "25", Value = "25"}
            };

            // Display names come from resource lookups; only the Values 0 and 1 are stored in the
            // model.
            MainCbrDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("AutoCbr"), Value = "0"},
                new KeyValueModel {Name = ResourceHelper.FindKey("FixedCbr"), Value = "1"}
            };

            QualityDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = "1", Value = "0"},
                new KeyValueModel {Name = "2", Value = "1"},
                new KeyValueModel {Name = "3", Value = "2"},
                new KeyValueModel {Name = "4", Value = "3"},
                new KeyValueModel {Name = "5", Value = "4"},
                new KeyValueModel {Name = "6", Value = "5"},
                new KeyValueModel {Name = "7", Value = "6"},
                new KeyValueModel {Name = "8", Value = "7"}
            };

            EncCtrlModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = "CBR", Value = "0"},
                new KeyValueModel {Name = "VBR", Value = "1"}
            };

            EncodeOsdDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("NoDisplayTitle"), Value = "0"},
                new KeyValueModel {Name = ResourceHelper.FindKey("DisplayTitle"), Value = "1"}
            };

            EncodeModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = "H264", Value = "0"},
                new KeyValueModel {Name = "H265", Value = "2"}
            };
        }

        /// <summary>
        /// Runs once. Later calls return at once, so reopening the page keeps earlier edits and
        /// option lists. cfgStr must not be null, because Contains is called on it before any
        /// branch.
        /// </summary>
        public override void LoadParams(string cfgStr)
        {
            if (_hasLoaded) return;
            ShowV2BitRate = _appDataContext.SubEncParamVer == 2;
            ShowEncodeMode = cfgStr.Contains("encodeMode");

            if (!_hasLoaded)
            {
                // Set here, before any model loads, so changes that CurrentData.LoadParams raises
                // already reach CurrentData_PropertyChanged. RefreshBitRateDataSource then
                // rebuilds the list in any case.
                _hasLoaded = true;
                if (VideoOutModeType == 1)
                    FrameRateDataSource.AddRange(new[]
                    {
                        new KeyValueModel {Name = "26", Value = "26"},
                        new KeyValueModel {Name = "27", Value = "27"},
                        new KeyValueModel {Name = "28", Value = "28"},
                        new KeyValueModel {Name = "29", Value = "29"},
                        new KeyValueModel {Name = "30", Value = "30"}
                    });
            }

            if (ShowSubChannelV1)
            {
                // Loads all channels before this view model hooks them, so the values read here do
                // not trigger Ch_PropertyChanged.
                CurrentDataV1.LoadParams(cfgStr);
                if (_appDataContext.SubEncParamVer >= 1)
                {
                    if (_appDataContext.SubEncParamVer == 2)
                    {
                        // Only the version-2 path drops Q720P (Value 10); a later
                        // SupportResolution report clears and rebuilds the list anyway.
                        var keyValueModel = ResolutionDataSource.FirstOrDefault(r => r.Value == "10");
                        if (keyValueModel != null) ResolutionDataSource.Remove(keyValueModel);
                    }

                    CurrentDataV1.Channels.ForEach(ch =>
                    {
                        // Removing before adding keeps exactly one subscription per channel, even
                        // if the same channel object is processed twice.
                        ch.PropertyChanged -= Ch_PropertyChanged;
                        ch.PropertyChanged += Ch_PropertyChanged;
                        // MemberClone copies the loaded members of ch into this new item, which
                        // becomes the snapshot restored on save.
                        var subChannelItemModelV1 = new SubChannelItemModelV1();
                        subChannelItemModelV1.MemberClone(ch);
                        _v1Channels.Add(subChannelItemModelV1);
                    });
                    //默认通道1视频源参数
                    CurrentDataV1.Channels.FirstOrDefault()?.RaisePropertyChanged("Resolution");
                    // The raise calls run even if the field already holds 0, because they follow
                    // SetProperty unconditionally. Channel 0's limits are therefore re-raised and
                    // its lists built; with no channels only 0 is stored.
                    CurrentChannelIndex = 0;
                }
            }
            else if (ShowJt1076SubChannel)
            {
                // JT1076 layout: only its model loads, and the option lists keep their defaults.
                JTCurrentData?.LoadParams(cfgStr);
            }
            else
            {
                CurrentData?.LoadParams(cfgStr);
                // Brings the bit-rate list in line with the loaded resolution, so the stored code
                // indexes the right list.
                if (CurrentData != null) RefreshBitRateDataSource();
            }

            _hasLoaded = true;
        }

        /// <summary>
        /// Handles edits and limit reports from every hooked V1 channel. For Resolution, BitRate,
        /// Quality and FrameRate it copies the new value into the snapshot with the same ChlIndex,
        /// so the value survives SaveParams. For SupportResolution and FrameRateMax/FrameRateMin it
        /// rebuilds the shared lists and pulls the channel's value back into range.
        /// </summary>
        private void Ch_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_isSaving) return;
            if (sender is SubChannelItemModelV1 ch)
            {
                if (e.PropertyName == nameof(ch.Resolution))
                {
                    //跟主码流一样
                    if (_appDataContext.SubEncParamVer >= 1 && ch.Resolution.IsNotNullAndEmpty())
                    {
                        var curCh = _v1Channels.First(c => c.ChlIndex == ch.ChlIndex);
                        curCh.Resolution = ch.Resolution;
                    }

                    // On version 2 every resolution change refreshes the bit-rate list, including
                    // an empty one, which RefreshV2BitRateDataSource leaves as is.
                    if (_appDataContext.SubEncParamVer == 2)
                        RefreshV2BitRateDataSource(ch);
                }
                else if (e.PropertyName == nameof(ch.BitRate))
                {
                    if (_appDataContext.SubEncParamVer >= 1 && !string.IsNullOrEmpty(ch.BitRate))
                    {
                        var curCh = _v1Channels.First(c => c.ChlIndex == ch.ChlIndex);
                        curCh.BitRate = ch.BitRate;
                    }
                }
                else if (e.PropertyName == nameof(ch.Quality))
                {
                    // Quality is mirrored even when empty, unlike Resolution, BitRate and
                    // FrameRate.
                    if (_appDataContext.SubEncParamVer >= 1)
                    {
                        var curCh = _v1Channels.First(c => c.ChlIndex == ch.ChlIndex);
                        curCh.Quality = ch.Quality;
                    }
                }
                else if (e.PropertyName == nameof(ch.FrameRate))
                {
                    if (_appDataContext.SubEncParamVer >= 1 && !string.IsNullOrEmpty(ch.FrameRate))
                    {
                        var curCh = _v1Channels.First(c => c.ChlIndex == ch.ChlIndex);
                        curCh.FrameRate = ch.FrameRate;
                        if (_appDataContext.SubEncParamVer >= 2)
                        {
                            // From version 2 on, the snapshot's Gop always equals its frame rate,
                            // and the selected item receives the same Gop.
                            curCh.Gop = ch.FrameRate;
                            CurrSelectChannelV1.Gop = ch.FrameRate;
                        }
                    }
                }
                else if (e.PropertyName == nameof(ch.SupportResolution))
                {
                    // A null or empty mask, or one that does not parse as an integer, leaves the
                    // resolution list unchanged.
                    if (string.IsNullOrEmpty(ch.SupportResolution)) return;

                    var supportRateValue = 0;
                    if (int.TryParse(ch.SupportResolution, out supportRateValue))
                    {
                        ResolutionDataSource.Clear();

                        // An entry is kept when BitHelper.BitGet returns 1 for its array position
                        // and the mask. A mask that selects nothing leaves the list empty.
                        for (var index = 0; index < _resolutions.Length; index++)
                            if (BitHelper.BitGet(index, supportRateValue) == 1)
                                ResolutionDataSource.Add(_resolutions[index]);

                        //第一次设置SupportResolution，就是相当于重置，需要重新设置分辨率
                        var targetCh = _v1Channels.First(c => c.ChlIndex == ch.ChlIndex);

                        if (targetCh != null)
                        {
                            // A snapshot resolution missing from the allowed entries is replaced
                            // by the first allowed one. With an empty list the snapshot is kept.
                            // Example: the list holds D1 and CIF and the snapshot is 5 (720P), so
                            // the snapshot becomes 0.
                            if (ResolutionDataSource.Any() &&
                                ResolutionDataSource.Count(i => i.Value == targetCh.Resolution) == 0)
                                targetCh.Resolution = ResolutionDataSource.First().Value;

                            // If the setter notifies, this re-enters the handler for Resolution,
                            // which mirrors the same value back and, on version 2, refreshes the
                            // bit rates.
                            ch.Resolution = targetCh.Resolution;
                        }

                        // Raised explicitly so the Resolution branch and its bindings run even
                        // when the value did not change.
                        ch.RaisePropertyChanged("Resolution");
                    }
                }
                else if (e.PropertyName == nameof(ch.FrameRateMax) || e.PropertyName == nameof(ch.FrameRateMin))
                {
                    // Both limits must parse as integers with min strictly below max. Equal
                    // limits, or min above max, leave the frame-rate list untouched.
                    if (ch.FrameRateMax.IsNullOrEmpty() || ch.FrameRateMin.IsNullOrEmpty()) return;

                    var max = 0;
                    var min = 0;
                    if (int.TryParse(ch.FrameRateMax, out max) && int.TryParse(ch.FrameRateMin, out min) && min < max)
                    {
                        FrameRateDataSource.Clear();
                        // Applied after the min < max check, so a lower limit of 0 or less becomes
                        // 1. Limits 0 and 15 give 1 to 15, but limits -3 and 0 pass the check and
                        // yield an empty list, in which case the snapshot is kept.
                        min = Math.Max(1, min); //帧率下限保证大于0
                        for (var i = min; i <= max; i++)
                            FrameRateDataSource.Add(new KeyValueModel {Name = i.ToString(), Value = i.ToString()});

                        var targetCh = _v1Channels.First(c => c.ChlIndex == ch.ChlIndex);
                        if (targetCh != null)
                        {
                            // An out-of-range snapshot frame rate snaps to the lowest allowed
                            // value; for example, 30 with limits 1 and 25 becomes 1.
                            if (FrameRateDataSource.Any() &&
                                FrameRateDataSource.Count(i => i.Value == targetCh.FrameRate) == 0)
                                targetCh.FrameRate = FrameRateDataSource.First().Value;

                            // Writing the frame rate re-enters the FrameRate branch, which mirrors
                            // the value and, on version 2 or later, also sets Gop.
                            ch.FrameRate = targetCh.FrameRate;
                        }

                        ch.RaisePropertyChanged("FrameRate");
                    }
                }
            }
        }

        /// <summary>
        /// Picks the list by resolution code: D1 (0) gets 64 to 800, CIF (2) gets 16 to 512 and
        /// QCIF (3) gets 16 to 320, each with Value equal to the number. Any other code keeps
        /// whatever list is already shown.
        /// </summary>
        private void RefreshV2BitRateDataSource(SubChannelItemModelV1 ch) // ch为v2通道
        {
            if (ch.Resolution == "0") //D1
            {
                BitRateDataSource.Clear();
                BitRateDataSource.AddRange(new List<KeyValueModel>
                {
                    new KeyValueModel {Name = "64", Value = "64"},
                    new KeyValueModel {Name = "96", Value = "96"},
                    new KeyValueModel {Name = "128", Value = "128"},
                    new KeyValueModel {Name = "160", Value = "160"},
                    new KeyValueModel {Name = "192", Value = "192"},
                    new KeyValueModel {Name = "224", Value = "224"},
                    new KeyValueModel {Name = "256", Value = "256"},
                    new KeyValueModel {Name = "288", Value = "288"},
                    new KeyValueModel {Name = "320", Value = "320"},
                    new KeyValueModel {Name = "352", Value = "352"},
                    new KeyValueModel {Name = "416", Value = "416"},
                    new KeyValueModel {Name = "480", Value = "480"},
                    new KeyValueModel {Name = "544", Value = "544"},
                    new KeyValueModel {Name = "608", Value = "608"},
                    new KeyValueModel {Name = "672", Value = "672"},
                    new KeyValueModel {Name = "800", Value = "800"}
                });
            }
            else if (ch.Resolution == "2") //CIF
            {
                BitRateDataSource.Clear();
                BitRateDataSource.AddRange(new List<KeyValueModel>
                {
                    new KeyValueModel {Name = "16", Value = "16"},
                    new KeyValueModel {Name = "24", Value = "24"},
                    new KeyValueModel {Name = "32", Value = "32"},
                    new KeyValueModel {Name = "40", Value = "40"},
                    new KeyValueModel {Name = "48", Value = "48"},
                    new KeyValueModel {Name = "56", Value = "56"},
                    new KeyValueModel {Name = "64", Value = "64"},
                    new KeyValueModel {Name = "72", Value = "72"},
                    new KeyValueModel {Name = "80", Value = "80"},
                    new KeyValueModel {Name = "96", Value = "96"},
                    new KeyValueModel {Name = "128", Value = "128"},
                    new KeyValueModel {Name = "160", Value = "160"},
                    new KeyValueModel {Name = "200", Value = "200"},
                    new KeyValueModel {Name = "256", Value = "256"},
                    new KeyValueModel {Name = "320", Value = "320"},
                    new KeyValueModel {Name = "384", Value = "384"},
                    new KeyValueModel {Name = "512", Value = "512"}
                });
            }
            else if (ch.Resolution == "3") //QCIF
            {
                BitRateDataSource.Clear();
                BitRateDataSource.AddRange(new List<KeyValueModel>
                {
                    new KeyValueModel {Name = "16", Value = "16"},
                    new KeyValueModel {Name = "18", Value = "18"},
                    new KeyValueModel {Name = "20", Value = "20"},
                    new KeyValueModel {Name = "24", Value = "24"},
                    new KeyValueModel {Name = "30", Value = "30"},
                    new KeyValueModel {Name = "32", Value = "32"},
                    new KeyValueModel {Name = "36", Value = "36"},
                    new KeyValueModel {Name = "40", Value = "40"},
                    new KeyValueModel {Name = "50", Value = "50"},
                    new KeyValueModel {Name = "60", Value = "60"},
                    new KeyValueModel {Name = "70", Value = "70"},
                    new KeyValueModel {Name = "80", Value = "80"},
                    new KeyValueModel {Name = "90", Value = "90"},
                    new KeyValueModel {Name = "100", Value = "100"},
                    new KeyValueModel {Name = "120", Value = "120"},
                    new KeyValueModel {Name = "140", Value = "140"},
                    new KeyValueModel {Name = "320", Value = "320"}
                });
            }

            var targetCh = _v1Channels.First(c => c.ChlIndex == ch.ChlIndex);
            if (targetCh != null)
            {
                // An unlisted snapshot bit rate takes the highest entry, which is the list's last.
                // Example: snapshot 140 after switching to D1 becomes 800.
                if (BitRateDataSource.Any() && BitRateDataSource.Count(i => i.Value == targetCh.BitRate) == 0)
                    targetCh.BitRate = BitRateDataSource.Last().Value;

                ch.BitRate = targetCh.BitRate;
            }

            // Forces the BitRate branch and bindings to run even when the value is unchanged.
            ch.RaisePropertyChanged("BitRate");
        }

        /// <summary>
        /// Repeats the rebuild in CurrentData_PropertyChanged without the _hasLoaded check, so
        /// LoadParams can apply it to the resolution just loaded.
        /// </summary>
        private void RefreshBitRateDataSource()
        {
            BitRateDataSource.Clear();
            if (CurrentData.resolution == "2")
            {
                BitRateDataSource.AddRange(new List<KeyValueModel>
                {
                    new KeyValueModel {Name = "16", Value = "0"},
                    new KeyValueModel {Name = "24", Value = "1"},
                    new KeyValueModel {Name = "32", Value = "2"},
                    new KeyValueModel {Name = "40", Value = "3"},
                    new KeyValueModel {Name = "48", Value = "4"},
                    new KeyValueModel {Name = "56", Value = "5"},
                    new KeyValueModel {Name = "64", Value = "6"},
                    new KeyValueModel {Name = "72", Value = "7"},
                    new KeyValueModel {Name = "80", Value = "8"},
                    new KeyValueModel {Name = "96", Value = "9"},
                    new KeyValueModel {Name = "128", Value = "10"},
                    new KeyValueModel {Name = "160", Value = "11"},
                    new KeyValueModel {Name = "200", Value = "12"},
                    new KeyValueModel {Name = "256", Value = "13"},
                    new KeyValueModel {Name = "384", Value = "14"},
                    new KeyValueModel {Name = "512", Value = "15"}
                });
            }
            else
            {
                BitRateDataSource.AddRange(new List<KeyValueModel>
                {
                    new KeyValueModel {Name = "16", Value = "0"},
                    new KeyValueModel {Name = "18", Value = "1"},
                    new KeyValueModel {Name = "20", Value = "2"},
                    new KeyValueModel {Name = "24", Value = "3"},
                    new KeyValueModel {Name = "30", Value = "4"},
                    new KeyValueModel {Name = "32", Value = "5"},
                    new KeyValueModel {Name = "36", Value = "6"},
                    new KeyValueModel {Name = "40", Value = "7"},
                    new KeyValueModel {Name = "50", Value = "8"},
                    new KeyValueModel {Name = "60", Value = "9"},
                    new KeyValueModel {Name = "70", Value = "10"},
                    new KeyValueModel {Name = "80", Value = "11"},
                    new KeyValueModel {Name = "90", Value = "12"},
                    new KeyValueModel {Name = "100", Value = "13"},
                    new KeyValueModel {Name = "120", Value = "14"}
                });

                if (!IsDiskOrSd)
                    BitRateDataSource.Add(new KeyValueModel {Name = "140", Value = "15"});
            }

            RaisePropertyChanged(() => CurrentData);
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            if (ShowSubChannelV1)
            {
                if (_appDataContext.SubEncParamVer >= 1)
                {
                    //通道码流参数(设置到界面绑定的类里面)
                    _isSaving = true;

                    //先清除之前修改的通道参数(不然，前一个恢复默认修改的参数会影响后面每次保存时的通道参数；每次保存用第一个通道的默认参数覆盖其他通道的参数)
                    for (var i = 0; i < _v1Channels.Count; i++)
                    {
                        // Index i pairs each bound channel with the snapshot at the same position,
                        // so the two lists must keep the same order. CurrentDataV1.Channels must
                        // also hold at least as many entries as _v1Channels.
                        CurrentDataV1.Channels[i].BitRate = _v1Channels[i].BitRate;
                        CurrentDataV1.Channels[i].Resolution = _v1Channels[i].Resolution;
                        CurrentDataV1.Channels[i].FrameRate = _v1Channels[i].FrameRate;
                        CurrentDataV1.Channels[i].Quality = _v1Channels[i].Quality;
                    }

                    // Reset before formatting, so later edits are mirrored into the snapshot
                    // again.
                    _isSaving = false;
                }

                // When SubEncParamVer is below 1 no write-back happens, and the bound values are
                // formatted as they stand.
                return CurrentDataV1?.FormatParams(saveAllParams, false); //只保存通道参数
            }

            if (ShowJt1076SubChannel)
                return JTCurrentData?.FormatParams(saveAllParams, false);

            return CurrentData?.FormatParams(saveAllParams, false);
        }

        /// <summary>
        /// Asks the model of the active layout, in the same order of precedence as LoadParams and
        /// SaveParams.
        /// </summary>
        public override bool IsDataChanged()
        {
            if (ShowSubChannelV1) return CurrentDataV1.IsDataChanged();

            if (ShowJt1076SubChannel) return JTCurrentData.IsDataChanged();

            return CurrentData.IsDataChanged();
        }
    }
}
