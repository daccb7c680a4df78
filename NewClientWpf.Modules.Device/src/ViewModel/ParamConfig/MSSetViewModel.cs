/*
 * Backs a settings page whose combo boxes are filled from fixed name/value lists, where names come
 * from resource keys and values are codes for the device config. The vehicle colour list starts
 * with four entries and is completed on the first LoadParams call, in one of three ways: by XML
 * mode, or in text mode by whether the config mentions a GX colour key. A flag makes that step run
 * once per instance, so repeated loads do not add duplicates. After each load the view model
 * raises a change for CurrentData so bindings re-read the reloaded model.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class MSSetViewModel : ParamBaseViewModel
    {
        /// <summary>
        /// Set on the first load; afterwards the colour list and the IsGX flag stay as first built,
        /// even if a later config would select another set.
        /// </summary>
        private bool _hasInitColors;
        /// <summary>
        /// Refreshed on every text-mode load from whether the config contains "LockType"; XML loads
        /// leave it unchanged.
        /// </summary>
        private bool _showLockType;

        public MSSetModel CurrentData { get; set; }
        public List<KeyValueModel> ProtocolTypeDataSource { get; set; }
        public List<KeyValueModel> IsOpenIVMSDataSource { get; set; }
        public List<KeyValueModel> IsOpenFaceFucDataSource { get; set; }
        public List<KeyValueModel> IsOpenMsAppDataSource { get; set; }
        public List<KeyValueModel> LockTypeDataSource { get; set; }
        public List<KeyValueModel> BaudRateDataSource { get; set; }
        /// <summary>
        /// ObservableCollection rather than List because its contents change after construction,
        /// while it may already be bound.
        /// </summary>
        public ObservableCollection<KeyValueModel> VehicleColorDataSource { get; set; }

        public bool ShowLockType
        {
            get { return _showLockType; }
            set { Set(() => ShowLockType, ref _showLockType, value); }
        }

        public MSSetViewModel()
        {
            CurrentData = new MSSetModel();
            InitDataSource();
        }

        private void InitDataSource()
        {
            ProtocolTypeDataSource = new List<KeyValueModel>
            {
                new() { Name = ResourceHelper.FindKey("BeidouProtocol"), Value = "0" },
                new() { Name = ResourceHelper.FindKey("808Protocol"), Value = "1" },
                new() { Name = ResourceHelper.FindKey("Jt2019Protocol"), Value = "2" }
            };
            // The codes here are the reverse of the face and app lists below: "1" means not
            // started and "0" means started.
            IsOpenIVMSDataSource = new List<KeyValueModel>
            {
                new() { Name = ResourceHelper.FindKey("NonStart"), Value = "1" },
                new() { Name = ResourceHelper.FindKey("Start"), Value = "0" }
            };
            IsOpenFaceFucDataSource = new List<KeyValueModel>
            {
                new() { Name = ResourceHelper.FindKey("NonStart"), Value = "0" },
                new() { Name = ResourceHelper.FindKey("Start"), Value = "1" }
            };
            IsOpenMsAppDataSource = new List<KeyValueModel>
            {
                new() { Name = ResourceHelper.FindKey("NonStart"), Value = "0" },
                new() { Name = ResourceHelper.FindKey("Start"), Value = "1" }
            };
            // Default codes 1 to 4, the base that text-mode loading extends.
            VehicleColorDataSource = new ObservableCollection<KeyValueModel>
            {
                new() { Name = ResourceHelper.FindKey("Blue"), Value = "1" },
                new() { Name = ResourceHelper.FindKey("Yellow"), Value = "2" },
                new() { Name = ResourceHelper.FindKey("Black"), Value = "3" },
                new() { Name = ResourceHelper.FindKey("White"), Value = "4" }
            };
            // The display text is the bus rate and the stored value is the list position, so
            // "250k" saves as "4".
            BaudRateDataSource = new List<KeyValueModel>
            {
                new() { Name = "20k", Value = "0" },
                new() { Name = "50k", Value = "1" },
                new() { Name = "100k", Value = "2" },
                new() { Name = "125k", Value = "3" },
                new() { Name = "250k", Value = "4" },
                new() { Name = "500k", Value = "5" }
            };
            LockTypeDataSource = new List<KeyValueModel>
            {
                new() { Name = ResourceHelper.FindKey("LockType0"), Value = "0" },
                new() { Name = ResourceHelper.FindKey("LockType1"), Value = "1" },
                new() { Name = ResourceHelper.FindKey("LockType2"), Value = "2" },
                new() { Name = ResourceHelper.FindKey("LockType3"), Value = "3" },
                new() { Name = ResourceHelper.FindKey("LockType4"), Value = "4" },
                new() { Name = ResourceHelper.FindKey("LockType5"), Value = "5" }
            };
        }

        #region ParamBaseViewModel重载

        public override void LoadParams(string cfgStr)
        {
            if (IsXmlParams)
            {
                if (!_hasInitColors)
                {
                    _hasInitColors = true;
                    // XML mode discards the four default entries and rebuilds the whole list with
                    // its own code set, which adds Green, GreenYellow and Other.
                    VehicleColorDataSource.Clear();
                    VehicleColorDataSource.AddRange(new[] { new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("Blue"),
                        Value = "49"
                    }, new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("Yellow"),
                        Value = "50"
                    }, new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("Black"),
                        Value = "51"
                    }, new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("White"),
                        Value = "52"
                    }, new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("Green"),
                        Value = "53"
                    }, new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("GreenYellow"),
                        Value = "54"
                    }, new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("Other"),
                        Value = "57"
                    } });
                }

                // Reads from XmlDoc, which the caller must set along with IsXmlParams; cfgStr is
                // not used on this path.
                CurrentData?.LoadParams(XmlDoc);
                RaisePropertyChanged(() => CurrentData);
                return;
            }

            // Contains is a case-sensitive substring test on the raw text, and it throws if cfgStr
            // is null.
            ShowLockType = cfgStr.Contains("LockType");
            if (!_hasInitColors)
            {
                _hasInitColors = true;
                // IsGX is decided only here, on the first text load, and it picks which extra
                // colours are appended to the four defaults.
                CurrentData.IsGX = cfgStr.Contains("GXColor");
                // For example, a config containing "GXColor" ends with nine entries, the four
                // defaults plus five GX colours with Other coded "9". Without it the list has
                // seven entries, adding Green "5", GreenYellow "6" and Other "9".
                if (CurrentData.IsGX)
                    VehicleColorDataSource.AddRange(new[] { new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("GreenYellow"),
                        Value = "93"
                    }, new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("NongGreen"),
                        Value = "92"
                    }, new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("NongYellow"),
                        Value = "91"
                    }, new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("GradientGreen"),
                        Value = "94"
                    }, new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("Other"),
                        Value = "9"
                    } });
                else
                    VehicleColorDataSource.AddRange(new[] { new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("Green"),
                        Value = "5"
                    }, new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("GreenYellow"),
                        Value = "6"
                    }, new KeyValueModel
                    {
                        Name = ResourceHelper.FindKey("Other"),
                        Value = "9"
                    } });
            }

            // The model loads after the colour list is built, and the RaisePropertyChanged below
            // makes bound controls re-read the whole model.
            CurrentData?.LoadParams(cfgStr);
            RaisePropertyChanged(() => CurrentData);
        }

        /// <summary>
        /// Returns null only when CurrentData has been set to null through its public setter.
        /// </summary>
        public override string SaveParams(bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }

        #endregion
    }
}
