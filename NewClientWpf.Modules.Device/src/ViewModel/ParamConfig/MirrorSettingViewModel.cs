/*
 * Builds the option lists for a mirror channel encoding page and, like the main channel page,
 * sends loading, saving and change detection to a standard or a JT model chosen by IsJtDev. All
 * lists are fixed at construction: the frame-rate list always has 30 entries, and nothing is
 * appended later. LoadParams sets ShowEncodeMode from a substring check before choosing the model,
 * so IsJtDev must be set before loading and kept the same until SaveParams.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using System.Collections.Generic;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    /// <summary>
    /// Both models exist from construction; only the one that IsJtDev selects is loaded, formatted
    /// or checked for changes.
    /// </summary>
    public class MirrorSettingViewModel : ParamBaseViewModel
    {
        private bool _showEncodeMode;

        public MirrorSettingViewModel()
        {
            CurrentData = new MirrorSetModel();
            JTCurrentData = new JTMirrorSetModel();
            InitDataSource();
        }

        public List<KeyValueModel> EnableDataSource { get; private set; }
        public List<KeyValueModel> ResolutionDataSource { get; private set; }
        public List<KeyValueModel> FramerateDataSource { get; private set; }
        public List<KeyValueModel> QualityDataSource { get; private set; }
        public List<KeyValueModel> LossAlarmSwitchDataSource { get; private set; }
        public List<KeyValueModel> EncCtrlModeDataSource { get; private set; }

        public MirrorSetModel CurrentData { get; }
        public JTMirrorSetModel JTCurrentData { get; }

        /// <summary>
        /// A plain auto-property with no Set call, unlike ShowEncodeMode, so changing it raises no
        /// change notification of its own. It only affects which model the next LoadParams,
        /// SaveParams or IsDataChanged uses.
        /// </summary>
        public bool IsJtDev { get; set; }

        public List<KeyValueModel> EncodeModeDataSource { get; private set; }

        public bool ShowEncodeMode
        {
            get { return _showEncodeMode; }
            set { Set(() => ShowEncodeMode, ref _showEncodeMode, value); }
        }

        private void InitDataSource()
        {
            // Offers only three resolutions, with codes 0 to 2.
            ResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = "D1", Value = "0" },
                new KeyValueModel { Name = "HD1", Value = "1" },
                new KeyValueModel { Name = "CIF", Value = "2" },
            };

            // Value equals the displayed rate, from 1 to 30: Name "30" maps to Value "30".
            FramerateDataSource = new List<KeyValueModel>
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
                new KeyValueModel {Name ="25", Value ="25"},
                new KeyValueModel {Name ="26", Value ="26"},
                new KeyValueModel {Name ="27", Value ="27"},
                new KeyValueModel {Name ="28", Value ="28"},
                new KeyValueModel {Name ="29", Value ="29"},
                new KeyValueModel {Name ="30", Value ="30"}
            };

            // Disable is 0 and Enable is 1.
            EnableDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("Disable"), Value = "0" },
                new KeyValueModel{Name = ResourceHelper.FindKey("Enable"), Value = "1" }
            };

            // Value is the displayed quality level minus one: levels 1 to 8 map to 0 to 7.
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

            // Reverse of EnableDataSource: Enable is 0 and Disable is 1.
            LossAlarmSwitchDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("Disable"), Value = "1" },
                new KeyValueModel {Name = ResourceHelper.FindKey("Enable"), Value = "0" }
            };

            // Only CBR (0) and VBR (1) are offered; there is no code 2 here.
            EncCtrlModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = "CBR", Value = "0" },
                new KeyValueModel {Name = "VBR",Value = "1"}
            };

            // H265 uses code 2, and no entry has code 1.
            EncodeModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = "H264", Value = "0"},
                new KeyValueModel {Name = "H265", Value = "2"}
            };
        }

        public override void LoadParams(string cfgStr)
        {
            // cfgStr must not be null. The case-sensitive check runs before the branch, so the
            // flag is refreshed for both device kinds.
            ShowEncodeMode = cfgStr.Contains("encodeMode");
            if (IsJtDev)
            {
                JTCurrentData?.LoadParams(cfgStr);
                return;
            }
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            if (IsJtDev)
            {
                return JTCurrentData?.FormatParams(saveAllParams);
            }
            // Returns the selected model's formatted string, with saveAllParams passed through
            // unchanged.
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            if (IsJtDev)
            {
                // Only the selected model is checked, so edits held in the other one do not count
                // as changes.
                return JTCurrentData.IsDataChanged();
            }
            return CurrentData.IsDataChanged();
        }
    }
}
