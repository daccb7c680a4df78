/*
 * Backs a date, time and power settings page. LoadParams first sets two 0/1 visibility flags by
 * searching the raw config text. It then loads a DateAndTimeModel from either the parsed XML
 * document or the plain string, depending on the base class's IsXmlParams. Finally it rebuilds
 * every choice list. The lists are rebuilt on each load because the time zone values differ
 * between the two formats and two lists gain an extra entry only when a privilege check passes.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Mef.Modularity;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class DateAndTimeViewModel : ParamBaseViewModel
    {
        /// <summary>
        /// 1 when the loaded config text contains SensorOutCtlStartTime, otherwise 0. It is set
        /// only in LoadParams.
        /// </summary>
        private int _showSensorOutCtrl;
        /// <summary>
        /// 1 when the loaded config text contains diskFileSystemType, otherwise 0.
        /// </summary>
        private int _showDiskSysType;

        public DateAndTimeViewModel()
        {
            CurrentData = new DateAndTimeModel();
            CurrentData.PropertyChanged += CurrentData_PropertyChanged;
        }

        /// <summary>
        /// Every list below is built only by InitDataSource, so each is null until the first
        /// LoadParams call and is replaced by a new instance on each later call. These
        /// auto-properties raise no change notification of their own.
        /// </summary>
        public List<KeyValueModel> DateFormatSource { get; private set; }
        public List<KeyValueModel> TimeFormatSource { get; private set; }
        public ObservableCollection<KeyValueModel> TimeZoneSource { get; private set; }
        public List<KeyValueModel> SummerTimeSource { get; private set; }
        public List<KeyValueModel> StartMonthSource { get; private set; }
        public List<KeyValueModel> StartDaySource { get; private set; }
        public List<KeyValueModel> EndMonthSource { get; private set; }
        public List<KeyValueModel> EndDaySource { get; private set; }
        public List<KeyValueModel> ScreenOffSource { get; private set; }
        public ObservableCollection<KeyValueModel> TimeModeSource { get; private set; }
        public List<KeyValueModel> PowerModeSource { get; private set; }
        public List<KeyValueModel> PowerOffDelaySwitchSource { get; private set; }
        public List<KeyValueModel> TimeAdjustDataSource { get; private set; }
        public List<KeyValueModel> DiskSysTypeDataSource { get; private set; }
        public DateAndTimeModel CurrentData { get; set; }

        public int ShowSensorOutCtrl
        {
            get { return _showSensorOutCtrl; }
            set
            {
                Set(() => ShowSensorOutCtrl, ref _showSensorOutCtrl, value);
            }
        }

        public int ShowDiskSysType
        {
            get { return _showDiskSysType; }
            set
            {
                Set(() => ShowDiskSysType, ref _showDiskSysType, value);
            }
        }

        public override void LoadParams(string cfgStr)
        {
            // cfgStr must be non-null, because Contains is called on it in both formats.
            // string.Contains does an ordinal, case-sensitive substring search, so the key turns
            // the flag on wherever it appears in the text.
            ShowSensorOutCtrl = cfgStr.Contains("SensorOutCtlStartTime") ? 1 : 0;
            ShowDiskSysType = cfgStr.Contains("diskFileSystemType") ? 1 : 0;

            // XML mode loads from the base class's XmlDoc rather than from cfgStr, so that
            // document must already match the string being loaded.
            if (IsXmlParams)
            {
                CurrentData?.LoadParams(XmlDoc);
            }
            else
            {
                CurrentData?.LoadParams(cfgStr);
            }
            // Called last on every load, because the lists depend on IsXmlParams and on the
            // current privileges.
            InitDataSource();
        }

        public override string SaveParams(bool saveAllParams=false)
        {
            // Returns null if CurrentData is null. That can happen only through its public setter.
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }

        private void CurrentData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void InitDataSource()
        {
            // Each value is the entry's position in the list: YYYYMMDD is "0", DDMMYYYY is "1",
            // MMDDYYYY is "2".
            DateFormatSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("YYYYMMDD"), Value="0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("DDMMYYYY"), Value="1"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("MMDDYYYY"), Value="2"}
            };
            TimeFormatSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("WholeDay"), Value="0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("HalfDay"), Value="1"}
            };
            // Five entries, with the label at i*15 minutes and the value at i. For example, i = 3
            // gives "45 " plus the Minute text and value "3", so the labels run 0, 15, 30, 45 and
            // 60 while the values run 0 to 4.
            TimeAdjustDataSource = new List<KeyValueModel>();
            for (int i = 0; i < 5; i++)
            {
                TimeAdjustDataSource.Add(new KeyValueModel
                {
                    Name = string.Format("{0} {1}", i * 15, ResourceHelper.FindKey("Minute")),
                    Value = (i).ToString()
                });
            }

            // The display names are the same in both formats, but the values are not. Here each
            // value is the offset plus 12, as an index from 0 to 24: GTM-12 is "0", GTM+0 is "12"
            // and GTM+8 is "20".
            if (IsXmlParams)
            {
                TimeZoneSource = new ObservableCollection<KeyValueModel>()
                {
                    new KeyValueModel(){Name="GTM-12", Value="0"},
                    new KeyValueModel(){Name="GTM-11", Value="1"},
                    new KeyValueModel(){Name="GTM-10", Value="2"},
                    new KeyValueModel(){Name="GTM-9", Value="3"},
                    new KeyValueModel(){Name="GTM-8", Value="4"},
                    new KeyValueModel(){Name="GTM-7", Value="5"},
                    new KeyValueModel(){Name="GTM-6", Value="6"},
                    new KeyValueModel(){Name="GTM-5", Value="7"},
                    new KeyValueModel(){Name="GTM-4", Value="8"},
                    new KeyValueModel(){Name="GTM-3", Value="9"},
                    new KeyValueModel(){Name="GTM-2", Value="10"},
                    new KeyValueModel(){Name="GTM-1", Value="11"},
                    new KeyValueModel(){Name="GTM+0", Value="12"},
                    new KeyValueModel(){Name="GTM+1", Value="13"},
                    new KeyValueModel(){Name="GTM+2", Value="14"},
                    new KeyValueModel(){Name="GTM+3", Value="15"},
                    new KeyValueModel(){Name="GTM+4", Value="16"},
                    new KeyValueModel(){Name="GTM+5", Value="17"},
                    new KeyValueModel(){Name="GTM+6", Value="18"},
                    new KeyValueModel(){Name="GTM+7", Value="19"},
                    new KeyValueModel(){Name="GTM+8", Value="20"},
                    new KeyValueModel(){Name="GTM+9", Value="21"},
                    new KeyValueModel(){Name="GTM+10", Value="22"},
                    new KeyValueModel(){Name="GTM+11", Value="23"},
                    new KeyValueModel(){Name="GTM+12", Value="24"}
                };
            }
            else
            {
                // Here each value is the signed offset itself, so GTM+8 is "8" and GTM-5 is "-5".
                // Both tables have the same 25 entries in the same order.
                TimeZoneSource = new ObservableCollection<KeyValueModel>()
                {
                    new KeyValueModel(){Name="GTM-12", Value="-12"},
                    new KeyValueModel(){Name="GTM-11", Value="-11"},
                    new KeyValueModel(){Name="GTM-10", Value="-10"},
                    new KeyValueModel(){Name="GTM-9", Value="-9"},
                    new KeyValueModel(){Name="GTM-8", Value="-8"},
                    new KeyValueModel(){Name="GTM-7", Value="-7"},
                    new KeyValueModel(){Name="GTM-6", Value="-6"},
                    new KeyValueModel(){Name="GTM-5", Value="-5"},
                    new KeyValueModel(){Name="GTM-4", Value="-4"},
                    new KeyValueModel(){Name="GTM-3", Value="-3"},
                    new KeyValueModel(){Name="GTM-2", Value="-2"},
                    new KeyValueModel(){Name="GTM-1", Value="-1"},
                    new KeyValueModel(){Name="GTM+0", Value="0"},
                    new KeyValueModel(){Name="GTM+1", Value="1"},
                    new KeyValueModel(){Name="GTM+2", Value="2"},
                    new KeyValueModel(){Name="GTM+3", Value="3"},
                    new KeyValueModel(){Name="GTM+4", Value="4"},
                    new KeyValueModel(){Name="GTM+5", Value="5"},
                    new KeyValueModel(){Name="GTM+6", Value="6"},
                    new KeyValueModel(){Name="GTM+7", Value="7"},
                    new KeyValueModel(){Name="GTM+8", Value="8"},
                    new KeyValueModel(){Name="GTM+9", Value="9"},
                    new KeyValueModel(){Name="GTM+10", Value="10"},
                    new KeyValueModel(){Name="GTM+11", Value="11"},
                    new KeyValueModel(){Name="GTM+12", Value="12"}
                };
            }

            SummerTimeSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Disable"), Value="0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Enable"), Value="1"}
            };

            // Month values count from zero: January is "0", March is "2" and December is "11".
            StartMonthSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("January"), Value="0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("February"), Value="1"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("March"), Value="2"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("April"), Value="3"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("May"), Value="4"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("June"), Value="5"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("July"), Value="6"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("August"), Value="7"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("September"), Value="8"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("October"), Value="9"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("November"), Value="10"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("December"), Value="11"}
            };
            // ToList makes a separate list, but its items are the same KeyValueModel objects as in
            // StartMonthSource. The null filter keeps all 12 entries.
            EndMonthSource = StartMonthSource.Where(x => x != null).ToList();

            // The Minute text is attached directly with no space. Each value is a position, not a
            // minute count: "1" is the 5-minute entry and "2" is the 15-minute entry.
            var minuteString = ResourceHelper.FindKey("Minute");
            ScreenOffSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = "1"+minuteString, Value="0"},
                new KeyValueModel(){Name = "5"+minuteString, Value="1"},
                new KeyValueModel(){Name = "15"+minuteString, Value="2"}
            };
            // An ObservableCollection, so the conditional third entry is added after construction.
            // Values "0" and "1" are always present.
            TimeModeSource = new ObservableCollection<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("MannualTiming"), Value="0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("GpsTiming"), Value="1"}
            };
            // Checked on every load, so a privilege change shows up the next time parameters are
            // loaded. Without the privilege, value "2" has no entry in the list.
            if (UserPrivilegeManager.Instance.HasXmlPermission("config.showNtpTimeMode"))
            {
                TimeModeSource.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("NtpTiming"), Value = "2" });
            }
            PowerModeSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("FireStart"), Value="0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("TimingStart"), Value="1"}
            };
            // Same rule as the time mode list: the "2" entry exists only when this privilege check
            // passes on the current load.
            if (UserPrivilegeManager.Instance.HasXmlPermission("config.powerModeAlwaysOn"))
            {
                PowerModeSource.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("AlwaysOnStart"), Value = "2" });
            }
            PowerOffDelaySwitchSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Disable"), Value="0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Enable"), Value="1"}
            };
            // Values "0" to "3" are the first to fourth Sunday of the month, and "4" is the last
            // Sunday.
            StartDaySource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Num1OfSundayInMonth"), Value="0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Num2OfSundayInMonth"), Value="1"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Num3OfSundayInMonth"), Value="2"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Num4OfSundayInMonth"), Value="3"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("LastSundayInMonth"), Value="4"},
            };
            // Built from its own new objects rather than shared with StartDaySource, although the
            // names and values are identical.
            EndDaySource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Num1OfSundayInMonth"), Value="0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Num2OfSundayInMonth"), Value="1"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Num3OfSundayInMonth"), Value="2"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Num4OfSundayInMonth"), Value="3"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("LastSundayInMonth"), Value="4"},
            };
            // Two entries, "0" and "1".
            DiskSysTypeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("DiskSysTypeStandard"),Value="0" },
                new KeyValueModel(){Name = ResourceHelper.FindKey("DiskSysTypePreAllocated"),Value="1" }
            };
        }
    }
}
