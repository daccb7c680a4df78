/*
 * Presents a device's date, time, daylight-saving, power and related settings for editing,
 * wrapping a DateAndTimeModel that parses and formats the raw configuration text. LoadParams first
 * sets integer visibility flags to 1 or 0 according to whether particular key names appear
 * anywhere in that text. It then hands the text to the model and builds every drop-down option
 * list. The order matters because the option builder reads the NTP flags and user permissions to
 * decide which extra entries to offer. SaveParams and IsDataChanged delegate to the model, so the
 * model holds all editable values while this class holds only flags and option lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIVOMEX.ParamSet.Model;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Manager;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MIVOMEX.ParamSet.ViewModel
{
    /// <summary>
    /// Each option list pairs a display Name with a Value string, and the Value, not the position
    /// in the list, carries the code for a choice. In ApIdVoiceSwDataSource the first entry has
    /// Value 1, so position and Value differ.
    /// </summary>
    public class DateAndTimeViewModel:ParamBaseViewModel
    {
        /// <summary>
        /// Visibility flags kept as int, 1 when LoadParams found the matching key text in the
        /// configuration string and 0 otherwise. They stay 0 until LoadParams first runs.
        /// </summary>
        private int _showStartHour;
        private int _showEndHour;
        /// <summary>
        /// Keyed on the SensorOutCtlStartTime text, so any configuration mentioning that start-time
        /// key turns this flag on.
        /// </summary>
        private int _showSensorOutCtrl;
        private int _showDiskSysType;
        /// <summary>
        /// One flag for the NTP domain key plus five for the numbered server keys. InitDataSource
        /// offers the NTP time mode when any of these six is 1.
        /// </summary>
        private int _showNtpServer;
        private int _showNtpServer1;
        private int _showNtpServer2;
        private int _showNtpServer3;
        private int _showNtpServer4;
        private int _showNtpServer5;
        /// <summary>
        /// This flag and the two after it follow switch keys, HbIntervalSw, DeviceFaultTips and
        /// ApIdVoiceSw, each tested the same way in LoadParams.
        /// </summary>
        private int _showHbInterval;
        private int _showDeviceFaultTips;
        private int _showApIdVoiceSw;
        /// <summary>
        /// Bool flags, unlike the int flags above, false until a value is written through their
        /// properties.
        /// </summary>
        private bool _showGpsInterval;
        private bool _showStationPosInterval;

        /// <summary>
        /// Creates the model up front so LoadParams, SaveParams and IsDataChanged have an instance
        /// to work on. The PropertyChanged subscription is attached only to this first instance;
        /// assigning a new object through the public CurrentData setter does not move it.
        /// </summary>
        public DateAndTimeViewModel()
        {
            CurrentData = new DateAndTimeModel();
            CurrentData.PropertyChanged += CurrentData_PropertyChanged;
        }

        /// <summary>
        /// Option lists are null until the first LoadParams. Every InitDataSource call replaces
        /// each list object rather than editing it. Being auto-properties, their setters raise no
        /// change notification of their own.
        /// </summary>
        public List<KeyValueModel> DateFormatSource { get; private set; }
        public List<KeyValueModel> TimeFormatSource { get; private set; }
        /// <summary>
        /// TimeZoneSource and TimeModeSource are ObservableCollections while the rest are plain
        /// Lists. TimeModeSource is the one that gets an item appended after it is created.
        /// </summary>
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
        public List<KeyValueModel> HbIntervalSwDataSource { get; private set; }
        public List<KeyValueModel> DeviceFaultTipsSwDataSource { get; private set; }
        public List<KeyValueModel> ApIdVoiceSwDataSource { get; private set; }  
        public List<KeyValueModel> HourDataSource { get; private set; }
        /// <summary>
        /// Holds all editable values. It is created in the constructor and receives the raw text in
        /// LoadParams.
        /// </summary>
        public DateAndTimeModel CurrentData { get; set; }

        /// <summary>
        /// Set to 1 when the text contains the daylight-saving start hour key. Like the other flag
        /// properties, writes go through the inherited Set helper with a property expression and
        /// the backing field.
        /// </summary>
        public int ShowStartHour
        {
            get
            {
                return _showStartHour;
            }
            set
            {
                Set(() => ShowStartHour, ref _showStartHour, value);
            }
        }

        /// <summary>
        /// Counterpart of ShowStartHour for the daylight-saving end hour key.
        /// </summary>
        public int ShowEndHour
        {
            get
            {
                return _showEndHour;
            }

            set
            {
                Set(() => ShowEndHour, ref _showEndHour, value);
            }
        }

        public int ShowSensorOutCtrl
        {
            get
            {
                return _showSensorOutCtrl;
            }
            set
            {
                Set(() => ShowSensorOutCtrl, ref _showSensorOutCtrl, value);   
            }
        }

        /// <summary>
        /// Set to 1 when the text mentions diskFileSystemType; the matching choices are in
        /// DiskSysTypeDataSource.
        /// </summary>
        public int ShowDiskSysType
        {
            get
            {
                return _showDiskSysType;
            }
            set
            {
                Set(() => ShowDiskSysType, ref _showDiskSysType, value);
            }
        }

        public int ShowNtpServer
        {
            get
            {
                return _showNtpServer;
            }
            set
            {
                Set(() => ShowNtpServer, ref _showNtpServer, value);
            }
        }

        public int ShowNtpServer1
        {
            get
            {
                return _showNtpServer1;
            }
            set
            {
                Set(() => ShowNtpServer1, ref _showNtpServer1, value);
            }
        }

        public int ShowNtpServer2
        {
            get
            {
                return _showNtpServer2;
            }
            set
            {
                Set(() => ShowNtpServer2, ref _showNtpServer2, value);
            }
        }

        public int ShowNtpServer3
        {
            get
            {
                return _showNtpServer3;
            }
            set
            {
                Set(() => ShowNtpServer3, ref _showNtpServer3, value);
            }
        }

        public int ShowNtpServer4
        {
            get
            {
                return _showNtpServer4;
            }
            set
            {
                Set(() => ShowNtpServer4, ref _showNtpServer4, value);
            }
        }

        public int ShowNtpServer5
        {
            get
            {
                return _showNtpServer5;
            }
            set
            {
                Set(() => ShowNtpServer5, ref _showNtpServer5, value);
            }
        }

        public int ShowHbInterval
        {
            get
            {
                return _showHbInterval;
            }

            set
            {
                Set(() => ShowHbInterval, ref _showHbInterval, value);
            }
        }

        public int ShowDeviceFaultTips
        {
            get
            {
                return _showDeviceFaultTips;
            }
            set
            {
                Set(() => ShowDeviceFaultTips, ref _showDeviceFaultTips, value);
            }
        }

        public int ShowApIdVoiceSw
        {
            get
            {
                return _showApIdVoiceSw;
            }
            set
            {
                Set(() => ShowApIdVoiceSw, ref _showApIdVoiceSw, value);
            }
        }

        public bool ShowGpsInterval
        {
            get
            {
                return _showGpsInterval;
            }
            set
            {
                Set(() => ShowGpsInterval, ref _showGpsInterval, value);
            }
        }

        public bool ShowStationPosInterval
        {
            get
            {
                return _showStationPosInterval;
            }
            set
            {
                Set(() => ShowStationPosInterval, ref _showStationPosInterval, value);
            }
        }

        /// <summary>
        /// Sets every flag, then loads the model, then rebuilds the option lists. The flags must
        /// come first because InitDataSource reads the NTP flags. Each test is an ordinal,
        /// case-sensitive substring search over the whole string, so a key name counts wherever it
        /// appears, including inside a longer key or a value. A null cfgStr throws at the first
        /// Contains, before any flag changes.
        /// </summary>
        public override void LoadParams(string cfgStr)
        {
            ShowSensorOutCtrl = cfgStr.Contains("SensorOutCtlStartTime") ? 1 : 0;
            ShowDiskSysType = cfgStr.Contains("diskFileSystemType") ? 1 : 0;
            ShowNtpServer = cfgStr.Contains("NtpServerDomain") ? 1 : 0;
            // Example: text containing NtpServer3 but none of the other NTP keys gives
            // ShowNtpServer3 = 1 and 0 for the other five NTP flags. That still makes hasNtpServer
            // true in InitDataSource.
            ShowNtpServer1 = cfgStr.Contains("NtpServer1") ? 1 : 0;
            ShowNtpServer2 = cfgStr.Contains("NtpServer2") ? 1 : 0;
            ShowNtpServer3 = cfgStr.Contains("NtpServer3") ? 1 : 0;
            ShowNtpServer4 = cfgStr.Contains("NtpServer4") ? 1 : 0;
            ShowNtpServer5 = cfgStr.Contains("NtpServer5") ? 1 : 0;
            ShowHbInterval = cfgStr.Contains("HbIntervalSw") ? 1 : 0;
            ShowDeviceFaultTips = cfgStr.Contains("DeviceFaultTips") ? 1 : 0;
            ShowApIdVoiceSw = cfgStr.Contains("ApIdVoiceSw") ? 1 : 0;
            // The two hour flags are set here, before InitDataSource. HourDataSource is built
            // whatever their values.
            ShowStartHour = cfgStr.Contains("DST_StartSunhour") ? 1 : 0;
            ShowEndHour = cfgStr.Contains("DST_EndSunhour") ? 1 : 0;
            // Skipping the model when it is null still lets the option lists be built below.
            if(CurrentData != null )
            {
                CurrentData.LoadParams(cfgStr);
            }
            // Runs on every load, so a second LoadParams discards and recreates all lists. It
            // picks up any permission or NTP flag change since the previous call.
            InitDataSource();
        }

        /// <summary>
        /// Returns null when CurrentData is null. Otherwise the model formats its own text, with
        /// saveAllParams passed through and the second argument fixed at false.
        /// </summary>
        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams, false);
        }

        /// <summary>
        /// Delegates to the model, and unlike SaveParams it does not check CurrentData for null
        /// first, so CurrentData must be set.
        /// </summary>
        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }

        private void CurrentData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }
        /// <summary>
        /// Builds every drop-down list in a fixed order. Only TimeModeSource and PowerModeSource
        /// vary between calls, depending on permissions and the NTP flags. Most display names come
        /// from ResourceHelper.FindKey at the time of the call, while the Values are fixed codes.
        /// </summary>
        private void InitDataSource()
        {
            // Values 0 to 2 select the order of year, month and day in the displayed date.
            DateFormatSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("YYYYMMDD"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("DDMMYYYY"),
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("MMDDYYYY"),
                    Value = "2"
                }
            };
            // Value 0 is the whole-day entry and 1 the half-day entry.
            TimeFormatSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("WholeDay"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("HalfDay"),
                    Value = "1"
                },
            };

            // Five steps of 15 minutes: i from 0 to 4 gives names 0, 15, 30, 45 and 60, each
            // followed by a space and the localized minute word. The Values are 0 to 4, so a Value
            // is the step index, not the minute count; Value 3 means 45 minutes.
            TimeAdjustDataSource = new List<KeyValueModel>();
            for (int i = 0; i < 5; i++)
            {
                TimeAdjustDataSource.Add(new KeyValueModel()
                {
                    Name = string.Format("{0} {1}", (i * 15), ResourceHelper.FindKey("Minute")),
                    Value = i.ToString()
                });
            }

            
            // Twenty-five whole-hour offsets from -12 to +12. The Value is the signed hour as
            // text, with "0" for the zero offset and no plus sign on positive values. The Name is
            // a fixed label that is not passed through ResourceHelper.
            TimeZoneSource = new ObservableCollection<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = "GTM-12",
                    Value = "-12"
                },
                new KeyValueModel
                {
                    Name = "GTM-11",
                    Value = "-11"
                },
                new KeyValueModel
                {
                    Name = "GTM-10",
                    Value = "-10"
                },
                new KeyValueModel
                {
                    Name = "GTM-9",
                    Value = "-9"
                },
                new KeyValueModel
                {
                    Name = "GTM-8",
                    Value = "-8"
                },
                new KeyValueModel
                {
                    Name = "GTM-7",
                    Value = "-7"
                },
                new KeyValueModel
                {
                    Name = "GTM-6",
                    Value = "-6"
                },
                new KeyValueModel
                {
                    Name = "GTM-5",
                    Value = "-5"
                },
                new KeyValueModel
                {
                    Name = "GTM-4",
                    Value = "-4"
                },
                new KeyValueModel
                {
                    Name = "GTM-3",
                    Value = "-3"
                },
                new KeyValueModel
                {
                    Name = "GTM-2",
                    Value = "-2"
                },
                new KeyValueModel
                {
                    Name = "GTM-1",
                    Value = "-1"
                },
                new KeyValueModel
                {
                    Name = "GTM+0",
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = "GTM+1",
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = "GTM+2",
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = "GTM+3",
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = "GTM+4",
                    Value = "4"
                },
                new KeyValueModel
                {
                    Name = "GTM+5",
                    Value = "5"
                },
                new KeyValueModel
                {
                    Name = "GTM+6",
                    Value = "6"
                },
                new KeyValueModel
                {
                    Name = "GTM+7",
                    Value = "7"
                },
                new KeyValueModel
                {
                    Name = "GTM+8",
                    Value = "8"
                },
                new KeyValueModel
                {
                    Name = "GTM+9",
                    Value = "9"
                },
                new KeyValueModel
                {
                    Name = "GTM+10",
                    Value = "10"
                },
                new KeyValueModel
                {
                    Name = "GTM+11",
                    Value = "11"
                },
                new KeyValueModel
                {
                    Name = "GTM+12",
                    Value = "12"
                },
            };
            // Value 0 is the Disable entry and 1 the Enable entry.
            SummerTimeSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Disable"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Enable"),
                    Value = "1"
                }
            };

            // Months use zero-based Values: January is 0 and December is 11, so a stored 2 means
            // March.
            StartMonthSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("January"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("February"),
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("March"),
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("April"),
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("May"),
                    Value = "4"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("June"),
                    Value = "5"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("July"),
                    Value = "6"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("August"),
                    Value = "7"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("September"),
                    Value = "8"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("October"),
                    Value = "9"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("November"),
                    Value = "10"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("December"),
                    Value = "11"
                }
            };
            // Copies the month list into a new List. Every entry is non-null, so all twelve pass
            // the filter. Both lists share the same KeyValueModel objects, so changing an item's
            // Name through one list shows in the other.
            EndMonthSource = StartMonthSource.Where(x => x != null).ToList();

            // Looked up once and reused for all three screen-off entries.
            string unit = ResourceHelper.FindKey("Minute");
            ScreenOffSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    // The number is joined directly to the localized unit text with no separator,
                    // unlike the TimeAdjust names. Values 0, 1 and 2 stand for 1, 5 and 15
                    // minutes, so here too a Value is an index.
                    Name = 1 + unit,
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = 5 + unit,
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = 15 + unit,
                    Value = "2"
                }
            };

            // Manual timing (0) and GPS timing (1) are always offered; the NTP entry is appended
            // below.
            TimeModeSource = new ObservableCollection<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("MannualTiming"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("GpsTiming"),
                    Value = "1"
                },
            };

            // True when LoadParams found any of the six NTP key texts in the configuration string.
            bool hasNtpServer = ShowNtpServer == 1 || ShowNtpServer1 == 1 || ShowNtpServer2 == 1
                || ShowNtpServer3 == 1 || ShowNtpServer4 == 1 || ShowNtpServer5 == 1;
            // Either the permission or a configuration that already mentions an NTP key adds Value
            // 2. With neither, the list holds only Values 0 and 1.
            if (UserPrivilegeManager.Instance.HasXmlPermission("config.showNtpTimeMode") || hasNtpServer)
            {
                TimeModeSource.Add(new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("NtpTiming"),
                    Value = "2"
                });
            }

            // Values 0 and 1 are always present. Value 2 is added only with the permission checked
            // below.
            PowerModeSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("FireStart"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("TimingStart"),
                    Value = "1"
                }
            };
            if (UserPrivilegeManager.Instance.HasXmlPermission("config.powerModeAlwaysOn"))
            {
                PowerModeSource.Add(new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("AlwaysOnStart"),
                    Value = "2"
                });
            }

            // Same Disable 0 and Enable 1 codes as SummerTimeSource, but a separate list instance.
            PowerOffDelaySwitchSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Disable"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Enable"),
                    Value = "1"
                }
            };

            // Values 0 to 3 are the first to fourth Sunday of the month and 4 is the last Sunday.
            // A month with five Sundays can only reach its fifth through Value 4.
            StartDaySource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Num1OfSundayInMonth"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Num2OfSundayInMonth"),
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Num3OfSundayInMonth"),
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Num4OfSundayInMonth"),
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("LastSundayInMonth"),
                    Value = "4"
                }
            };
            // Built as a separate list with the same entries as StartDaySource, not copied from it
            // the way EndMonthSource is copied.
            EndDaySource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Num1OfSundayInMonth"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Num2OfSundayInMonth"),
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Num3OfSundayInMonth"),
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Num4OfSundayInMonth"),
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("LastSundayInMonth"),
                    Value = "4"
                }
            };

            // Value 0 is the standard file system type and 1 the preallocated type.
            DiskSysTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("DiskSysTypeStandard"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("DiskSysTypePreAllocated"),
                    Value = "1"
                }
            };

            // Off is 0 and On is 1 here and in DeviceFaultTipsSwDataSource.
            HbIntervalSwDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Off"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("On"),
                    Value = "1"
                }
            };

            DeviceFaultTipsSwDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Off"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("On"),
                    Value = "1"
                }
            };

            // Codes run the other way from the switches above: Off is Value 1 and On is Value 0. A
            // saved 0 therefore means on for this setting.
            ApIdVoiceSwDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Off"),
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("On"),
                    Value = "0"
                }
            };

            // Twelve entries from i = 0 to 11. Format d2 pads to two digits, so i = 7 gives Name
            // 07:00 and Value 7. Hours 12 to 23 are not offered.
            HourDataSource = new List<KeyValueModel>();
            for (int i = 0; i < 12; i++)
            {
                HourDataSource.Add(new KeyValueModel()
                {
                    Name = string.Format("{0:d2}:00", i),
                    Value = (i).ToString()
                });
            }
        }
    }
}
