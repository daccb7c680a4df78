/*
 * Lists the offline upgrade tasks for one upgrade file, fetched through a native JSON download
 * channel and filtered by task status and by plate text, and lets the user delete, select and
 * export them. OnSearch resets the view, opens the channel, registers TaskListFunDownJsonCb and
 * sends a request carrying the file id. The callback passes each data chunk to GetTasks and closes
 * the handle on failure or completion. A search counter shared by OnSearch and GetTasks makes rows
 * posted for an older search drop out. Deletes go through DoBatchDelTask, and its callback re-runs
 * the search on success.
 */
using MIVOMEX.API.LibnetClient;
using MIVOMEX.DevUpgrade.CommonStructs;
using MIVOMEX.DevUpgrade.Model;
using MIVOMEX.DevUpgrade.Service;
using MIVOMEX.DevUpgrade.Utilities;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Event;
using MIVOMEX.Framework.Extension;
using MIVOMEX.Framework.Model;
using MIVOMEX.Framework.Model.UIKit;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.Framework.ViewModel;
using Newtonsoft.Json;
using log4net;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Input;

namespace MIVOMEX.DevUpgrade.ViewModel
{
    /// <summary>
    /// 升级任务列表ViewModel类
    /// </summary>
    public class UpgradeTaskListViewModel : BindableBase
    {
        private readonly ILog _logger;
        private readonly DeviceManager _deviceManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly AppDataContext _appDataContext;
        private readonly UpgradeFileViewModel _upgradeFile;
        /// <summary>
        /// Holding the callback delegates in fields keeps them reachable as long as this object
        /// lives, so the garbage collector cannot reclaim a callback that native code still holds.
        /// </summary>
        private readonly NetApi.FUNDownJsonCB _taskListFunDownJsonCb = null;
        private readonly NetApi.FUNDownDataCB _delTaskFunDownDataCb = null;

        /// <summary>
        /// Native handle of the task-list download; IntPtr.Zero means no channel is open. OnSearch
        /// sets it, and ReleaseTaskListHandle or the next OnSearch clears it.
        /// </summary>
        private IntPtr _taskListHandle = IntPtr.Zero;
        /// <summary>
        /// Filled by the native delete call through its ref parameter.
        /// </summary>
        private IntPtr _delTaskHandle = IntPtr.Zero;
        /// <summary>
        /// Incremented by every OnSearch; GetTasks captures it so that UI posts belonging to a
        /// superseded search are discarded.
        /// </summary>
        private int _searchVersion;
        private int _taskStatus;
        private string _loadingTip;
        private bool _isBusy;
        private bool _isCheckAll;
        private int _taskCount;
        private string _taskComplete;
        private string _taskUpgrading;
        private string _taskNotComplete;
        private string _plateNo;
        /// <summary>
        /// Starts as true until OnLoaded compares the application version.
        /// </summary>
        private bool _isOldServer = true;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UpgradeTaskListViewModel(UpgradeFileViewModel file)
        {
            // Dependencies are resolved from the service locator rather than injected, so each
            // must be registered before this view model is built.
            _logger = ServiceLocator.Current.GetInstance<ILog>();
            _deviceManager = ServiceLocator.Current.GetInstance<DeviceManager>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appDataContext = ServiceLocator.Current.GetInstance<AppDataContext>();
            _upgradeFile = file;

            // The method groups are turned into delegates once here, and later native
            // registrations reuse these same instances.
            _taskListFunDownJsonCb = TaskListFunDownJsonCb;
            _delTaskFunDownDataCb = DelTaskFunDownDataCb;

            Tasks = new ObservableCollection<UpgradeTaskInfoViewModel>();

            LoadingTip = ResourceHelper.FindKey("BusySearching");

            InitDataSource();
            InitCommand();
        }

        /// <summary>
        /// 任务集合
        /// </summary>
        public ObservableCollection<UpgradeTaskInfoViewModel> Tasks { get; private set; }

        /// <summary>
        /// 任务状态数据源
        /// </summary>
        public List<KeyValueModel> TaskStatusDataSource { get; private set; }

        /// <summary>
        /// 任务状态
        /// </summary>
        public int TaskStatus
        {
            get { return _taskStatus; }
            set
            {
                // SetProperty returns true only when the value actually changes, so choosing a
                // different status re-runs the search, while re-assigning the current status does
                // nothing.
                if (SetProperty(ref _taskStatus, value))
                {
                    OnSearch();
                }
            }
        }

        /// <summary>
        /// 提示语
        /// </summary>
        public string LoadingTip
        {
            get { return _loadingTip; }
            set { SetProperty(ref _loadingTip, value); }
        }

        /// <summary>
        /// 是否繁忙
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        /// <summary>
        /// 是否老服务器
        /// </summary>
        public bool IsOldServer
        {
            get { return _isOldServer; }
            set { SetProperty(ref _isOldServer, value); }
        }

        /// <summary>
        /// 全选
        /// </summary>
        public bool IsCheckAll
        {
            get { return _isCheckAll; }
            set { SetProperty(ref _isCheckAll, value); }
        }

        /// <summary>
        /// 总任务
        /// </summary>
        public int TaskCount
        {
            get { return _taskCount; }
            set { SetProperty(ref _taskCount, value); }
        }

        /// <summary>
        /// 已完成任务
        /// </summary>
        public string TaskComplete
        {
            get { return _taskComplete; }
            set { SetProperty(ref _taskComplete, value); }
        }

        /// <summary>
        /// 升级中任务
        /// </summary>
        public string TaskUpgrading
        {
            get { return _taskUpgrading; }
            set { SetProperty(ref _taskUpgrading, value); }
        }

        /// <summary>
        /// 未完成任务
        /// </summary>
        public string TaskNotComplete
        {
            get { return _taskNotComplete; }
            set { SetProperty(ref _taskNotComplete, value); }
        }

        /// <summary>
        /// 车牌号
        /// </summary>
        public string PlateNo
        {
            get { return _plateNo; }
            set { SetProperty(ref _plateNo, value); }
        }

        /// <summary>
        /// Loaded命令
        /// </summary>
        public ICommand LoadedCommand { get; private set; }

        /// <summary>
        /// Unloaded命令
        /// </summary>
        public ICommand UnloadedCommand { get; private set; }

        /// <summary>
        /// 搜索命令
        /// </summary>
        public ICommand SearchCommand { get; private set; }

        /// <summary>
        /// 删除命令
        /// </summary>
        public ICommand DeleteCommand { get; private set; }

        /// <summary>
        /// 批量删除命令
        /// </summary>
        public ICommand BatchDeleteCommand { get; private set; }

        /// <summary>
        /// 导出命令
        /// </summary>
        public ICommand ExportCommand { get; private set; }

        /// <summary>
        /// 全选命令
        /// </summary>
        public ICommand SelectAllCommand { get; private set; }

        /// <summary>
        /// 取消全选命令
        /// </summary>
        public ICommand UnselectAllCommand { get; private set; }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoaded);
            UnloadedCommand = new DelegateCommand(OnUnloaded);
            SearchCommand = new DelegateCommand(OnSearch);
            DeleteCommand = new DelegateCommand<UpgradeTaskInfoViewModel>(OnDelete);
            BatchDeleteCommand = new DelegateCommand(OnBatchDelete);
            SelectAllCommand = new DelegateCommand(OnSelectAll);
            UnselectAllCommand = new DelegateCommand(OnUnselectAll);
            ExportCommand = new DelegateCommand(OnExport);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitDataSource()
        {
            // Each Value is the ToString of a status constant. The list order places Failed before
            // Finish, so the drop-down order does not follow the resource key numbering.
            TaskStatusDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("All"), Value = OfflineUpgradeTaskStatusType.All.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("OfflineUpgradeTaskStatusType0"), Value = OfflineUpgradeTaskStatusType.NotExec.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("OfflineUpgradeTaskStatusType1"), Value = OfflineUpgradeTaskStatusType.Executing.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("OfflineUpgradeTaskStatusType3"), Value = OfflineUpgradeTaskStatusType.Failed.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("OfflineUpgradeTaskStatusType2"), Value = OfflineUpgradeTaskStatusType.Finish.ToString() },
            };
        }

        /// <summary>
        /// 任务列表回调
        /// </summary>
        /// <param name="nType">状态类型</param>
        /// <param name="pData">数据</param>
        /// <param name="nDataLen">数据长度</param>
        /// <param name="pUsr">用户数据</param>
        private void TaskListFunDownJsonCb(int nType, IntPtr pData, int nDataLen, IntPtr pUsr)
        {
            // nType 1 carries a JSON chunk, 2 reports failure and 3 reports completion. Any other
            // value is only logged.
            _logger.Debug($"[TaskListFunDownJsonCb] nType:{nType},nDataLen:{nDataLen}");
            if (nType == 1)
            {
                // Copies nDataLen bytes out of the native buffer before decoding, so the managed
                // string does not depend on the pointer after this call.
                var dataBytes = CommonHelper.ReadBytesFromPtr(pData, nDataLen);
                var jsonData = CommonHelper.GetStringFromBytes(dataBytes);
                _logger.Info($"task list data:\r\n{jsonData}");
                GetTasks(jsonData);
            }
            else if (nType == 2)
            {
                // Failure and completion both close the channel and clear the busy flag, and
                // differ only in the tip shown; both steps are posted to the UI thread.
                ReleaseTaskListHandle();
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }
            else if (nType == 3)
            {
                ReleaseTaskListHandle();
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("SearchSuccess"));
            }
        }

        /// <summary>
        /// 删除任务回调
        /// </summary>
        /// <param name="nType">状态类型</param>
        /// <param name="pData">数据</param>
        /// <param name="pUsr">用户数据</param>
        private void DelTaskFunDownDataCb(int nType, IntPtr pData, IntPtr pUsr)
        {
            _logger.Debug($"[DelTaskFunDownDataCb] nType:{nType}");
            // 2 means the delete failed and 3 means it succeeded; other values are only logged.
            if (nType == 2)
            {
                ShowTip(ResourceHelper.FindKey("OfflineDelTaskFail"));
            }
            else if (nType == 3)
            {
                ShowTip(ResourceHelper.FindKey("OfflineDelTaskSuccess"));
                // The refresh is posted to the UI thread because OnSearch clears Tasks and sets
                // bound properties.
                DispatcherHelper.CheckBeginInvokeOnUI(() => OnSearch());
            }
        }

        /// <summary>
        /// 获取任务
        /// </summary>
        /// <param name="jsonData">json数据</param>
        private void GetTasks(string jsonData)
        {
            // Captures the search number before parsing. If the user starts a new search, for
            // example moving the counter from 3 to 4 and clearing Tasks, the posts below still
            // compare against 3 and add nothing.
            var version = _searchVersion;
            TaskListObjDataModel taskData;
            // Decodes the JSON string as UTF-8 bytes and deserializes it with the data-contract
            // serializer into the task-list model.
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonData)))
            {
                var serializer = new DataContractJsonSerializer(typeof(TaskListObjDataModel));
                taskData = (TaskListObjDataModel)serializer.ReadObject(ms);
            }

            var levelDes = ResourceHelper.FindKey("OfflineUpgradeTaskLevelDes");
            var complete = 0;
            var upgrading = 0;
            var notComplete = 0;
            var onLine = ResourceHelper.FindKey("Online");
            var offLine = ResourceHelper.FindKey("Offline");

            // A null model, data or task list yields no rows, yet the summary post below still
            // runs and sets TaskCount to 0.
            taskData?.Data?.Tasks?.ForEach(t =>
            {
                var device = _deviceManager.GetDevice(t.DevId);
                // A task is skipped, and not counted, when its device is unknown to the device
                // manager, when its status fails the status filter, or when the device name does
                // not contain the plate text.
                if (device.IsNull() || !SatisfyFilter(t.TaskStatus)
                || !SatisfyPlateFilter(device?.Name))
                {
                    return;
                }
                var task = new UpgradeTaskInfoViewModel
                {
                    TaskId = t.TaskId,
                    DevId = t.DevId,
                    DevName = device?.Name,
                    FileId = t.FileId,
                    FileType = t.FileType,
                    UpgradeType = CommonHelper.GetFileTypeDesc(t.FileType),
                    TaskCreateTime = t.TaskCreateTime.IsNullOrEmpty() ? string.Empty : t.TaskCreateTime,
                    TaskExecTime = (!t.TaskExecTime.IsNullOrEmpty() && !t.TaskExecTime.ToDateTime().Equals(ConstDef.INVALID_TIME))
                                ? t.TaskExecTime : string.Empty,
                    TaskEndTime = (!t.TaskEndTime.IsNullOrEmpty() && !t.TaskEndTime.ToDateTime().Equals(ConstDef.INVALID_TIME))
                                ? t.TaskEndTime : string.Empty,
                    TaskStatusDesc = CommonHelper.GetTaskStatusDesc(t.TaskStatus),
                    TaskStatus = t.TaskStatus,
                    RetryCount = t.RetryCount,
                    NotifyCount = t.NotifyCount,
                    UpGradeLevel = levelDes + (1 + t.UpGradeLevel).ToString(),
                    IsFinished = (t.TaskStatus != OfflineUpgradeTaskStatusType.NotExec && t.TaskStatus != OfflineUpgradeTaskStatusType.Executing) ? true : false,
                    OnLinsStatus =((_deviceManager.GetDevice(t.DevId)?.Online == 1)? onLine:offLine )
                };

                // Finish is tallied as complete and Executing as upgrading. Every other status,
                // including NotExec and Failed, falls into notComplete.
                if (t.TaskStatus == OfflineUpgradeTaskStatusType.Finish)
                    complete++;
                else
                    if (t.TaskStatus == OfflineUpgradeTaskStatusType.Executing)
                    upgrading++;
                else
                    notComplete++;
                // A task id of 0 gets a blank level instead of the computed text.
                if(task.TaskId==0)
                {
                    task.UpGradeLevel = string.Empty;
                }
                // Each row is posted to the UI thread on its own and is added only if no newer
                // search has started since the capture above.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (version == _searchVersion)
                    {
                        Tasks.Add(task);
                    }
                });
            });

            // The summary is likewise dropped when a newer search has started.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (version != _searchVersion)
                {
                    return;
                }
                TaskCount = complete + upgrading + notComplete;
                if (TaskCount > 0)
                {
                    // Percentages use integer division and truncate. With 1 complete and 2
                    // upgrading out of 3, the texts read 33% and 66%, summing to 99. When
                    // TaskCount is 0 the "0 (0%)" texts set by OnSearch remain, which avoids
                    // dividing by zero.
                    TaskComplete = $"{complete} ({complete * 100 / TaskCount}%)";
                    TaskUpgrading = $"{upgrading} ({upgrading * 100 / TaskCount}%)";
                    TaskNotComplete = $"{notComplete} ({notComplete * 100 / TaskCount}%)";
                }
            });
        }

        /// <summary>
        /// 是否满足过滤条件
        /// </summary>
        /// <param name="tskStatus">任务状态</param>
        /// <returns>true：满足；false：不满足</returns>
        private bool SatisfyFilter(int tskStatus)
        {
            // The All filter matches every status; any other filter needs an exact match.
            return TaskStatus == OfflineUpgradeTaskStatusType.All || TaskStatus == tskStatus;
        }

        /// <summary>
        /// 是否满足车牌过滤
        /// </summary>
        /// <param name="plateNo">车牌号</param>
        /// <returns>true：满足；false：不满足</returns>
        private bool SatisfyPlateFilter(string plateNo)
        {
            // An empty plate filter matches every device. Otherwise the match is a
            // case-insensitive substring test on the device name.
            return string.IsNullOrEmpty(PlateNo) || plateNo.ToLower().Contains(PlateNo.ToLower());
        }
        /// <summary>
        /// 批量删除任务
        /// </summary>
        /// <param name="taskIds">任务id</param>
        private void DoBatchDelTask(string taskIds)
        {
            // taskIds holds one id or several ids joined by commas. A nonzero return shows the
            // failure tip at once; otherwise the outcome arrives later in DelTaskFunDownDataCb.
            _logger.Debug("[NETCLIENT_MCDelDevOflByTaskIDs] taskIds:"+taskIds);
            var retVal = NetApi.NETCLIENT_MCDelDevOflByTaskIDs(taskIds, this.GetHandle(), _delTaskFunDownDataCb, ref _delTaskHandle);
            if (retVal != 0)
            {
                ShowTip(ResourceHelper.FindKey("OfflineDelTaskFail"));
            }
        }

        /// <summary>
        /// 显示/隐藏繁忙图标
        /// </summary>
        /// <param name="isBusy"></param>
        private void ShowBusyLoading(bool isBusy)
        {
            // Posted to the UI thread so that native callbacks can clear the bound flag from any
            // thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() => 
            {
                IsBusy = isBusy;
            });
        }

        /// <summary>
        /// 释放任务列表句柄
        /// </summary>
        private void ReleaseTaskListHandle()
        {
            // Captures the handle now and closes it on the UI thread only if it is still current.
            // If OnSearch has meanwhile replaced handle A with B, the posted check finds B and
            // leaves it open.
            var handle = _taskListHandle;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (handle != IntPtr.Zero && handle == _taskListHandle)
                {
                    // The callback is unregistered first, then the download is stopped and closed.
                    // Resetting the field afterwards marks that no channel is open.
                    NetApi.NETCLIENT_JsonRegDownCB(_taskListHandle, this.GetHandle(), null);
                    NetApi.NETCLIENT_JsonStopDown(_taskListHandle);
                    NetApi.NETCLIENT_JsonCloseDown(_taskListHandle);
                    _taskListHandle = IntPtr.Zero;
                }
            });
        }

        /// <summary>
        /// 发布显示提示事件
        /// </summary>
        /// <param name="message">消息</param>
        private void ShowTip(string message)
        {
            // Only publishes the message; showing it is left to whichever subscriber handles
            // ShowTipEvent.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        /// <summary>
        /// 搜索
        /// </summary>
        private void OnSearch()
        {
            // Resets the list, the check-all flag and the summary, then bumps the search counter
            // so that posts still pending from earlier searches are ignored.
            IsBusy = true;
            IsCheckAll = false;
            Tasks.Clear();
            TaskCount = 0;
            TaskComplete = $"{0} (0%)";
            TaskUpgrading = $"{0} (0%)";
            TaskNotComplete = $"{0} (0%)";
            _searchVersion++;

            // Any previous channel is torn down synchronously, in the same order as
            // ReleaseTaskListHandle, before a new one is opened.
            if (_taskListHandle != IntPtr.Zero)
            {
                NetApi.NETCLIENT_JsonRegDownCB(_taskListHandle, this.GetHandle(), null);
                NetApi.NETCLIENT_JsonStopDown(_taskListHandle);
                NetApi.NETCLIENT_JsonCloseDown(_taskListHandle);
                _taskListHandle = IntPtr.Zero;
            }

            // A return value of 0 means the channel opened and _taskListHandle holds it.
            var retVal = NetApi.NETCLIENT_JsonOpenDown(ref _taskListHandle, 6, 108, 109);
            if (retVal == 0)
            {
                // The callback is registered before the request is set and the download started,
                // so no notification for this request can arrive unhandled.
                NetApi.NETCLIENT_JsonRegDownExCB(_taskListHandle, this.GetHandle(), _taskListFunDownJsonCb);
                var requestModel = new TaskListJsonRequest
                {
                    FileId = _upgradeFile.FileId,
                };
                var request = JsonConvert.SerializeObject(requestModel);
                NetApi.NETCLIENT_JsonSetDownReq(_taskListHandle, request, request.Length);
                // If the start fails, the new handle is released and the busy flag cleared. If the
                // open fails, only the busy flag is cleared. No tip is shown in either case.
                retVal = NetApi.NETCLIENT_JsonStartDown(_taskListHandle);
                if (retVal != 0)
                {
                    ReleaseTaskListHandle();
                    ShowBusyLoading(false);
                }
            }
            else
            {
                ShowBusyLoading(false);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="task">任务</param>
        private void OnDelete(UpgradeTaskInfoViewModel task)
        {
            // A null command parameter is ignored.
            if (task == null)
                return;

            // Nothing is deleted until the user confirms; the confirm command then sends the
            // single task id as the id string.
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
            {
                Vm = new SimplePopupDialogViewModel
                {
                    Title = ResourceHelper.FindKey("OffListDelTask"),
                    Message = ResourceHelper.FindKey("OffListConfirmDelTask") ?? "",
                    ConfirmCommand = new DelegateCommand(() =>
                    {
                        DoBatchDelTask($"{task.TaskId}");
                    })
                },
                WindowType = DialogType.ConfirmCancel
            });
        }

        /// <summary>
        /// 批量删除任务
        /// </summary>
        private void OnBatchDelete()
        {
            // At least one checked row is required; otherwise only a tip is shown.
            if (Tasks.Count(t => t.IsChecked) == 0)
            {
                ShowTip(ResourceHelper.FindKey("OfflineBatchDelTaskTip"));
                return;
            }
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
            {
                Vm = new SimplePopupDialogViewModel
                {
                    Title = ResourceHelper.FindKey("OffListDelTask"),
                    Message = ResourceHelper.FindKey("OffListConfirmDelTask") ?? "",
                    ConfirmCommand = new DelegateCommand(() =>
                    {
                        // Checked ids are read when the user confirms, not when the popup opens,
                        // and are passed to JoinTogether with ',' as the separator.
                        DoBatchDelTask(Tasks.Where(t => t.IsChecked).Select(tsk => tsk.TaskId).ToList().JoinTogether(','));
                    })
                },
                WindowType = DialogType.ConfirmCancel
            });
        }

        /// <summary>
        /// 导出
        /// </summary>
        private void OnExport()
        {
            // With no rows, only a tip is shown and nothing is published.
            if (!Tasks.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }

            // The table name is a localized title and the columns are localized headers. The
            // column order set here must stay aligned with the row indexes 0 to 9 filled below.
            var dt = new DataTable(ResourceHelper.FindKey("OfflineUpgradeTaskTitle"));
            dt.Columns.AddRange(new DataColumn[]{ new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskId")),new DataColumn(ResourceHelper.FindKey("PlateNo")),
                new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskType")), new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskStatus")),
                new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskCreateTime")), new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskLevel")),
                new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskExecTime")), new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskEndTime")),
                new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskRetryCount")), new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskNotifyCount")) });
            for (var i = 0; i < Tasks.Count; i++)
            {
                var dr = dt.NewRow();
                dr[0] = Tasks[i].TaskId;
                // The plate column is filled with the device name.
                dr[1] = Tasks[i].DevName;
                dr[2] = Tasks[i].UpgradeType;
                dr[3] = Tasks[i].TaskStatusDesc;
                dr[4] = Tasks[i].TaskCreateTime;
                dr[5] = Tasks[i].UpGradeLevel;
                dr[6] = Tasks[i].TaskExecTime;
                dr[7] = Tasks[i].TaskEndTime;
                dr[8] = Tasks[i].RetryCount;
                dr[9] = Tasks[i].NotifyCount;
                dt.Rows.Add(dr);
            }

            // The file name is the table name followed by a fourteen-digit timestamp running from
            // year to second.
            var exportData = new ExportModel
            {
                FileName = $"{dt.TableName}{DateTime.Now:yyyyMMddHHmmss}",
                Data = dt
            };

            // Publishing hands the table to the ExportDataEvent subscriber, which performs the
            // actual export.
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportData);
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void OnSelectAll()
        {
            // Sets every row's flag but leaves IsCheckAll unchanged.
            foreach (var task in Tasks)
            {
                task.IsChecked = true;
            }
        }

        /// <summary>
        /// 取消全选
        /// </summary>
        private void OnUnselectAll()
        {
            foreach (var task in Tasks)
            {
                task.IsChecked = false;
            }
        }

        /// <summary>
        /// Loaded事件
        /// </summary>
        private void OnLoaded()
        {
            // Resetting the filter to All starts a search through the TaskStatus setter, but only
            // if the current filter differs from All.
            TaskStatus = OfflineUpgradeTaskStatusType.All;
            // The server is treated as old when the application version is below this fixed
            // threshold.
            IsOldServer = _appDataContext.AppVersion < 8210924;
        }

        /// <summary>
        /// Unloaded事件
        /// </summary>
        private void OnUnloaded()
        {
        }
    }
}
