/*
 * Backs a sub-channel video encoding page that can edit one of three models, SubChannelModel,
 * SubChannelModelV1 or JTSubChannelModel. ShowSubChannelV1 and ShowJt1076SubChannel, checked in
 * that order and set from outside, pick which model LoadParams, SaveParams and IsDataChanged use;
 * the plain model is the fallback. It also builds the option lists for the combo boxes, each
 * pairing a display name with the code stored in the model. For the plain model, the bit-rate list
 * depends on resolution and IsDiskOrSd and is rebuilt after each load and, once a load has
 * happened, each time the resolution changes. The frame-rate list is extended once on the first
 * load when VideoOutModeType is 1.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Prism.Commands;
using Prism.Events;
using Newtonsoft.Json.Linq;
using NewClientWpf.Model;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Modules.Device.Model.ParamConfig;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class SubChannelViewModel : ParamBaseViewModel
    {
        /// <summary>
        /// False until the first LoadParams; it keeps the resolution handler from rebuilding lists
        /// during construction and also makes the frame-rate extension happen only once.
        /// </summary>
        private bool _hasLoaded;
        private bool _showEncodeMode;
        private bool _showSubChannelV1;
        private bool _showSubChannelNormal;
        private bool _showJt1076SubChannel;
        public SubChannelViewModel()
        {
            CurrentData = new SubChannelModel();
            JTCurrentData = new JTSubChannelModel();
            CurrentDataV1 = new SubChannelModelV1();
            // Only the plain model is watched, so resolution changes on the V1 or JT model never
            // rebuild BitRateDataSource.
            CurrentData.PropertyChanged += CurrentData_PropertyChanged;
            InitDataSource();
        }

        /// <summary>
        /// Read only on the first LoadParams; a value of 1 adds frame rates 26 to 30, so it has to
        /// be set before that call to take effect.
        /// </summary>
        public int VideoOutModeType { get; set; }

        /// <summary>
        /// Read each time the bit-rate list is rebuilt; when false, the non-CIF list gets a
        /// sixteenth entry, 140 with code 15.
        /// </summary>
        public bool IsDiskOrSd { get; set; }

        public SubChannelModel CurrentData { get; }
        public JTSubChannelModel JTCurrentData { get; }
        public SubChannelModelV1 CurrentDataV1 { get; }

        public List<KeyValueModel> ResolutionDataSource { get; private set; }

        /// <summary>
        /// An ObservableCollection so that clearing and refilling it in place updates a bound combo
        /// box without replacing the list object.
        /// </summary>
        public ObservableCollection<KeyValueModel> BitRateDataSource { get; private set; }

        /// <summary>
        /// Also observable because LoadParams may append entries to it after the view has bound to
        /// it.
        /// </summary>
        public ObservableCollection<KeyValueModel> FrameRateDataSource { get; private set; }

        public List<KeyValueModel> MainCbrDataSource { get; private set; }

        public List<KeyValueModel> EncCtrlModeDataSource { get; private set; }

        public List<KeyValueModel> EncodeOsdDataSource { get; private set; }

        public List<KeyValueModel> QualityDataSource { get; private set; }

        public List<KeyValueModel> EncodeModeDataSource { get; private set; }

        public bool ShowEncodeMode
        {
            get { return _showEncodeMode; }
            set { Set(() => ShowEncodeMode, ref _showEncodeMode, value); }
        }
        
        public bool ShowSubChannelV1
        {
            get { return _showSubChannelV1; }
            set { Set(() => ShowSubChannelV1, ref _showSubChannelV1, value); }
        }

        public bool ShowSubChannelNormal 
        {
            get { return _showSubChannelNormal; }
            set { Set(() => ShowSubChannelNormal, ref _showSubChannelNormal, value); }
        }
        public bool ShowJt1076SubChannel
        {
            get { return _showJt1076SubChannel; }
            set { Set(() => ShowJt1076SubChannel, ref _showJt1076SubChannel, value); }
        }

        /// <summary>
        /// Reacts only to a change of the plain model's resolution, and only after the first load
        /// has started.
        /// </summary>
        private void CurrentData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_hasLoaded)
            {
                return;
            }
            // Matches the model's lower-case property name as a plain string, so renaming that
            // property would silently stop this rebuild.
            if (e.PropertyName == "resolution")
            {
                BitRateDataSource.Clear();
                // Code "2" is CIF in ResolutionDataSource; CIF gets the 16-step list from 16 to
                // 512, and every other resolution gets the list from 16 to 120.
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
                        new KeyValueModel {Name = "512", Value = "15"},
                   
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
                        new KeyValueModel {Name = "120", Value = "14"},             
                    });
                    // The 140 option is offered only for non-CIF resolutions, and only when
                    // IsDiskOrSd is false, giving 16 entries instead of 15.
                    if (!IsDiskOrSd)
                    {
                        BitRateDataSource.Add(new KeyValueModel { Name = "140", Value = "15" });
                    }

                }
                // After a user change of resolution, the bit rate is reset to code "6", which is
                // shown as 64 in the CIF list and as 36 in the other list, because the old code
                // may mean a different rate or may no longer exist.
                CurrentData.bitRate = "6";
                RaisePropertyChanged(() => CurrentData);


            }
        }

        /// <summary>
        /// Codes are the values stored in the model and are not always consecutive: resolutions use
        /// 0, 2, 3 and 10, and encode modes use 0 and 2.
        /// </summary>
        private void InitDataSource()
        {
            ResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = "D1", Value = "0"},
                new KeyValueModel {Name = "CIF", Value = "2"},
                new KeyValueModel {Name = "QCIF", Value = "3"},
                new KeyValueModel {Name = "Q720P", Value = "10"},
            };

            // Starts as the CIF list; the first LoadParams of the plain model replaces it to match
            // the loaded resolution.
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
                new KeyValueModel {Name = "512", Value = "15"},
            };

            // Frame rates use the same number as both name and code, from 1 to 25; LoadParams may
            // add 26 to 30.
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
                new KeyValueModel {Name = "25", Value = "25"},
            };
            MainCbrDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("AutoCbr"), Value = "0"},
                new KeyValueModel {Name = ResourceHelper.FindKey("FixedCbr"), Value = "1"},
            };
            // Quality levels are shown as 1 to 8 but stored as codes 0 to 7, so for example level
            // 5 is saved as "4".
            QualityDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = "1", Value = "0"},
                new KeyValueModel {Name = "2", Value = "1"},
                new KeyValueModel {Name = "3", Value = "2"},
                new KeyValueModel {Name = "4", Value = "3"},
                new KeyValueModel {Name = "5", Value = "4"},
                new KeyValueModel {Name = "6", Value = "5"},
                new KeyValueModel {Name = "7", Value = "6"},
                new KeyValueModel {Name = "8", Value = "7"},
            };
            EncCtrlModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = "CBR", Value = "0"},
                new KeyValueModel {Name = "VBR", Value = "1"},
                new KeyValueModel {Name = "ABR", Value = "2"},
            };
            EncodeOsdDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("NoDisplayTitle"), Value = "0"},
                new KeyValueModel {Name = ResourceHelper.FindKey("DisplayTitle"), Value = "1"},
            };
            EncodeModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = "H264", Value = "0"},
                new KeyValueModel {Name = "H265", Value = "2"}
            };
        }

        /// <summary>
        /// Before this call, set ShowSubChannelV1, ShowJt1076SubChannel, VideoOutModeType and
        /// IsDiskOrSd, because each is read here or in the rebuild that follows.
        /// </summary>
        public override void LoadParams(string cfgStr)
        {
            // A case-sensitive substring test on the raw configuration text; the encode-mode
            // control shows only when the device's string contains that key, and a null cfgStr
            // would throw here.
            ShowEncodeMode = cfgStr.Contains("encodeMode");
            
            // Setting the flag before the model loads means the resolution handler can already run
            // for changes raised during this first load.
            if (!_hasLoaded)
            {
                _hasLoaded = true;
                if (VideoOutModeType == 1)
                {
                    // Appended only once, under the first-load guard; calling LoadParams again
                    // does not add the five rates twice.
                    FrameRateDataSource.AddRange(new []
                    {
                        new KeyValueModel {Name = "26", Value = "26"},
                        new KeyValueModel {Name = "27", Value = "27"},
                        new KeyValueModel {Name = "28", Value = "28"},
                        new KeyValueModel {Name = "29", Value = "29"},
                        new KeyValueModel {Name = "30", Value = "30"},
                    });
                }
            }

            
            // V1 wins if both flags are set; only the plain-model branch refreshes the bit-rate
            // list, because the other models are not tied to it.
            if (ShowSubChannelV1)
            {
                CurrentDataV1?.LoadParams(cfgStr);
            }
            else if (ShowJt1076SubChannel)
            {
                JTCurrentData?.LoadParams(cfgStr);
            }
            else
            {
                CurrentData?.LoadParams(cfgStr);
                if (CurrentData != null) 
                {
                    // Rebuilds the bit-rate list from the loaded resolution without resetting
                    // bitRate, so the code read from the device stays selected.
                    RefreshBitRateDataSource();
                }
            }
            _hasLoaded = true;
        }

        /// <summary>
        /// Uses the same two lists and the same IsDiskOrSd rule as the resolution handler, but
        /// keeps the model's current bitRate, unlike the handler.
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
                        new KeyValueModel {Name = "512", Value = "15"},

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
                        new KeyValueModel {Name = "120", Value = "14"},           
                    });
                if (!IsDiskOrSd)
                {
                    BitRateDataSource.Add(new KeyValueModel { Name = "140", Value = "15" });
                }
            }
            // Raised after the list is refilled so bindings that go through CurrentData re-read
            // the bit-rate code against the new items.
            RaisePropertyChanged(() => CurrentData);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            // Must follow the same flag order as LoadParams, or the text would be formatted from a
            // model that was never loaded.
            if (ShowSubChannelV1)
            {
                return CurrentDataV1?.FormatParams(saveAllParams);
            }
            else if (ShowJt1076SubChannel)
            {
                return JTCurrentData?.FormatParams(saveAllParams);
            }
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            // Uses the same selection as SaveParams; all three models are created in the
            // constructor and never replaced, so none is null here.
            if (ShowSubChannelV1)
            {
                return CurrentDataV1.IsDataChanged();
            }
            else if (ShowJt1076SubChannel)
            {
                return JTCurrentData.IsDataChanged();
            }
            return CurrentData.IsDataChanged();
        }
    }
}
