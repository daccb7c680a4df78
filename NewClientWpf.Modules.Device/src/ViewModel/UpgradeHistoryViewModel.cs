/*
 * Shows a dialog listing a device's offline upgrade task history for a chosen time range and set
 * of file types, and downloads the files that some records point to. A query runs on load or
 * through QueryCommand. It opens a native task-log handle, sets the filter and range on it,
 * registers OnReceivedTaskLogData as the callback and starts it. The callback arrives off the UI
 * thread. Data blocks are parsed on a background task into HistoryDatas, while end and error
 * events close the handle through StopQuery. _queryHistoryHandle is the shared state: zero means
 * no open query, and every path that closes it resets it to zero.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class UpgradeHistoryViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly AppGlobalData _appGlobalData;
        private readonly string _devId;
        private readonly string _devName;
        /// <summary>
        /// Native handle of the running task-log query, 0 when none is open. OnQuery and StopQuery
        /// both stop and close it and reset it to 0.
        /// </summary>
        private int _queryHistoryHandle;
        /// <summary>
        /// Kept in a field so the delegate handed to native code stays reachable for as long as
        /// this view model lives, instead of being collected while the query can still call it.
        /// </summary>
        private NetApi.FunUserTransparentCB _funUserTransparentCb;

        public UpgradeHistoryViewModel(string devId, string devName)
        {
            _devId = devId;
            _devName = devName;
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
            EndTime = DateTime.Now;
            // The default range runs from midnight seven days before today until now. Opening at
            // 15:00, for example, covers seven days and fifteen hours.
            StartTime = DateTime.Now.Date.AddDays(-7);
            Title = _devName + "_" + ResourceHelper.FindKey("MenuQueryUpgradeHistoryHeader");
            _funUserTransparentCb = OnReceivedTaskLogData;
            HistoryDatas = new ObservableCollection<UpgradeHistoryModel>();
            // InitDataSource reads _appGlobalData, so the service lookup above has to come first.
            InitDataSource();
            InitCommand();
        }

        public ObservableCollection<UpgradeHistoryModel> HistoryDatas { get; private set; }
        /// <summary>
        /// Filter choices. The IsChecked state of each entry feeds the FileType bit mask built in
        /// OnQuery.
        /// </summary>
        public List<BitCheckKeyValueModel> FileTypes { get; private set; }

        public ICommand QueryCommand { get; private set; }
        public ICommand DownloadFileCommand { get; private set; }

        private DateTime _startTime;
        public DateTime StartTime
        {
            get { return _startTime; }
            set { this.SetProperty(ref _startTime, value); }
        }

        private DateTime _endTime;
        public DateTime EndTime
        {
            get { return _endTime; }
            set { this.SetProperty(ref _endTime, value); }
        }

        /// <summary>
        /// Bit mask of the selected file types passed to the native query. OnQuery resets it to 0
        /// and rebuilds it from FileTypes each time.
        /// </summary>
        private ulong _fileType;
        public ulong FileType
        {
            get { return _fileType; }
            set { this.SetProperty(ref _fileType, value); }
        }

        private void InitCommand()
        {
            QueryCommand = new DelegateCommand(OnQuery);
            DownloadFileCommand = new DelegateCommand<UpgradeHistoryModel>(OnDownloadFile);
        }

        /// <summary>
        /// A null record is ignored and a record without a URL only gets a tip. Otherwise the user
        /// picks a target path, defaulting to the last segment of the URL, and the download reports
        /// success or failure as a tip. Cancelling the dialog does nothing.
        /// </summary>
        private void OnDownloadFile(UpgradeHistoryModel record)
        {
            if (record == null)
            {
                return;
            }
            if (String.IsNullOrEmpty(record.FileUrl))
            {
                ShowTip(ResourceHelper.FindKey("Jt808_TerminalControl_FileNotExist"));
                return;
            }
            var dialog = new SaveFileDialog { FileName = System.IO.Path.GetFileName(record.FileUrl) };
            var result = dialog.ShowDialog();
            if (result == true)
            {
                FileDownloadHelper.DownloadFile(record.FileUrl, dialog.FileName, p =>
                {
                    ShowTip(ResourceHelper.FindKey("RecordRDownSuc"));
                }, () =>
                {
                    ShowTip(ResourceHelper.FindKey("RecordRDownFail"));
                });
            }
        }

        /// <summary>
        /// Each filter entry pairs a localized label with the enum value and the bit index that
        /// OnQuery sets in FileType.
        /// </summary>
        private void InitDataSource()
        {
            FileTypes = new List<BitCheckKeyValueModel>
            {
                new BitCheckKeyValueModel
                {
                    Name = ResourceHelper.FindKey("OnlineUpgradeAnroid"),
                    Value = ((int)BitwiseValueType.UpgradeAndroid).ToString(),
                    BitIndex = ((int)BitwiseIndexType.UpgradeAndroid)
                },
                new BitCheckKeyValueModel
                {
                    Name = ResourceHelper.FindKey("ParamConfigTitle"),
                    Value = ((int)BitwiseValueType.ParamSetting).ToString(),
                    BitIndex = ((int)BitwiseIndexType.ParamSetting)
                },
                new BitCheckKeyValueModel
                {
                    Name = "APK",
                    Value = ((int)BitwiseValueType.Apk).ToString(),
                    BitIndex = ((int)BitwiseIndexType.Apk)
                },
                new BitCheckKeyValueModel
                {
                    Name = ResourceHelper.FindKey("OnlineUpgradeMainModule"),
                    Value = ((int)BitwiseValueType.UpgradeMainBoard).ToString(),
                    BitIndex = ((int)BitwiseIndexType.UpgradeMainBoard)
                },
                new BitCheckKeyValueModel
                {
                    Name = ResourceHelper.FindKey("OnlineUpgradeMCUModule"),
                    Value = ((int)BitwiseValueType.UpgradeMcu).ToString(),
                    BitIndex = ((int)BitwiseIndexType.UpgradeMcu)
                },
                new BitCheckKeyValueModel
                {
                    Name = ResourceHelper.FindKey("OnlineUpgradeMapFile"),
                    Value = ((int)BitwiseValueType.MapFile).ToString(),
                    BitIndex = ((int)BitwiseIndexType.MapFile)
                },
                new BitCheckKeyValueModel
                {
                    Name = ResourceHelper.FindKey("AISet"),
                    Value = ((int)BitwiseValueType.AISet).ToString(),
                    BitIndex = ((int)BitwiseIndexType.AISet)
                },
                new BitCheckKeyValueModel
                {
                    Name = ResourceHelper.FindKey("OnlineUpgradeAIModul"),
                    Value = ((int)BitwiseValueType.AIModel).ToString(),
                    BitIndex = ((int)BitwiseIndexType.AIModel)
                }
            };
            // The two extra entries are added only when the app version reaches this threshold.
            // Below it the list keeps its eight base entries.
            if (_appGlobalData.AppVersion >= 8221205)
            {
                FileTypes.AddRange(new List<BitCheckKeyValueModel>
                {
                    new BitCheckKeyValueModel
                    {
                        Name = ResourceHelper.FindKey("OfflineTaskSetColor"),
                        Value = ((int) BitwiseValueType.SetColor).ToString(),
                        BitIndex = ((int) BitwiseIndexType.SetColor)
                    },
                    new BitCheckKeyValueModel
                    {
                        Name = ResourceHelper.FindKey("OfflineTaskTTS"),
                        Value = ((int) BitwiseValueType.SetTts).ToString(),
                        BitIndex = ((int) BitwiseIndexType.SetTts)
                    }
                });
            }
        }

        /// <summary>
        /// Tips go out through the event aggregator, so whichever subscriber handles ShowTipEvent
        /// displays them.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        /// <summary>
        /// Goes through the dispatcher because it is called from the native callback and from the
        /// background parse task, not only from the UI thread.
        /// </summary>
        private void ShowBusyLoading(bool show)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = show;
            });
        }

        /// <summary>
        /// Runs on a background task and parses a JSON array of task records into rows. If the text
        /// deserializes to null, for example the literal null, busy is cleared and no rows are
        /// added.
        /// </summary>
        private void LoadHistoryData(string jsonData)
        {
            CommonHelper.Info("upgrade records:\r\n" + jsonData);
            var jarray = JsonConvert.DeserializeObject<JArray>(jsonData);
            if (jarray == null)
            {
                ShowBusyLoading(false);
                return;
            }
            foreach (var jObject in jarray)
            {
                var model = new UpgradeHistoryModel
                {
                    DevId = jObject.GetToken<string>("$.DevIDNO"),
                    FileName = jObject.GetToken<string>("$.strParam"),
                    CreateTaskTime = jObject.GetToken<string>("$.dtCreateTask"),
                    EndTaskTime = jObject.GetToken<string>("$.dtEndTask"),
                    ExecTaskTime = jObject.GetToken<string>("$.dtExecutionTask"),
                    TaskStatus = jObject.GetToken<int>("$.nTaskStatus"),
                    TaskStatusDesc = CommonHelper.GetTaskStatusDesc(jObject.GetToken<int>("$.nTaskStatus")),
                    FileType = jObject.GetToken<int>("$.nFileType"),
                    FileTypeDesc = CommonHelper.GetFileTypeDesc(jObject.GetToken<int>("$.nFileType")),
                    Id = jObject.GetToken<long>("$.ID"),
                    UserId = jObject.GetToken<string>("$.userId"),
                    UserName = jObject.GetToken<string>("$.userName"),
                    FileUrl = jObject.GetToken<string>("$.ParamURL"),
                };
                // Only records of the Master and MapFile log file types are marked downloadable.
                model.CanDownload = model.FileType == (int)OfflineLogFileType.Master ||
                                    model.FileType == (int)OfflineLogFileType.MapFile;
                // Each row is queued to the UI thread because WPF requires a bound
                // ObservableCollection to be changed there.
                DispatcherHelper.CheckBeginInvokeOnUI(() => { HistoryDatas.Add(model); });
            }
            ShowBusyLoading(false);
        }

        /// <summary>
        /// Closing is queued on the UI thread, so a caller in the native callback returns before
        /// the handle is stopped and closed. The zero check makes a repeated call do nothing.
        /// </summary>
        private void StopQuery()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_queryHistoryHandle != 0)
                {
                    NetApi.NETCLIENT_StopDevOflTaskLog(_queryHistoryHandle);
                    NetApi.NETCLIENT_CloseDevOflTaskLog(_queryHistoryHandle);
                    _queryHistoryHandle = 0;
                }
            });
        }

        private void OnQuery()
        {
            // Equal start and end times are rejected as well as reversed ones.
            if (StartTime >= EndTime)
            {
                ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                return;
            }
            IsBusy = true;
            // Rows from the previous query are cleared before the new query starts.
            HistoryDatas.Clear();
            FileType = 0;
            // BitHelper.BitSet gets each checked entry's BitIndex and the running mask, and its
            // result replaces FileType, so the mask builds up over all checked entries. With
            // nothing checked, FileType stays 0.
            FileTypes.Where(f => f.IsChecked).ToList().ForEach(r => FileType = BitHelper.BitSet(r.BitIndex, FileType));
            // A handle still open from an earlier query is stopped and closed before a new one is
            // opened.
            if (_queryHistoryHandle != 0)
            {
                NetApi.NETCLIENT_StopDevOflTaskLog(_queryHistoryHandle);
                NetApi.NETCLIENT_CloseDevOflTaskLog(_queryHistoryHandle);
                _queryHistoryHandle = 0;
            }
            // The open call fills _queryHistoryHandle by ref, and a return of 0 means it
            // succeeded.
            var code = NetApi.NETCLIENT_OpenDevOflTaskLog(ref _queryHistoryHandle, _devId);
            if (code == 0)
            {
                // The range bounds are passed to native code as pointers to SYSTEMTIME structs.
                var startTimebuff = CommonHelper.GetStructPtr(StartTime.ToSYSTEMTIME());
                var endTimebuff = CommonHelper.GetStructPtr(EndTime.ToSYSTEMTIME());
                NetApi.NETCLIENT_SetDevOflTaskLogQueryInfo(_queryHistoryHandle, FileType, startTimebuff, endTimebuff);
                // Filter, range and callback are all set on the handle before Start, which begins
                // delivering events to OnReceivedTaskLogData with this view model's handle as user
                // data.
                NetApi.NETCLIENT_RegDevOflTaskLogExCB(_queryHistoryHandle, this.GetHandle(), _funUserTransparentCb);
                NetApi.NETCLIENT_StartDevOflTaskLog(_queryHistoryHandle);
            }
            else
            {
                // On failure the busy state set above is cleared here.
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }
        }

        /// <summary>
        /// Native callback for the query. nType 2 reports an error whose code arrives in nDataLen,
        /// nType 1 delivers nDataLen bytes of JSON at pDataBuf, and nType 3 signals the end. Any
        /// other value is ignored.
        /// </summary>
        private void OnReceivedTaskLogData(int nType, IntPtr pDataBuf, int nDataLen, IntPtr pUsr)
        {
            if (nType == 2)
            {
                StopQuery();
                ShowBusyLoading(false);
                ShowTip(ErrorHelper.GetErrorString(nDataLen, ErrorComponent.COMPONENT_OPERATE));
                return;
            }
            if (nType == 1)
            {
                // A zero-length data event clears busy and shows a no-data tip without calling
                // StopQuery.
                if (nDataLen == 0)
                {
                    ShowBusyLoading(false);
                    ShowTip(ResourceHelper.FindKey("SearchResultNoData"));
                    return;
                }
                // The text is read from the native buffer inside the callback, and only the
                // parsing moves to a background task.
                var jsonData = pDataBuf.GetString(nDataLen);
                Task.Factory.StartNew(() => LoadHistoryData(jsonData));
                return;
            }
            if (nType == 3)
            {
                StopQuery();
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("SearchSuccess"));
            }
        }

        /// <summary>
        /// Runs the first query with the default last-week range as soon as the dialog loads.
        /// </summary>
        public override void OnLoaded()
        {
            OnQuery();
        }
    }
}
