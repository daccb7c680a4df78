/*
 * A dialog view model that lists, filters and deletes the WiFi download tasks of one device
 * through a native client library. A query starts from OnLoaded, the query command or the refresh
 * event, and always goes through OnQueryTask. OnQueryTask releases the previous query, opens a new
 * native query, writes the time range into unmanaged SYSTEMTIME buffers, registers the count, data
 * and message callbacks, and then starts it. The callbacks run outside the UI thread. The count
 * callback records the total, the data callback filters each task by state and adds the converted
 * row on the UI thread, and message 3 clears the busy state. Deleting sends the checked task ids;
 * its result callback frees the delete handle and, on success, publishes the refresh event that
 * triggers a new query.
 */
using log4net;
using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class WifiDownloadTaskManageViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Page size handed to the native open call; the next-page command is enabled only when the
        /// list holds at least this many rows.
        /// </summary>
        private const int MAX_TASK_NUM_IN_PAGE = int.MaxValue;

        private readonly IEventAggregator _eventAggregator;

        private readonly AppGlobalData _appGlobalData;

        private readonly string _devId;

        /// <summary>
        /// Native query handle, filled by the open call; 0 means no query is open, which
        /// ReleaseQueryTask checks before stopping and closing it.
        /// </summary>
        private int _lpQueryHandle;

        /// <summary>
        /// Handle returned through the delete call; 0 means none, and OnDelTask resets it once the
        /// result arrives.
        /// </summary>
        private int _lpDelTaskHandle;

        /// <summary>
        /// Total set by the count callback and read when message 3 arrives, to choose between the
        /// no-data and success tips.
        /// </summary>
        private int _queryTaskTotalCount;

        /// <summary>
        /// The four callback delegates are kept in fields so the garbage collector cannot reclaim
        /// them while native code still holds the function pointers.
        /// </summary>
        private readonly NetApi.FUNMsgCB _funTaskQueryMsgCb;

        private readonly NetApi.FUNDloadTaskCB _funTaskQueryDataCb;

        private readonly NetApi.FUNDloadTaskCountCB _funTaskQueryCountCb;

        private readonly NetApi.FUNDownDataCB _funDelTaskCb;

        /// <summary>
        /// Unmanaged SYSTEMTIME buffers passed to the native start call; they belong to the open
        /// query and are freed only in ReleaseQueryTask.
        /// </summary>
        private IntPtr _startTimePtr = IntPtr.Zero;

        private IntPtr _endTimePtr = IntPtr.Zero;

        private bool _isCheckAll;

        private DateTime _queryStartTime;

        private DateTime _queryEndTime;

        private string _queryTaskTag;

        private int _queryTaskState;

        private int _currentPageIndex;

        private bool _showDownChannel;

        public WifiDownloadTaskManageViewModel(string devId)
        {
            // Dependencies come from the service locator, since the only constructor argument is
            // the device id.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();

            _devId = devId;

            var device = DeviceManager.Instance.GetDevice(_devId);
            // The device may be unknown, in which case the title ends with an empty name after the
            // underscore.
            Title = $"{ResourceHelper.FindKey("WifiDownloadTaskSet")}_{device?.DevName}";
            // The default window runs from midnight seven days ago to today at 23:59:59, so the
            // whole of the current day is included.
            QueryEndTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            QueryStartTime = DateTime.Now.Date.AddDays(-7);
            // -1 is the "all" entry of TaskStateDataSource, so the first query returns every
            // state.
            QueryTaskState = -1;
            QueryTaskTag = "";
            WifiDownloadTasks = new ObservableCollection<WifiDownloadTaskModel>();
            // The down-channel column is shown only when the application version number is at or
            // above this fixed threshold.
            ShowDownChannel = _appGlobalData.AppVersion >= 8230308;

            // The delegates are created once here and reused for every query and delete, instead
            // of being built from method groups at each native call.
            _funTaskQueryMsgCb = OnTaskQueryMsg;
            _funTaskQueryDataCb = OnTaskQueryData;
            _funTaskQueryCountCb = OnTaskQueryCount;
            _funDelTaskCb = OnDelTask;
            InitDataSource();
            InitCommand();
            Subscribe();
        }

        #region Properties

        public List<KeyValueModel> TaskStateDataSource { get; private set; }

        public ObservableCollection<WifiDownloadTaskModel> WifiDownloadTasks { get; private set; }

        public ICommand QueryTaskCommand { get; private set; }

        public ICommand AddNewTaskCommand { get; private set; }

        public ICommand DeleteTaskCommand { get; private set; }

        public DelegateCommand PrevPageCommand { get; private set; }

        public DelegateCommand NextPageCommand { get; private set; }

        public bool IsCheckAll
        {
            get
            {
                return _isCheckAll;
            }

            set
            {
                // Setting the value copies it to every row in the list; rows added later take the
                // current value in OnTaskQueryData.
                SetProperty(ref _isCheckAll, value, nameof(IsCheckAll));
                foreach (var t in WifiDownloadTasks)
                {
                    t.IsChecked = IsCheckAll;
                }
            }
        }

        public DateTime QueryStartTime
        {
            get
            {
                return _queryStartTime;
            }

            set
            {
                SetProperty(ref _queryStartTime, value, nameof(QueryStartTime));
            }
        }

        public DateTime QueryEndTime
        {
            get
            {
                return _queryEndTime;
            }

            set
            {
                SetProperty(ref _queryEndTime, value, nameof(QueryEndTime));
            }
        }

        public string QueryTaskTag
        {
            get
            {
                return _queryTaskTag;
            }

            set
            {
                SetProperty(ref _queryTaskTag, value, nameof(QueryTaskTag));
            }
        }

        public int QueryTaskState
        {
            get
            {
                return _queryTaskState;
            }

            set
            {
                SetProperty(ref _queryTaskState, value, nameof(QueryTaskState));
            }
        }

        public int CurrentPageIndex
        {
            get
            {
                return _currentPageIndex;
            }

            set
            {
                SetProperty(ref _currentPageIndex, value, nameof(CurrentPageIndex));
            }
        }

        public bool ShowDownChannel
        {
            get
            {
                return _showDownChannel;
            }

            set
            {
                SetProperty(ref _showDownChannel, value, nameof(ShowDownChannel));
            }
        }

        #endregion

        #region Methods

        private void InitCommand()
        {
            QueryTaskCommand = new DelegateCommand(OnQueryTask);
            AddNewTaskCommand = new DelegateCommand(OnAddNewTask);
            DeleteTaskCommand = new DelegateCommand(OnDeleteTask);
            // Prev is enabled only above page 0, and Next only when the list is full; OnQueryTask
            // reads the page index only the next time a query is opened.
            PrevPageCommand = new DelegateCommand(OnPrevPage, () => CurrentPageIndex > 0);
            NextPageCommand = new DelegateCommand(OnNextPage, () => WifiDownloadTasks.Count >= MAX_TASK_NUM_IN_PAGE);
        }

        private void InitDataSource()
        {
            // The Value strings are the numbers OnTaskQueryData compares with QueryTaskState: -1
            // matches everything, while 0, 1, 2 and 11 select groups of native status codes.
            TaskStateDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("WifiDownloadTaskStateAll"), Value = (-1).ToString()},
                new KeyValueModel {Name = ResourceHelper.FindKey("WifiDownloadTaskStateNotCompleted"), Value = 0.ToString()},
                new KeyValueModel {Name = ResourceHelper.FindKey("WifiDownloadTaskStateCompleted"), Value = 1.ToString()},
                new KeyValueModel {Name = ResourceHelper.FindKey("WifiDownloadTaskStateFailed"), Value = 2.ToString()},
                new KeyValueModel {Name = ResourceHelper.FindKey("WifiDownloadTaskStateSearchEmpty"), Value = 11.ToString()}
            };
        }

        private void Subscribe()
        {
            // The refresh event, which OnDelTask publishes after a successful delete, reruns the
            // query on the UI thread.
            _eventAggregator.GetEvent<RefreshWifiDownloadTaskListEvent>().Subscribe(_ => OnQueryTask(), ThreadOption.UIThread);
        }

        private void ShowTip(string tip)
        {
            // Tips go through the event aggregator, so this can be called from native callback
            // threads as well as from the UI thread.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = tip });
        }

        /// <summary>
        /// Copies a native task record into a display row, formatting both times as "yyyy-MM-dd
        /// HH:mm:ss" and reading the byte-array text fields as UTF-8.
        /// </summary>
        private WifiDownloadTaskModel ConvertDto(GPSDevDloadTask_S tsk)
        {
            var model = new WifiDownloadTaskModel
            {
                TaskId = tsk.nID,
                StartTime = tsk.BegTime.ToDt().ToString("yyyy-MM-dd HH:mm:ss"),
                EndTime = tsk.EndTime.ToDt().ToString("yyyy-MM-dd HH:mm:ss"),
                TaskNote = tsk.szRemark.BytesToString(Encoding.UTF8),
                TaskTag = tsk.szLabel.BytesToString(Encoding.UTF8),
                TaskState = CommonHelper.GetWifiDownloadTaskStateDesc(tsk.nStatus),
                TaskType = CommonHelper.GetWifiDownloadTaskTypeDesc(tsk.nType),
            };

            var devId = tsk.szIDNO.BytesToString(Encoding.UTF8);
            // The device is looked up by the id inside the record, not by _devId; if it is
            // unknown, PlateNo and Channel stay unset.
            var device = DeviceManager.Instance.GetDevice(devId);
            if (device != null)
            {
                model.PlateNo = device.DevName;

                // A down-channel value of 0 means the single nChannel field is used, where 99
                // shows the "All" text; any other value is handled as a set of channels by
                // GetDownChnInfo.
                if (tsk.nDownChannel == 0)
                {
                    model.Channel = (tsk.nChannel == 99 ? ResourceHelper.FindKey("All") : CommonHelper.GetChannelName(device.Channels, tsk.nChannel));
                }
                else
                {
                    model.Channel = GetDownChnInfo(device, tsk.nDownChannel);
                }
            }

            return model;
        }

        /// <summary>
        /// For each index below ChannelNum, the channel name is kept only when ChannelEnable holds
        /// for that index in both the device's enabled set and the task's down-channel value; the
        /// names are joined with commas, in index order.
        /// </summary>
        private string GetDownChnInfo(DeviceModel device, uint downChn)
        {
            var chnDesc = new List<string>();
            for (int i = 0; i < device.ChannelNum; i++)
            {
                if (device.ChannelEnable.ChannelEnable(i) && downChn.ChannelEnable(i))
                {
                    string chnName = CommonHelper.GetChannelName(device.Channels, i);
                    chnDesc.Add(chnName);
                }
            }

            return chnDesc.JoinTogether(',');
        }

        #endregion

        #region Callback Methods

        private void OnTaskQueryMsg(int nMsg, int nParam, IntPtr pUsr)
        {
            CommonHelper.Info(string.Format("OnTaskQueryMsg: nMsg:{0},nParam:{1}", nMsg, nParam));

            // Only message 3 is acted on; it is treated as the end of the query and relies on the
            // count callback having set _queryTaskTotalCount first.
            switch (nMsg)
            {
                case 3:
                    // IsBusy is a bound property, so it is changed on the UI thread.
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { IsBusy = false; });
                    ShowTip(_queryTaskTotalCount == 0 ? ResourceHelper.FindKey("SearchResultNoData") : ResourceHelper.FindKey("SearchSuccess"));
                    break;
            }
        }

        private void OnTaskQueryData(IntPtr pTask, IntPtr pUsr)
        {
            // The native record is copied into a managed struct, so pTask is only read during this
            // call.
            var tsk = (GPSDevDloadTask_S)Marshal.PtrToStructure(pTask, typeof(GPSDevDloadTask_S));

            var isMatched = false;
            // Filtering happens on the client: for example, with the filter set to 2 a task of
            // status 6 is kept, while a status 3 task falls to the default case and is kept only
            // when the filter is 0.
            switch (tsk.nStatus)
            {
                case 1:
                    isMatched = QueryTaskState == 1;
                    break;
                case 2:
                case 6:
                case 10:
                    isMatched = QueryTaskState == 2;
                    break;
                case 11:
                    isMatched = QueryTaskState == 11;
                    break;
                default:
                    isMatched = QueryTaskState == 0;
                    break;
            }

            // The "all" filter (-1) keeps every task, whatever the switch decided.
            isMatched = isMatched || QueryTaskState == -1;

            if (isMatched)
            {
                var model = ConvertDto(tsk);
                CommonHelper.Info($"task id:{model.TaskId},plateNo:{model.PlateNo},download type:{model.TaskType},start time:{model.StartTime},end time:{model.EndTime},task state:{model.TaskState},channel:{model.Channel}");
                // Rows are added on the UI thread because the bound ObservableCollection must not
                // change from the callback thread.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    model.IsChecked = IsCheckAll;
                    WifiDownloadTasks.Add(model);
                });
            }
        }

        private void OnTaskQueryCount(int nCount, IntPtr pUsr)
        {
            _queryTaskTotalCount = nCount;
            CommonHelper.Info(string.Format("OnTaskQueryCount:nCount:{0}", nCount));
        }

        /// <summary>
        /// The native handle is stopped and closed on the UI thread, and the time buffers are freed
        /// only after that. This keeps handle changes on one thread with OnQueryTask, which opens it.
        /// </summary>
        private void ReleaseQueryTask()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_lpQueryHandle != 0)
                {
                    // The query is stopped before it is closed, and the handle is reset so that a
                    // later release does nothing.
                    NetApi.NETCLIENT_StopDloadTaskQuery(_lpQueryHandle);
                    NetApi.NETCLIENT_CloseDloadTaskQuery(_lpQueryHandle);
                    _lpQueryHandle = 0;
                }

                if (_startTimePtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(_startTimePtr);
                    _startTimePtr = IntPtr.Zero;
                }

                if (_endTimePtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(_endTimePtr);
                    _endTimePtr = IntPtr.Zero;
                }
            });
        }

        private void OnDelTask(int nType, IntPtr pData, IntPtr pUsr)
        {
            CommonHelper.Info(string.Format("OnDelTask:nType:{0}", nType));
            switch (nType)
            {
                // Type 2 is handled as failure and type 3 as success; in both cases the delete
                // handle is released, while other types leave it open.
                case 2:
                    ReleaseDelTask();
                    ShowTip(ResourceHelper.FindKey("OperateFail"));
                    break;
                case 3:
                    ReleaseDelTask();
                    ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                    // Publishing the refresh event reloads the list through the subscription made
                    // in Subscribe.
                    _eventAggregator.GetEvent<RefreshWifiDownloadTaskListEvent>().Publish(string.Empty);
                    break;
                default:
                    break;
            }
        }

        private void ReleaseDelTask()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_lpDelTaskHandle != 0)
                {
                    NetApi.NETCLIENT_CMDReleaseHandle(_lpDelTaskHandle);
                    _lpDelTaskHandle = 0;
                }
            });
        }

        #endregion

        #region Overrides of BaseDialogViewModel

        public override void OnLoaded()
        {
            // Raising the ShowDownChannel change again makes the view read the value set in the
            // constructor once it is loaded.
            RaisePropertyChanged(() => ShowDownChannel);
            OnQueryTask();
        }

        public override void OnUnloaded()
        {
            // Closing the dialog stops any running query and frees its time buffers.
            ReleaseQueryTask();
        }

        #endregion

        private void OnQueryTask()
        {
            // Equal start and end times are rejected as well, and nothing is cleared in that case.
            if (QueryStartTime >= QueryEndTime)
            {
                ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                return;
            }

            IsBusy = true;
            // The select-all flag is reset before the list is cleared, so new rows arrive
            // unchecked.
            IsCheckAll = false;
            WifiDownloadTasks.Clear();

            CommonHelper.Info(string.Format("query download task,{0:yyyy-MM-dd HH:mm:ss}-{1:yyyy-MM-dd HH:mm:ss},devId:{2}", QueryStartTime, QueryEndTime, _devId));

            // The page index and page size go to the native query, where the size is
            // MAX_TASK_NUM_IN_PAGE. Unless the open call returns 0 it is treated as failed, and
            // IsBusy is cleared.
            ReleaseQueryTask();
            var ret = NetApi.NETCLIENT_OpenDloadTaskQuery(ref _lpQueryHandle, CurrentPageIndex, MAX_TASK_NUM_IN_PAGE);

            // The query is limited to this dialog's device; the id is converted by ToUtf8DevId
            // before it is passed to the native call.
            var deviceIds = new[] { _devId.ToUtf8DevId() };

            if (ret == 0)
            {
                // The buffers are allocated for each query and stay alive until ReleaseQueryTask,
                // because their pointers are passed to the native start call.
                _startTimePtr = Marshal.AllocHGlobal(Marshal.SizeOf<SYSTEMTIME>());
                _endTimePtr = Marshal.AllocHGlobal(Marshal.SizeOf<SYSTEMTIME>());

                Marshal.StructureToPtr(QueryStartTime.ToSYSTEMTIME(), _startTimePtr, true);
                Marshal.StructureToPtr(QueryEndTime.ToSYSTEMTIME(), _endTimePtr, true);

                // All three callbacks are registered on the handle before the start call.
                NetApi.NETCLIENT_SetDloadTaskQueryCountCB(_lpQueryHandle, this.GetHandle(), _funTaskQueryCountCb);
                NetApi.NETCLIENT_SetDloadTaskQueryMsgCB(_lpQueryHandle, this.GetHandle(), _funTaskQueryMsgCb);
                NetApi.NETCLIENT_SetDloadTaskQueryDataCB(_lpQueryHandle, this.GetHandle(), _funTaskQueryDataCb);
                // The native call also receives the tag filter and -1; the state filter is not
                // passed and is applied later in OnTaskQueryData.
                ret = NetApi.NETCLIENT_StartDloadTaskQuery(_lpQueryHandle, deviceIds, deviceIds.Length, -1, QueryTaskTag, _startTimePtr, _endTimePtr);

                // On a failed start the handle and buffers are released at once. No end message
                // arrives in that case, so IsBusy is cleared here.
                if (ret != 0)
                {
                    ReleaseQueryTask();
                    IsBusy = false;
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                }
            }
            else
            {
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }
        }

        private void OnAddNewTask()
        {
            _eventAggregator.GetEvent<ShowAddNewWifiDownloadTaskWindowEvent>().Publish(_devId);
        }

        private void OnDeleteTask()
        {
            // With no checked row only a tip is shown and no native call is made.
            if (WifiDownloadTasks.Count(t => t.IsChecked) == 0)
            {
                ShowTip(ResourceHelper.FindKey("EvidenceQueryNoRecordsSelectedTip"));
                return;
            }

            var taskIds = WifiDownloadTasks.Where(w => w.IsChecked).Select(t => t.TaskId).ToArray();
            CommonHelper.Info("delete download task:task id:" + taskIds.JoinTogether(',') + ",devId:" + _devId);
            // The handle comes back through the ref argument and is released by ReleaseDelTask
            // once OnDelTask gets type 2 or 3.
            NetApi.NETCLIENT_MCDelDevDloadTask(taskIds, taskIds.Length, this.GetHandle(), _funDelTaskCb, ref _lpDelTaskHandle);
        }

        private void OnPrevPage()
        {
            // Keeps the page index from going below 0.
            if (CurrentPageIndex >= 1)
            {
                CurrentPageIndex--;
            }
        }

        private void OnNextPage()
        {
            // No upper bound is checked here; the next-page command's can-execute condition is the
            // only guard.
            CurrentPageIndex++;
        }
    }
}
