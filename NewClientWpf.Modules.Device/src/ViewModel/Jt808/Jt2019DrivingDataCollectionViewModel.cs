/*
 * A dialog view model that lets the user pick a driving-recorder data type for one device, query
 * that data over a websocket, import a .VDR file and export what is shown. The constructor builds
 * one template view model per data type, then fills the type list from the device's recorder
 * version (2021 or 2012) and selects a default type. Selecting a type puts its template into
 * DataTemplateVms. Each query starts a 15-second timer and sets IsBusy, and the reply, the failure
 * callback or the timer tick clears both; reply JSON is handed to the template on the UI thread.
 * ExerciseDataBase is the base for those templates and supplies empty virtual hooks plus a tip
 * helper.
 */
using CommonServiceLocator;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Data.DrivingRecorder;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.ViewModel.Jt808.GetDrivingHistory;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    //jt2019行驶数据采集
    public class Jt2019DrivingDataCollectionViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Device id used to look up the device's recorder version and sent with every query
        /// request.
        /// </summary>
        private readonly string _devId;
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;

        /// <summary>
        /// Started by each query method and stopped by StopQuery; if its tick comes first, the
        /// query ends as failed.
        /// </summary>
        private readonly DispatcherTimer _queryTimeoutTimer = new DispatcherTimer();
        /// <summary>
        /// InitLocals must run before InitDataSource, because InitDataSource sets DataType and the
        /// DataType setter searches _allDataTemplates, which would still be null.
        /// </summary>
        public Jt2019DrivingDataCollectionViewModel(string devId)
        {
            _devId = devId;
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            InitLocals();
            InitDataSource();
            InitCommand();
        }

        /// <summary>
        /// Each Value is the decimal string of the type code, e.g. 0x10.ToString() gives "16". It
        /// stays null when the device version is neither 2021 nor 2012.
        /// </summary>
        public List<KeyValueModel> DataTypeDataSource { get; set; }
        /// <summary>
        /// Holds at most one item: the template for the current DataType, which the DataType setter
        /// swaps in.
        /// </summary>
        public ObservableCollection<ExerciseDataBase> DataTemplateVms { get; private set; }

        /// <summary>
        /// One instance per data type, kept for the dialog's lifetime and reused on each type
        /// switch; OnUnloaded calls Unload on all of them.
        /// </summary>
        private List<ExerciseDataBase> _allDataTemplates;

        /// <summary>
        /// Set to true only for 2021-version devices, where the max-count field is always hidden.
        /// </summary>
        private bool _isNewStandard;
        private int _dataType;
        /// <summary>
        /// Assigning this also updates the time and max-count visibility and swaps the displayed
        /// template. The return value of Set is ignored, so these side effects run even when the
        /// value is unchanged.
        /// </summary>
        public int DataType
        {
            get { return _dataType; }
            set
            {
                // The field must be set first because ShouldShowQueryTime reads the new DataType.
                Set(() => DataType, ref _dataType, value);

                //设置查询时间可见性
                QueryTimeVisibility = ShouldShowQueryTime() ? Visibility.Visible : Visibility.Collapsed;

                // For a 2012 device, max count is shown only for the time-ranged types, e.g. 0x08,
                // but not 0x00.
                if (_isNewStandard)
                {
                    ShowMaxLimitCount = false;
                }
                else
                {
                    ShowMaxLimitCount = ShouldShowQueryTime();
                }

                // 切换类型
                var vm = _allDataTemplates.FirstOrDefault(t => t.DataType == DataType);
                // If no template has this type, for example a file format not in the list, the
                // previous template stays displayed.
                if (vm != null)
                {
                    // Reset runs each time the type is assigned, so reselecting the same type
                    // clears its displayed data.
                    vm.Reset();
                    DataTemplateVms?.Clear();
                    DataTemplateVms?.Add(vm);
                }


            }
        }

        private Visibility _queryTimeVisibility;
        public Visibility QueryTimeVisibility
        {
            get { return _queryTimeVisibility; }
            set
            {
                Set(() => QueryTimeVisibility, ref _queryTimeVisibility, value);
            }
        }

        private DateTime _queryStartTime;
        public DateTime QueryStartTime
        {
            get { return _queryStartTime; }
            set
            {
                Set(() => QueryStartTime, ref _queryStartTime, value);
            }
        }

        private DateTime _queryEndTime;
        public DateTime QueryEndTime
        {
            get { return _queryEndTime; }
            set
            {
                Set(() => QueryEndTime, ref _queryEndTime, value);
            }
        }

        private int _maxLimitCount;
        public int MaxLimitCount
        {
            get { return _maxLimitCount; }
            set
            {
                Set(() => MaxLimitCount, ref _maxLimitCount, value);
            }
        }

        private bool _showMaxLimitCount;
        public bool ShowMaxLimitCount
        {
            get { return _showMaxLimitCount; }
            set
            {
                Set(() => ShowMaxLimitCount, ref _showMaxLimitCount, value);
            }
        }

        /// <summary>
        /// Creates every template and sets query defaults: start at today's midnight and end one
        /// second before the next midnight, i.e. 00:00:00 to 23:59:59 of the current day, with a
        /// limit of 100 records.
        /// </summary>
        private void InitLocals()
        {
            _allDataTemplates = new List<ExerciseDataBase>()
            {
                //0x00
                new ExerciseDataViewModel00(),
                //0x01
                new ExerciseDataViewModel01(),
                //0x02
                new ExerciseDataViewModel02(),
                //0x03
                new ExerciseDataViewModel03(),
                //0x04
                new ExerciseDataViewModel04(),
                //0x05
                new ExerciseDataViewModel05(),
                //0x06
                new ExerciseDataViewModel06(),
                //0x07
                new ExerciseDataViewModel07(),
                //0x08
                new ExerciseDataViewModel08(),
                //0x09
                new ExerciseDataViewModel09(),
                //0x10
                new ExerciseDataViewModel10(),
                //0x11
                new ExerciseDataViewModel11(),
                //0x12
                new ExerciseDataViewModel12(),
                //0x13
                new ExerciseDataViewModel13(),
                //0x14
                new ExerciseDataViewModel14(),
                //0x15
                new ExerciseDataViewModel15(),

                //2021
                new ExerciseDataViewModel21(),
                new ExerciseDataViewModel22(),
                new ExerciseDataViewModel23(),
                new ExerciseDataViewModel24(),
                new ExerciseDataViewModel25(),
            };

            QueryStartTime = DateTime.Now.Date;
            QueryEndTime = QueryStartTime.AddDays(1).AddSeconds(-1);

            MaxLimitCount = 100;

            // The timer is set up once here. Each query restarts it, and it ticks after 15 s
            // unless stopped.
            _queryTimeoutTimer.Interval = TimeSpan.FromSeconds(15);
            _queryTimeoutTimer.Tick += _queryTimeoutTimer_Tick;
        }

        /// <summary>
        /// Timeout path: ends the busy state and reports failure, even if a reply arrives later.
        /// </summary>
        private void _queryTimeoutTimer_Tick(object sender, EventArgs e)
        {
            StopQuery();
            ShowTip(ResourceHelper.FindKey("GetDrivingHistoryFailed"));
        }

        /// <summary>
        /// Marshals to the UI thread, so it can be called from the request callbacks as well as
        /// from the timer.
        /// </summary>
        private void StopQuery()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = false;
                _queryTimeoutTimer.Stop();
            });
        }

        /// <summary>
        /// DataTemplateVms must exist before DataType is assigned below, since the setter clears
        /// and fills it.
        /// </summary>
        private void InitDataSource()
        {
            DataTemplateVms = new ObservableCollection<ExerciseDataBase>();

            var type2012Sources = new List<KeyValueModel>()
            {
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType00"), Value = 0x00.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType01"), Value = 0x01.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType02"), Value = 0x02.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType03"), Value = 0x03.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType04"), Value = 0x04.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType05"), Value = 0x05.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType06"), Value = 0x06.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType07"), Value = 0x07.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType08"), Value = 0x08.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType09"), Value = 0x09.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType10"), Value = 0x10.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType11"), Value = 0x11.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType12"), Value = 0x12.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType13"), Value = 0x13.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType14"), Value = 0x14.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType15"), Value = 0x15.ToString() },
            };

            var type2021Sources = new List<KeyValueModel>()
            {
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType21"), Value = 0x21.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType22"), Value = 0x22.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType23"), Value = 0x23.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType24"), Value = 0x24.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("JtDrivingDataCollect_DataType25"), Value = 0x25.ToString() },
            };

            //判断设备记录标准
            var device = DeviceManager.Instance.GetDevice(_devId);
            // Version 2021 offers only the 0x21–0x25 types; version 2012 offers only 0x00–0x15.
            // Any other version leaves the list null and DataType at 0.
            if (device.DrivingRecorderVersion == 2021)
            {
                DataTypeDataSource = new List<KeyValueModel>();
                DataTypeDataSource.AddRange(type2021Sources);
                ShowMaxLimitCount = false;

                _isNewStandard = true;
                // Assigned after _isNewStandard is set, so the setter keeps ShowMaxLimitCount
                // false.
                DataType = 0x21;
            }
            else if (device.DrivingRecorderVersion == 2012)
            {
                DataTypeDataSource = new List<KeyValueModel>();
                DataTypeDataSource.AddRange(type2012Sources);
                // _isNewStandard is still false here, and 0x00 has no time range, so the setter
                // hides both the time and max-count fields.
                DataType = 0x00;
            }
        }

        private void InitCommand()
        {
            ExportCommand = new DelegateCommand(OnExport);
            PrintCommand = new DelegateCommand(OnPrint);

            QueryCommand = new DelegateCommand(OnQuery);

            ImportCommand = new DelegateCommand(OnImport);
        }


        /// <summary>
        /// 是否显示查询时间
        /// </summary>
        /// <returns></returns>
        private bool ShouldShowQueryTime()
        {
            // 8 and 9 equal 0x08 and 0x09. The remaining codes are hex, so types 0x00 to 0x07 are
            // the only listed ones without a time range.
            return DataType == 8
                || DataType == 9
                || DataType == 0x10
                || DataType == 0x11
                || DataType == 0x12
                || DataType == 0x13
                || DataType == 0x14
                || DataType == 0x15
                || DataType == 0x21
                || DataType == 0x22
                || DataType == 0x23
                || DataType == 0x24
                || DataType == 0x25;
        }

        /// <summary>
        /// Maps a VDR file-type string to the 2021 type codes 0x21 to 0x25. Any unmatched string
        /// falls back to 0x21.
        /// </summary>
        private int GetDataType(string fileType)
        {
            var datatype = 0x21;
            switch (fileType)
            {
                case VdrFileType.DrivingStatus:
                    datatype = 0x21;
                    break;
                case VdrFileType.Accident:
                    datatype = 0x22;
                    break;
                case VdrFileType.OvertimeDriving:
                    datatype = 0x23;
                    break;
                case VdrFileType.DriverInfo:
                    datatype = 0x24;
                    break;
                case VdrFileType.Log:
                    datatype = 0x25;
                    break;
                default:
                    break;
            }

            return datatype;
        }
        private void OnPrint()
        {

        }

        /// <summary>
        /// Reads the header of a chosen .VDR file to learn its data type, selects that type, and
        /// hands the file to the matching template if it can import.
        /// </summary>
        private void OnImport()
        {
            OpenFileDialog fd = new OpenFileDialog()
            {
                CheckFileExists = true,
                Multiselect = false,
                Filter = ResourceHelper.FindKey("VdrFile") + "(*.VDR)|*.VDR",
            };

            var result = fd.ShowDialog();
            if (result == true)
            {
                var datatype = 0;
                using (var fs = new FileStream(fd.FileName, FileMode.Open, FileAccess.Read))
                {
                    using (var reader = new BinaryReader(fs, Encoding.ASCII))
                    {
                        // Reads exactly one RecordBlockDefineSeg_S worth of bytes, copies them to
                        // unmanaged memory and marshals them into the struct. If the file is
                        // shorter than the struct, ReadBytes returns fewer bytes and Marshal.Copy
                        // throws. The finally block frees the buffer either way.
                        var size = Marshal.SizeOf<RecordBlockDefineSeg_S>();
                        IntPtr ip = Marshal.AllocHGlobal(size);
                        try
                        {
                            Marshal.Copy(reader.ReadBytes(size), 0, ip, size);

                            datatype = Marshal.PtrToStructure<RecordBlockDefineSeg_S>(ip).MFmt;
                        }
                        finally
                        {
                            Marshal.FreeHGlobal(ip);
                        }
                    }
                }

                //选中对应类型融导入数据
                DataType = datatype;
                // Setting DataType just before this has already reset the template and put it on
                // display, so the import fills the visible template. Only HeiBiaoExerciseDataBase
                // templates import; for others nothing is loaded.
                var vm = _allDataTemplates.FirstOrDefault(t => t.DataType == DataType);
                if (vm != null)
                {
                    if (vm is HeiBiaoExerciseDataBase heiBiaoVm)
                    {
                        heiBiaoVm.ImportVdrFile(fd.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Exports the single displayed template; nothing happens when no template is shown.
        /// </summary>
        private void OnExport()
        {
            DataTemplateVms?.FirstOrDefault()?.Export();
        }

        /// <summary>
        /// Routes by type code. For example, 0x10 (16) is at most 0x15 (21) and goes to
        /// OnQueryNormal. 0x21 (33) goes to OnQueryStandard2021 on a 2021 device and to
        /// OnQueryHeiBiao on any other device, which can happen after importing a 2021-format file.
        /// </summary>
        private void OnQuery()
        {
            if (DataType <= 0x15)
            {
                OnQueryNormal();
                return;
            }

            var device = DeviceManager.Instance.GetDevice(_devId);
            if (device == null) return;

            if (device.DrivingRecorderVersion == 2021)
            {
                OnQueryStandard2021();
            }
            else
            {
                OnQueryHeiBiao();
            }
        }

        /// <summary>
        /// Sends the jT2019GetDrivingHistory command. A time condition is added only for types that
        /// show the time fields.
        /// </summary>
        private void OnQueryNormal()
        {
            QueryDrivingDataRequest request = new QueryDrivingDataRequest()
            {
                Cmd = "jT2019GetDrivingHistory",
                DevId = _devId,
                DataType = DataType,
            };

            if (ShouldShowQueryTime())
            {
                // Equal start and end times are rejected as well as reversed ones.
                if (QueryStartTime >= QueryEndTime)
                {
                    ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                    return;
                }

                request.TimeCondition = new QueryTimeCondition()
                {
                    StartTime = QueryStartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    EndTime = QueryEndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    MaxCount = MaxLimitCount,
                };
            }

            // The timer starts before the request is sent, so a slow reply is cut off after 15 s
            // even though the request's own timeout is 30 s.
            _queryTimeoutTimer.Start();
            IsBusy = true;
            // The first callback receives the reply JSON, and the second is the failure callback.
            // The last argument is the timeout in milliseconds (30 s).
            _jt808NetService.WebSocketRequest<QueryDrivingDataRequest>(request, (string p) =>
            {
                StopQuery();
                // Status 0 means success. Any other status, or a reply type with no displayed
                // template, ends busy and reports failure.
                JObject jsonObj = JsonConvert.DeserializeObject<JObject>(p);
                var status = jsonObj.GetToken<int>("$.status");
                if (status == 0)
                {
                    var dataType = jsonObj.GetToken<int>("$.data.dataType");
                    // Matches on the type in the reply, not on the current selection. Because
                    // DataTemplateVms holds only the current template, a reply for a type the user
                    // has switched away from finds nothing.
                    var tm = DataTemplateVms.FirstOrDefault(t => t.DataType == dataType);
                    if (tm != null)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            tm.LoadData(jsonObj);

                            IsBusy = false;
                            ShowTip(ResourceHelper.FindKey("GetDrivingHistorySucceed"));
                        });
                    }
                    else
                    {
                        HideBusyLoading();
                        ShowTip(ResourceHelper.FindKey("GetDrivingHistoryFailed"));
                    }
                }
                else
                {
                    HideBusyLoading();
                    ShowTip(ResourceHelper.FindKey("GetDrivingHistoryFailed"));
                }
            }, () =>
            {
                StopQuery();
                ShowTip(ResourceHelper.FindKey("GetDrivingHistoryFailed"));
            }, 30 * 1000);
        }

        /// <summary>
        /// Same flow as OnQueryNormal, but it sends getDrivingHistory2020 and always includes the
        /// time condition after validating it.
        /// </summary>
        private void OnQueryHeiBiao()
        {
            QueryDrivingDataRequest request = new QueryDrivingDataRequest()
            {
                Cmd = "getDrivingHistory2020",
                DevId = _devId,
                DataType = DataType,
            };

            if (QueryStartTime >= QueryEndTime)
            {
                ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                return;
            }

            request.TimeCondition = new QueryTimeCondition()
            {
                StartTime = QueryStartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                EndTime = QueryEndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                MaxCount = MaxLimitCount,
            };

            _queryTimeoutTimer.Start();
            IsBusy = true;
            _jt808NetService.WebSocketRequest<QueryDrivingDataRequest>(request, (string p) =>
            {
                StopQuery();
                JObject jsonObj = JsonConvert.DeserializeObject<JObject>(p);
                var status = jsonObj.GetToken<int>("$.status");
                if (status == 0)
                {
                    var dataType = jsonObj.GetToken<int>("$.data.dataType");
                    var tm = DataTemplateVms.FirstOrDefault(t => t.DataType == dataType);
                    if (tm != null)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            tm.LoadData(jsonObj);

                            IsBusy = false;
                            ShowTip(ResourceHelper.FindKey("GetDrivingHistorySucceed"));
                        });
                    }
                    else
                    {
                        HideBusyLoading();
                        ShowTip(ResourceHelper.FindKey("GetDrivingHistoryFailed"));
                    }
                }
                else
                {
                    HideBusyLoading();
                    ShowTip(ResourceHelper.FindKey("GetDrivingHistoryFailed"));
                }
            }, () =>
            {
                StopQuery();
                ShowTip(ResourceHelper.FindKey("GetDrivingHistoryFailed"));
            }, 30 * 1000);
        }

        //2021标准类型
        private void OnQueryStandard2021()
        {
            // The time range is checked before the request is built, so an invalid range sends
            // nothing.
            if (QueryStartTime >= QueryEndTime)
            {
                ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                return;
            }

            // Uses the request shape for the 2021 standard: the data type goes into the
            // condition's FileType, and Crc32 is computed from a new GUID, so every request
            // carries a different value.
            Query2021DrivingDataRequest request = new Query2021DrivingDataRequest()
            {
                Cmd = "getVehicleDrivingRecorderFile",
                DevIds = _devId,
                Crc32 = NewClientWpf.Util.Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };

            Query2021Condition condition = new Query2021Condition()
            {
                TimeCondition = new QueryTimeCondition()
                {
                    StartTime = QueryStartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    EndTime = QueryEndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    MaxCount = MaxLimitCount,
                },
                FileType = DataType
            };

            request.QueryConditionItems.Add(condition);
            // Captured so the reply is matched against the type requested, because the 2021 reply
            // is not read for a type field.
            var requestedType = DataType;

            _queryTimeoutTimer.Start();
            IsBusy = true;
            // This request uses a 60-second timeout, while the 15-second timer still applies.
            _jt808NetService.WebSocketRequest<Query2021DrivingDataRequest>(request, (string p) =>
            {
                StopQuery();
                // Stops the timer right away on the callback's thread, in addition to the
                // UI-thread stop queued by StopQuery.
                _queryTimeoutTimer?.Stop();
                JObject jsonObj = JsonConvert.DeserializeObject<JObject>(p);
                var status = jsonObj.GetToken<int>("$.status");
                if (status == 0)
                {
                    // Matches on the DataType that was requested. A reply for a type the user has
                    // since switched away from is reported as a failure.
                    var tm = DataTemplateVms.FirstOrDefault(t => t.DataType == requestedType);

                    if (tm != null)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            tm.LoadData(jsonObj);

                            IsBusy = false;
                            ShowTip(ResourceHelper.FindKey("GetDrivingHistorySucceed"));
                        });
                    }
                    else
                    {
                        HideBusyLoading();
                        ShowTip(ResourceHelper.FindKey("GetDrivingHistoryFailed"));
                    }
                }
                else
                {
                    HideBusyLoading();
                    ShowTip(ResourceHelper.FindKey("GetDrivingHistoryFailed"));
                }
            }, () =>
            {
                StopQuery();
                ShowTip(ResourceHelper.FindKey("GetDrivingHistoryFailed"));
            }, 1000*60);
        }

        /// <summary>
        /// Clears only IsBusy on the UI thread. The callbacks call it after StopQuery has already
        /// queued the timer stop.
        /// </summary>
        private void HideBusyLoading()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = false;
            });
        }

        #region 公用方法
        /// <summary>
        /// Tips are shown by publishing ShowTipEvent through the event aggregator rather than
        /// opening a window here.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message
            });
        }
        #endregion


        /// <summary>
        /// Stops any pending timeout, so no tick fires after the dialog closes, and lets each
        /// template release its resources.
        /// </summary>
        public override void OnUnloaded()
        {
            _queryTimeoutTimer?.Stop();

            _allDataTemplates.ForEach(vm =>
            {
                vm.Unload();
            });
        }

        public ICommand QueryCommand { get; private set; }
        public ICommand ExportCommand { get; private set; }
        public ICommand PrintCommand { get; private set; }

        public ICommand ImportCommand { get; private set; }
    }

    /// <summary>
    /// Base for the per-type templates. DataType is the key the dialog uses to find a template, and
    /// LoadData, Reset, Export and Unload do nothing unless overridden.
    /// </summary>
    public class ExerciseDataBase : ObservableBase
    {
        protected IEventAggregator _eventAggregator;
        public ExerciseDataBase()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }
        /// <summary>
        /// Backs IsLoadingFile, which SetProperty raises change notification for, so bindings can
        /// show file-loading progress.
        /// </summary>
        private bool _isLoadingFile;

        public bool IsLoadingFile
        {
            get { return _isLoadingFile; }
            set { SetProperty(ref _isLoadingFile, value); }
        }
        /// <summary>
        /// 当前模块数据类型
        /// </summary>
        public int DataType { get; set; }

        /// <summary>
        /// Receives the whole reply JObject, including status, so each template extracts its own
        /// part.
        /// </summary>
        public virtual void LoadData(JObject jsonData) { }

        public virtual void Unload() { }

        public virtual void Reset() { }

        public virtual void Export() { }

        /// <summary>
        /// Uses the null-conditional operator, so no tip is published if the event aggregator was
        /// not resolved.
        /// </summary>
        protected void ShowTip(string message)
        {
            _eventAggregator?.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message
            });
        }

    }
}
