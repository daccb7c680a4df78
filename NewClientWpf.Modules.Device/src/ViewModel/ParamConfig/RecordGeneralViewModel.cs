/*
 * Backs the general recording settings page. LoadParams fills one RecordGeneralModel from either a
 * key-based config string or the XmlDoc. It sets integer flags that tell the view which optional
 * fields the device config contains, then builds the option lists for the combo boxes. The lists
 * are built after loading because the per-channel lists depend on the model's devMaxChNum.
 * SaveParams and IsDataChanged delegate to the same model, so that one instance holds the page
 * state between load and save.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Xml;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    

    public class RecordGeneralViewModel : ParamBaseViewModel
    {
        /// <summary>
        /// Resolved once in the constructor; in this class it is used only to publish tip messages.
        /// </summary>
        private IEventAggregator _eventAggregator;

        public RecordGeneralViewModel()
        {
            // Taken from the global ServiceLocator rather than passed in, so the locator must
            // already be configured when this view model is constructed.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // The model is created once, and the getter-only CurrentData never replaces it. The
            // option lists stay null until LoadParams calls InitDataSource.
            CurrentData = new RecordGeneralModel();
        }

        public RecordGeneralModel CurrentData { get; }

        /// <summary>
        /// Each list pairs a display Name with the Value code stored in the config. The lists are
        /// replaced on every LoadParams, and their private setters raise no change notification of
        /// their own.
        /// </summary>
        public List<KeyValueModel> SysNormDataSource { get; private set; }
        public List<KeyValueModel> PacketTimeDataSource { get; private set; }
        public List<KeyValueModel> AutoCoverDataSource { get; private set; }
        public List<KeyValueModel> RecordTypeDataSource { get; private set; }
        public List<KeyValueModel> OutVolumeDataSource { get; private set; }
        public List<KeyValueModel> TtsVolumeDataSource { get; private set; }
        public List<KeyValueModel> AlarmProtectTmDataSource { get; private set; }
        public List<KeyValueModel> LiveViewModeDataSource { get; private set; }
        public List<KeyValueModel> AccRecOffSelDataSource { get; private set; }
        public List<KeyValueModel> DownLoadRecOnDataSource { get; private set; }
        public List<KeyValueModel> IsVideoEncryptDataSource { get; private set; }
        public List<KeyValueModel> RecModeDataSource { get; private set; }
        public List<KeyValueModel> AlarmValidTmDataSource { get; private set; }
        public List<KeyValueModel> AutoUploadChnDataSource { get; private set; }

        public List<KeyValueModel> AdasChnDataSource { get; private set; }
        public List<KeyValueModel> DsmChnDataSource { get; private set; }
        public List<KeyValueModel> BsdChnDataSource { get; private set; }

        /// <summary>
        /// Copied into the model before a text config is parsed; the XML branch does not pass it
        /// on.
        /// </summary>
        public bool IsJt { get; set; }

        /// <summary>
        /// True only when the loaded config holds both the alarm record offset entry and the auto
        /// upload channel entry, in either format.
        /// </summary>
        private bool _hasAlarmRecOffset;
        public bool HasAlarmRecOffset
        {
            get { return _hasAlarmRecOffset; }
            set
            {
                Set(() => HasAlarmRecOffset, ref _hasAlarmRecOffset, value);
            }
        }

        /// <summary>
        /// The Show* properties are 0/1 flags set by LoadParams from the keys or attributes present
        /// in the device config. A flag that the running branch does not touch keeps its previous
        /// value.
        /// </summary>
        private int _showAdasDsmChannel;
        public int ShowAdasDsmChannel
        {
            get { return _showAdasDsmChannel; }
            set
            {
                Set(() => ShowAdasDsmChannel, ref _showAdasDsmChannel, value);
            }
        }

        private int _showBsdChannel;
        public int ShowBsdChannel
        {
            get { return _showBsdChannel; }
            set
            {
                Set(() => ShowBsdChannel, ref _showBsdChannel, value);
            }
        }

        private int _showRecordNum;
        public int ShowRecordNum
        {
            get { return _showRecordNum; }
            set
            {
                Set(() => ShowRecordNum, ref _showRecordNum, value);
            }
        }

        private int _showTtsVolume;
        public int ShowTtsVolume
        {
            get { return _showTtsVolume; }
            set
            {
                Set(() => ShowTtsVolume, ref _showTtsVolume, value);
            }
        }

        private int _showIpcNum;
        public int ShowIpcNum
        {
            get { return _showIpcNum; }
            set
            {
                Set(() => ShowIpcNum, ref _showIpcNum, value);
            }
        }

        /// <summary>
        /// Publishes a ShowTipEvent carrying a new TipWindowViewModel with the given text;
        /// displaying it is left to whatever subscribes to that event.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        /// <summary>
        /// Rebuilds every option list from scratch. It reads CurrentData.devMaxChNum, so it must
        /// run after the model has loaded; LoadParams ensures this by calling it last.
        /// </summary>
        private void InitDataSource()
        {
            SysNormDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel{Name = "PAL", Value = "0"},
                new KeyValueModel{Name = "NTSC", Value = "1"}
            };
            // Labels are a number plus the localized minute word, but the codes are not minutes.
            // 15, 30, 45 and 60 minutes map to codes 0 to 3, while 5 minutes maps to code 5, so
            // code 4 is not offered.
            var minuteKey = ResourceHelper.FindKey("Minute");
            PacketTimeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel{Name = $"15 {minuteKey}", Value = "0"},
                new KeyValueModel{Name = $"30 {minuteKey}", Value = "1"},
                new KeyValueModel{Name = $"45 {minuteKey}", Value = "2"},
                new KeyValueModel{Name = $"60 {minuteKey}", Value = "3"},
                new KeyValueModel{Name = $"5 {minuteKey}", Value = "5"}
            };
            AutoCoverDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                new KeyValueModel{Name = ResourceHelper.FindKey("Enable"), Value = "1"}
            };
            RecordTypeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("NormalRecord"), Value = "0"},
                new KeyValueModel{Name = ResourceHelper.FindKey("FrameRecord"), Value = "1"}
            };
            // Output volume offers levels 0 to 15, and each label equals its code.
            OutVolumeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel{Name = "0", Value = "0"},
                new KeyValueModel{Name = "1", Value = "1"},
                new KeyValueModel{Name = "2", Value = "2"},
                new KeyValueModel{Name = "3", Value = "3"},
                new KeyValueModel{Name = "4", Value = "4"},
                new KeyValueModel{Name = "5", Value = "5"},
                new KeyValueModel{Name = "6", Value = "6"},
                new KeyValueModel{Name = "7", Value = "7"},
                new KeyValueModel{Name = "8", Value = "8"},
                new KeyValueModel{Name = "9", Value = "9"},
                new KeyValueModel{Name = "10", Value = "10"},
                new KeyValueModel{Name = "11", Value = "11"},
                new KeyValueModel{Name = "12", Value = "12"},
                new KeyValueModel{Name = "13", Value = "13"},
                new KeyValueModel{Name = "14", Value = "14"},
                new KeyValueModel{Name = "15", Value = "15"}
            };

            // TTS volume starts at 1, so level 0 is not offered in this list.
            TtsVolumeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel{Name = "1", Value = "1"},
                new KeyValueModel{Name = "2", Value = "2"},
                new KeyValueModel{Name = "3", Value = "3"},
                new KeyValueModel{Name = "4", Value = "4"},
                new KeyValueModel{Name = "5", Value = "5"},
                new KeyValueModel{Name = "6", Value = "6"},
                new KeyValueModel{Name = "7", Value = "7"},
                new KeyValueModel{Name = "8", Value = "8"},
                new KeyValueModel{Name = "9", Value = "9"},
                new KeyValueModel{Name = "10", Value = "10"},
                new KeyValueModel{Name = "11", Value = "11"},
                new KeyValueModel{Name = "12", Value = "12"},
                new KeyValueModel{Name = "13", Value = "13"},
                new KeyValueModel{Name = "14", Value = "14"},
                new KeyValueModel{Name = "15", Value = "15"}
            };
            // Codes 0 to 7 stand for 1, 3, 5, 7, 10, 15, 30 and 45 days. The number is joined
            // directly to the localized day word.
            var dayKey = ResourceHelper.FindKey("Day");
            AlarmProtectTmDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel{Name = $"1{dayKey}", Value = "0"},
                new KeyValueModel{Name = $"3{dayKey}", Value = "1"},
                new KeyValueModel{Name = $"5{dayKey}", Value = "2"},
                new KeyValueModel{Name = $"7{dayKey}", Value = "3"},
                new KeyValueModel{Name = $"10{dayKey}", Value = "4"},
                new KeyValueModel{Name = $"15{dayKey}", Value = "5"},
                new KeyValueModel{Name = $"30{dayKey}", Value = "6"},
                new KeyValueModel{Name = $"45{dayKey}", Value = "7"}
            };
            // Values are device codes, not view counts, and they do not follow list order. For
            // example, six views is code 6, nine views is code 5 and twelve views is code 7.
            LiveViewModeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("SingleView"), Value = "1"},
                new KeyValueModel{Name = ResourceHelper.FindKey("DoubleView"), Value = "2"},
                new KeyValueModel{Name = ResourceHelper.FindKey("ThreeView"), Value = "3"},
                new KeyValueModel{Name = ResourceHelper.FindKey("FourView"), Value = "4"},
                new KeyValueModel{Name = ResourceHelper.FindKey("SixView"), Value = "6"},
                new KeyValueModel{Name = ResourceHelper.FindKey("NineView"), Value = "5"},
                new KeyValueModel{Name = ResourceHelper.FindKey("TwelveView"), Value = "7"}
            };
            // Starts with a None entry at code 0. Channel entries and an All entry follow only
            // when devMaxChNum parses as an integer.
            AccRecOffSelDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("None"),
                    Value = "0"
                }
            };
            var channelStr = ResourceHelper.FindKey("ChannelDec");
            // If TryParse fails, the out parameter is set to 0. This list then keeps only None,
            // and every later channel loop adds nothing.
            int maxChannelNum;
            if (int.TryParse(CurrentData.devMaxChNum, out maxChannelNum))
            {
                // Channel codes here are 1-based. For example, devMaxChNum "4" gives four channel
                // entries with codes 1 to 4, each labelled with the ChannelDec text plus the
                // number.
                for (int chn = 1; chn <= maxChannelNum; chn++)
                {
                    AccRecOffSelDataSource.Add(new KeyValueModel()
                    {
                        Name = $"{channelStr}{chn}",
                        Value = chn.ToString()
                    });
                }
                // With the NewAccRecOffSel XML permission, All is the fixed code 17. Otherwise All
                // is one past the last channel, so four channels give All the code 5.
                if (UserPrivilegeManager.Instance.HasXmlPermission("config.NewAccRecOffSel"))
                {
                    AccRecOffSelDataSource.Add(new KeyValueModel()
                    {
                        Name = ResourceHelper.FindKey("All"),
                        Value = "17"
                    });
                }
                else
                {
                    AccRecOffSelDataSource.Add(new KeyValueModel()
                    {
                        Name = ResourceHelper.FindKey("All"),
                        Value = $"{maxChannelNum + 1}"
                    });
                }
            }
            // Two choices, coded 0 and 1, for whether recording is closed or kept open during a
            // download.
            DownLoadRecOnDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("CloseWhileDownload"),
                    Value = "0"
                },
                new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("OpenWhileDownload"),
                    Value = "1"
                }
            };
            // Video encryption choice: 0 means not encrypted, 1 means encrypted.
            IsVideoEncryptDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("NotEncrypt"),
                    Value = "0"
                },
                new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("Encrypt"),
                    Value = "1"
                }
            };
            // Record mode codes: 0 is power-on recording, 1 is timed recording, 2 is alarm
            // recording.
            RecModeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("PowerOnRecord"),
                    Value = "0"
                },
                new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("TimingRecord"),
                    Value = "1"
                },
                new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("AlarmRecord"),
                    Value = "2"
                }
            };
            // Alarm valid time offers 0 to 20, and each label equals its code.
            AlarmValidTmDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel
                {
                    Name = "0",
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = "1",
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = "2",
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = "3",
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = "4",
                    Value = "4"
                },
                new KeyValueModel
                {
                    Name = "5",
                    Value = "5"
                },
                new KeyValueModel
                {
                    Name = "6",
                    Value = "6"
                },
                new KeyValueModel
                {
                    Name = "7",
                    Value = "7"
                },
                new KeyValueModel
                {
                    Name = "8",
                    Value = "8"
                },
                new KeyValueModel
                {
                    Name = "9",
                    Value = "9"
                },
                new KeyValueModel
                {
                    Name = "10",
                    Value = "10"
                },
                new KeyValueModel
                {
                    Name = "11",
                    Value = "11"
                },
                new KeyValueModel
                {
                    Name = "12",
                    Value = "12"
                },
                new KeyValueModel
                {
                    Name = "13",
                    Value = "13"
                },
                new KeyValueModel
                {
                    Name = "14",
                    Value = "14"
                },
                new KeyValueModel
                {
                    Name = "15",
                    Value = "15"
                },
                new KeyValueModel
                {
                    Name = "16",
                    Value = "16"
                },
                new KeyValueModel
                {
                    Name = "17",
                    Value = "17"
                },
                new KeyValueModel
                {
                    Name = "18",
                    Value = "18"
                },
                new KeyValueModel
                {
                    Name = "19",
                    Value = "19"
                },
                new KeyValueModel
                {
                    Name = "20",
                    Value = "20"
                }
            };
            // One entry per channel with a 1-based label and no None entry. Its value comes from
            // BitHelper.BitSet(i, 0) on the 0-based index, not from the index itself as in the
            // ADAS, DSM and BSD lists.
            AutoUploadChnDataSource = new List<KeyValueModel>();
            for (int i = 0; i < maxChannelNum; i++)
            {
                AutoUploadChnDataSource.Add(new KeyValueModel
                {
                    Name = $"{channelStr}{i + 1}",
                    Value = BitHelper.BitSet(i, 0).ToString()
                });
            }

            // The ADAS, DSM and BSD lists share one shape: a leading ChnNone entry coded
            // NoChannel, then channels labelled from 1 but coded from 0. For example, the entry
            // labelled with channel 1 has value "0".
            AdasChnDataSource = new List<KeyValueModel>();
            AdasChnDataSource.Add(new KeyValueModel
            {
                Name = ResourceHelper.FindKey("ChnNone"),
                Value = NoChannel
            });
            for (int i = 0; i < maxChannelNum; i++)
            {
                AdasChnDataSource.Add(new KeyValueModel
                {
                    Name = $"{channelStr}{i + 1}",
                    Value = i.ToString()
                });
            }
            DsmChnDataSource = new List<KeyValueModel>();
            DsmChnDataSource.Add(new KeyValueModel
            {
                Name = ResourceHelper.FindKey("ChnNone"),
                Value = NoChannel
            });
            for (int i = 0; i < maxChannelNum; i++)
            {
                DsmChnDataSource.Add(new KeyValueModel
                {
                    Name = $"{channelStr}{i + 1}",
                    Value = i.ToString()
                });
            }
            BsdChnDataSource = new List<KeyValueModel>();
            BsdChnDataSource.Add(new KeyValueModel
            {
                Name = ResourceHelper.FindKey("ChnNone"),
                Value = NoChannel
            });
            for (int i = 0; i < maxChannelNum; i++)
            {
                BsdChnDataSource.Add(new KeyValueModel
                {
                    Name = $"{channelStr}{i + 1}",
                    Value = i.ToString()
                });
            }
        }


        /// <summary>
        /// Code used in the ADAS, DSM and BSD channel lists to mean that no channel is assigned.
        /// </summary>
        private const string NoChannel = "255";
        private const string ReservedAdasChn = "0";
        private const string ReservedDsmChn = "1";
        private const int MaxRecVideoNum = 3;

        /// <summary>
        /// IsXmlParams from the base class picks the branch. The text branch searches cfgStr for
        /// key names. The XML branch ignores cfgStr and reads XmlDoc instead.
        /// </summary>
        public override void LoadParams(string cfgStr)
        {
            if (!IsXmlParams)
            {
                // Set before the model parses the string.
                CurrentData.IsJt = this.IsJt;
                // A plain substring test: both key names must appear somewhere in cfgStr.
                HasAlarmRecOffset = cfgStr.Contains("AlarmRecOffset") && cfgStr.Contains("AutoUploadChn");
                CurrentData?.LoadParams(cfgStr);

                // ShowAdasDsmChannel is 0 when neither ADAS key is present or when the IsValid
                // section reads "1". For example, a string containing AdasChn with IsValid 0 gives
                // 1, while the same string with IsValid 1 gives 0.
                bool isValid = CommonHelper.GetSectionValue(cfgStr, "IsValid") == "1";
                ShowAdasDsmChannel =
                    (!cfgStr.Contains("AdasChn") && !cfgStr.Contains("AdasAlarmRecVidNum")) || isValid
                        ? 0
                        : 1;
                // Unlike the channel flag, the record-count flag ignores IsValid.
                ShowRecordNum = cfgStr.Contains("AdasAlarmRecVidNum") ? 1 : 0;

                // The BSD flag is 1 when either BsdChn or BsdAlarmRecVidNum appears, with no
                // IsValid condition.
                ShowBsdChannel =
                    (!cfgStr.Contains("BsdChn") && !cfgStr.Contains("BsdAlarmRecVidNum"))
                        ? 0
                        : 1;
                ShowTtsVolume = cfgStr.Contains("TtsVolume") ? 1 : 0;
                ShowIpcNum = cfgStr.Contains("IpcNum") ? 1 : 0;
            }
            else
            {
                // Attributes are only checked for presence, not read. If REC_GENERAL is missing,
                // these flags keep their earlier values, and IsValid plays no part in this branch.
                XmlNode recording = XmlDoc.SelectSingleNode("REC_GENERAL");
                if(recording?.Attributes != null)
                { 
                    HasAlarmRecOffset = recording.Attributes["alarm_record_offset"] != null &&
                                        recording.Attributes["auto_upload_chn"] != null;
                    ShowAdasDsmChannel = (recording.Attributes["adasSnapChn"] == null &&
                                          recording.Attributes["adasVideoNum"] == null)
                        ? 0
                        : 1;
                    ShowRecordNum = recording.Attributes["adasVideoNum"] == null ? 0 : 1;

                    ShowBsdChannel = (recording.Attributes["bsdSnapChn"] == null &&
                                      recording.Attributes["bsdVideoNum"] == null)
                        ? 0
                        : 1;
                }
                // TTS volume visibility comes from the BASE_SETUP node instead. ShowIpcNum is not
                // set in this branch.
                XmlNode baseSetup = XmlDoc.SelectSingleNode("BASE_SETUP");
                if(baseSetup?.Attributes != null)
                    ShowTtsVolume = baseSetup.Attributes["m_TtsVolume"] == null ? 0 : 1;
                CurrentData.LoadParams(XmlDoc);
            }
            
            // Runs after either kind of load, so devMaxChNum is known when the channel lists are
            // built.
            InitDataSource();
            // Raised even though the same instance is kept, to signal that its loaded contents
            // have changed.
            RaisePropertyChanged(() => CurrentData);
        }

        /// <summary>
        /// Formatting belongs entirely to the model, and saveAllParams is passed through unchanged.
        /// </summary>
        public override string SaveParams(bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }

        /// <summary>
        /// Performs no checks: it clears ErrorMsg and reports the page as valid.
        /// </summary>
        public override bool CheckParamsValidation()
        {
            ErrorMsg = string.Empty;
            return true;
        }
    }
}
