/*
 * Supplies the option lists for a channel encoding settings page and routes loading, saving and
 * change detection to one of two models, chosen by IsJtDev. LoadParams first sets ShowEncodeMode
 * and ShowBitRate from substring checks on the raw config string. On its first call only, it
 * extends both frame-rate lists from 25 to 30 entries when VideoOutModeType is 1, and it then
 * passes the string to the JT model or the standard model. SaveParams and IsDataChanged branch on
 * the same flag, so IsJtDev and VideoOutModeType have to be set before the first LoadParams, and
 * IsJtDev must stay the same until the save.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    /// <summary>
    /// Both models are created in the constructor, but only the one selected by IsJtDev is loaded,
    /// formatted or checked for changes; the other keeps whatever it last held.
    /// </summary>
    public class MainChannelViewModel : ParamBaseViewModel
    {
        private bool _isJtDev;

        /// <summary>
        /// Set by the first LoadParams so the extra frame rates are appended only once; later
        /// loads, even with a different VideoOutModeType, leave both frame-rate lists as they are.
        /// </summary>
        private bool _hasLoaded;
        private bool _showEncodeMode;
        private bool _showBitRate;
        private bool _ivmsShowOsd;
        private bool _showLossAlarm;

        /// <summary>
        /// Read only during the first LoadParams, where a value of 1 appends frame rates 26 to 30
        /// to both frame-rate lists; changing it after that first load has no effect on the lists.
        /// </summary>
        public int VideoOutModeType { get; set; }

        public MainChannelViewModel()
        {
            CurrentData = new MainChannelModel();
            JTCurrentData = new JTMainChannelModel();
            InitDataSource();
        }

        /// <summary>
        /// Get-only and assigned once in the constructor, so bindings always see the same instance
        /// and LoadParams changes only its contents.
        /// </summary>
        public MainChannelModel CurrentData { get; }
        public JTMainChannelModel JTCurrentData { get; }

        public List<KeyValueModel> ResolutionDataSource { get; private set; }
        public List<KeyValueModel> JTResolutionDataSource { get; private set; }
        public List<KeyValueModel> SwitchDataSource { get; private set; }
        public List<KeyValueModel> QualityDataSource { get; private set; }
        /// <summary>
        /// An ObservableCollection, so entries that LoadParams appends after construction reach a
        /// bound view through its collection-change notifications; the fixed lists do not need
        /// this.
        /// </summary>
        public ObservableCollection<KeyValueModel> FrameRateDataSource { get; private set; }
        public List<KeyValueModel> LossAlarmSwitchDataSource { get; private set; }
        public List<KeyValueModel> EncCtrlModeDataSource { get; private set; }
        public List<KeyValueModel> EncodeOsdDataSource { get; private set; }
        public ObservableCollection<KeyValueModel> JTFrameRateDataSource { get; private set; }
        public List<KeyValueModel> EncodeModeDataSource { get; private set; }

        /// <summary>
        /// Selects which model LoadParams, SaveParams and IsDataChanged work on: true means
        /// JTCurrentData, false means CurrentData.
        /// </summary>
        public bool IsJtDev
        {
            get { return _isJtDev; }
            set { Set(() => IsJtDev, ref _isJtDev, value); }
        }

        public bool ShowEncodeMode
        {
            get { return _showEncodeMode; }
            set { Set(() => ShowEncodeMode, ref _showEncodeMode, value); }
        }

        public bool ShowBitRate
        {
            get { return _showBitRate; }
            set { Set(() => ShowBitRate, ref _showBitRate, value); }
        }

        /// <summary>
        /// Updated only on the non-JT path of LoadParams, so while IsJtDev is true it keeps the
        /// value from the last standard load, or false if there was none.
        /// </summary>
        public bool IvmsShowOsd
        {
            get { return _ivmsShowOsd; }
            set { Set(() => IvmsShowOsd, ref _ivmsShowOsd, value); }
        }

        /// <summary>
        /// Like IvmsShowOsd, this is refreshed only when IsJtDev is false.
        /// </summary>
        public bool ShowLossAlarm
        {
            get { return _showLossAlarm; }
            set { Set(() => ShowLossAlarm, ref _showLossAlarm, value); }
        }

        private void InitDataSource()
        {
            // Codes run 0 to 6 in list order, one per resolution.
            ResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = "D1", Value = "0" },
                new KeyValueModel { Name = "HD1", Value = "1" },
                new KeyValueModel { Name = "CIF", Value = "2" },
                new KeyValueModel { Name = "QCIF", Value = "3" },
                new KeyValueModel { Name = "960H", Value = "4" },
                new KeyValueModel { Name ="720P", Value = "5"},
                new KeyValueModel { Name = "1080P", Value = "6"}
            };

            // Has no QCIF entry, so code 3 never appears here: CIF maps to 2 and the next entry,
            // 960H, maps to 4.
            JTResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = "D1", Value = "0" },
                new KeyValueModel { Name = "HD1", Value = "1" },
                new KeyValueModel { Name = "CIF", Value = "2" },
                new KeyValueModel { Name = "960H", Value = "4" },
                new KeyValueModel { Name ="720P", Value = "5"},
                new KeyValueModel { Name = "1080P", Value = "6"}
            };

            // In the standard list, Value is one less than the displayed rate: Name "25" maps to
            // Value "24".
            FrameRateDataSource = new ObservableCollection<KeyValueModel>
            {
                new KeyValueModel {Name = "1", Value ="0"},
                new KeyValueModel {Name = "2", Value ="1"},
                new KeyValueModel {Name = "3", Value ="2"},
                new KeyValueModel {Name = "4", Value ="3"},
                new KeyValueModel {Name = "5", Value ="4"},
                new KeyValueModel {Name = "6", Value ="5"},
                new KeyValueModel {Name = "7", Value ="6"},
                new KeyValueModel {Name = "8", Value ="7"},
                new KeyValueModel {Name = "9", Value ="8"},
                new KeyValueModel {Name ="10", Value ="9"},
                new KeyValueModel {Name ="11", Value ="10"},
                new KeyValueModel {Name ="12", Value ="11"},
                new KeyValueModel {Name ="13", Value ="12"},
                new KeyValueModel {Name ="14", Value ="13"},
                new KeyValueModel {Name ="15", Value ="14"},
                new KeyValueModel {Name ="16", Value ="15"},
                new KeyValueModel {Name ="17", Value ="16"},
                new KeyValueModel {Name ="18", Value ="17"},
                new KeyValueModel {Name ="19", Value ="18"},
                new KeyValueModel {Name ="20", Value ="19"},
                new KeyValueModel {Name ="21", Value ="20"},
                new KeyValueModel {Name ="22", Value ="21"},
                new KeyValueModel {Name ="23", Value ="22"},
                new KeyValueModel {Name ="24", Value ="23"},
                new KeyValueModel {Name ="25", Value ="24"}
            };

            // In the JT list, Value equals the rate: Name "25" maps to Value "25". The same rate
            // is therefore stored under different codes depending on IsJtDev.
            JTFrameRateDataSource = new ObservableCollection<KeyValueModel>
            {
                new KeyValueModel {Name = "1", Value ="1"},
                new KeyValueModel {Name = "2", Value ="2"},
                new KeyValueModel {Name = "3", Value ="3"},
                new KeyValueModel {Name = "4", Value ="4"},
                new KeyValueModel {Name = "5", Value ="5"},
                new KeyValueModel {Name = "6", Value ="6"},
                new KeyValueModel {Name = "7", Value ="7"},
                new KeyValueModel {Name = "8", Value ="8"},
                new KeyValueModel {Name = "9", Value ="9"},
                new KeyValueModel {Name ="10", Value ="10"},
                new KeyValueModel {Name ="11", Value ="11"},
                new KeyValueModel {Name ="12", Value ="12"},
                new KeyValueModel {Name ="13", Value ="13"},
                new KeyValueModel {Name ="14", Value ="14"},
                new KeyValueModel {Name ="15", Value ="15"},
                new KeyValueModel {Name ="16", Value ="16"},
                new KeyValueModel {Name ="17", Value ="17"},
                new KeyValueModel {Name ="18", Value ="18"},
                new KeyValueModel {Name ="19", Value ="19"},
                new KeyValueModel {Name ="20", Value ="20"},
                new KeyValueModel {Name ="21", Value ="21"},
                new KeyValueModel {Name ="22", Value ="22"},
                new KeyValueModel {Name ="23", Value ="23"},
                new KeyValueModel {Name ="24", Value ="24"},
                new KeyValueModel {Name ="25", Value ="25"}
            };

            // Plain switch: Disable is 0 and Enable is 1.
            SwitchDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("Disable"), Value = "0" },
                new KeyValueModel {Name = ResourceHelper.FindKey("Enable"), Value = "1" }
            };

            // The mapping is the reverse of SwitchDataSource: Enable is 0 and Disable is 1, so a
            // loss alarm that is switched on is stored as 0.
            LossAlarmSwitchDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("Disable"), Value = "1" },
                new KeyValueModel {Name = ResourceHelper.FindKey("Enable"), Value = "0" }
            };


            // Value is the displayed level minus one: levels 1 to 8 map to 0 to 7.
            QualityDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = "1", Value = "0" },
                new KeyValueModel {Name = "2", Value = "1" },
                new KeyValueModel {Name = "3", Value = "2" },
                new KeyValueModel {Name = "4", Value = "3" },
                new KeyValueModel {Name = "5", Value = "4" },
                new KeyValueModel {Name = "6", Value = "5" },
                new KeyValueModel {Name = "7", Value = "6" },
                new KeyValueModel {Name = "8", Value = "7" }

            };
            EncCtrlModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = "CBR", Value = "0" },
                new KeyValueModel {Name = "VBR", Value = "1" },
                new KeyValueModel {Name = "ABR", Value = "2" }
            };

            // A title display choice: 0 hides the title and 1 shows it.
            EncodeOsdDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("NoDisplayTitle"), Value = "0"},
                new KeyValueModel {Name = ResourceHelper.FindKey("DisplayTitle"), Value = "1"}
            };

            // There is no entry with code 1: H264 is 0 and H265 is 2.
            EncodeModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = "H264", Value = "0"},
                new KeyValueModel {Name = "H265", Value = "2"}
            };
        }

        public override void LoadParams(string cfgStr)
        {
            // cfgStr must not be null, because Contains is called on it directly. The
            // case-sensitive checks match anywhere in the string, so a longer key that merely
            // contains "BitRate" also turns ShowBitRate on. Both flags are set before the IsJtDev
            // branch, so they apply to both device kinds.
            ShowEncodeMode = cfgStr.Contains("encodeMode");
            ShowBitRate = cfgStr.Contains("BitRate");
            if (!_hasLoaded)
            {
                _hasLoaded = true;
                // The appended entries keep each list's own scheme: in the standard list, 26 to 30
                // map to 25 to 29, while in the JT list they map to 26 to 30.
                if (VideoOutModeType == 1)
                {
                    FrameRateDataSource.AddRange(new KeyValueModel[]
                    {
                        new KeyValueModel {Name = "26", Value ="25"},
                        new KeyValueModel {Name = "27", Value ="26"},
                        new KeyValueModel {Name = "28", Value ="27"},
                        new KeyValueModel {Name = "29", Value ="28"},
                        new KeyValueModel {Name = "30", Value ="29"}
                    });

                    JTFrameRateDataSource.AddRange(new KeyValueModel[]
                    {
                        new KeyValueModel {Name = "26", Value ="26"},
                        new KeyValueModel {Name = "27", Value ="27"},
                        new KeyValueModel {Name = "28", Value ="28"},
                        new KeyValueModel {Name = "29", Value ="29"},
                        new KeyValueModel {Name = "30", Value ="30"}
                    });
                }
            }
            // Returning here skips the IvmsShowOsd and ShowLossAlarm updates below.
            if (IsJtDev)
            {
                JTCurrentData?.LoadParams(cfgStr);
                return;
            }

            IvmsShowOsd = cfgStr.Contains("EncodeOsd");
            ShowLossAlarm = cfgStr.Contains("VideoEnable");
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            if (IsJtDev)
            {
                // saveAllParams is passed through unchanged; the returned string comes only from
                // the selected model.
                return JTCurrentData?.FormatParams(saveAllParams);
            }
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            if (IsJtDev)
            {
                // Only the model selected by IsJtDev is asked, so edits held in the other model
                // are not reported.
                return JTCurrentData.IsDataChanged();
            }
            return CurrentData.IsDataChanged();
        }
    }
}
