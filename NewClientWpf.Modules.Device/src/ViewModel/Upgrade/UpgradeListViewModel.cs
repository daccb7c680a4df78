/*
 * Lists the offline upgrade files for one device and the upgrade tasks created from them, and lets
 * the user create, filter, export and delete those tasks. Files arrive asynchronously: GetFiles
 * asks the upgrade BLL for a query, and each result comes back through UpgradeListEvent to
 * GetUpgradeListFile, which turns a native file struct into an OfflineUpgradeFile row. Tasks come
 * through the NetApi JSON download: OnSearch opens a handle, registers OnFunDownJsonCb and sends a
 * request for _fileId, and the callback fills _taskCache and UpgradeTasks and computes summary
 * counts. Task creation and deletion call native functions with delegates whose callbacks report
 * back and refresh the list through OnSearch, while bound state is changed on the UI thread
 * through DispatcherHelper.
 */
using CommonServiceLocator;
using Newtonsoft.Json;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.Model.OfflineUpgrade;
using NewClientWpf.Modules.Device.MyWindow;
using NewClientWpf.Modules.Device.MyWindow.Upgrade;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media.Media3D;
using System.IO;

namespace NewClientWpf.Modules.Device.ViewModel.Upgrade
{
    public class UpgradeListViewModel : ObservableBase
    {
        /// <summary>
        /// Device this list was opened for; it is the default selection in the device picker and
        /// the target of single-device tasks.
        /// </summary>
        private string DevId;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Both BLL and upgradeBLL are filled from UpgradeBLL.GetInstance(); BLL handles file
        /// queries and deletion, upgradeBLL receives single-device tasks.
        /// </summary>
        private NewClientWpf.Modules.Device.MyWindow.UpgradeBLL BLL;
        /// <summary>
        /// File whose tasks OnSearch requests; ShowTask sets it from the selected file row, and it
        /// stays 0 until then.
        /// </summary>
        private int _fileId;
        
        /// <summary>
        /// Kept in a field because native code holds only an unmanaged pointer to the delegate, and
        /// a delegate with no managed reference can be garbage-collected while the download is
        /// still calling it.
        /// </summary>
        private NewClientWpf.Apis.NetApi.FUNDownJsonCB _funDownJsonCb;
        /// <summary>
        /// Created once in DoBatchDelTask and reused for every delete request, for the same
        /// lifetime reason as _funDownJsonCb.
        /// </summary>
        private NewClientWpf.Apis.NetApi.FUNDownDataCB _funDownDataCbDel;
        /// <summary>
        /// Native handle of the task-list JSON download; 0 means no download is open, and
        /// ReleaseDownJsonInfo closes it and sets it back to 0.
        /// </summary>
        private int _taskListHandle;
        /// <summary>
        /// Filled through a ref argument by NETCLIENT_MCDelDevOflByTaskIDs.
        /// </summary>
        private int _delTaskHandle;
        /// <summary>
        /// Last task struct built; OnUpgradeDev and UpgradeResult each replace it with a fresh one.
        /// </summary>
        GPSDevOflTask_S task;
        private readonly UpgradeBLL upgradeBLL;
        /// <summary>
        /// File chosen by OnUpgradeDev or OnSelectDevToUpgrade; UpgradeResult reads it for result
        /// code 3, so it must be set before that event arrives.
        /// </summary>
        private OfflineUpgradeFile selFile;
        /// <summary>
        /// Init runs first and starts the file query; InitCount then sets the counters and picks
        /// the layout for the current server version.
        /// </summary>
        public UpgradeListViewModel(string devId)
        {
            DevId = devId;
            this.upgradeBLL = UpgradeBLL.GetInstance();
            Init();
            InitCount();
        }
       
 
        /// <summary>
        /// Full, unfiltered task list from the last download; OnFilterTask rebuilds UpgradeTasks
        /// from it, so changing a filter needs no new request.
        /// </summary>
        private readonly List<UpgradeTaskInfoViewModel> _taskCache = new List<UpgradeTaskInfoViewModel>();
        /// <summary>
        /// Visible, possibly filtered task list; OnExport, OnSelectAll and OnBatchDelTask all work
        /// on this list rather than on the cache.
        /// </summary>
        public ObservableCollection<UpgradeTaskInfoViewModel> UpgradeTasks { get; set; }
        /// <summary>
        /// Cleared by GetFiles and filled one entry at a time by GetUpgradeListFile; Index refers
        /// to a position in it.
        /// </summary>
        public ObservableCollection<NewClientWpf.Modules.Device.Model.OfflineUpgrade.OfflineUpgradeFile> files { get; set; }
        /// <summary>
        /// Running row number given to each new file; GetFiles resets it to 1 so every reload
        /// numbers from 1.
        /// </summary>
        private int _num = 1;

        /// <summary>
        /// InitCount sets this to 400 on servers at or above version 8210924 and to 0 below it.
        /// </summary>
        private double _WinHeight = 400;
        public double WinHeight
        {
            get { return _WinHeight; }
            set
            {
                this.Set(() => this.WinHeight, ref this._WinHeight, value);
            }
        }
       
        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                this.Set(() => this.IsBusy, ref this._isBusy, value);
            }
        }
        /// <summary>
        /// OnFilterTask tests IsAll, IsUpgrading, IsUpgradeComplete, IsUpgradeFailed and
        /// IsUpgradeNotCompleted in that order and uses the first one that is true; OnSearch sets
        /// IsAll back to true.
        /// </summary>
        private bool _IsAlly = true;
        public bool IsAll
        {
            get { return _IsAlly; }
            set
            {
                this.Set(() => this.IsAll, ref this._IsAlly, value);
            }
        }
        private bool _IsUpgrading = false;
        public bool IsUpgrading
        {
            get { return _IsUpgrading; }
            set
            {
                this.Set(() => this.IsUpgrading, ref this._IsUpgrading, value);
            }
        }

        private bool _IsUpgradeComplete;
        public bool IsUpgradeComplete
        {
            get { return _IsUpgradeComplete; }
            set
            {
                this.Set(() => this.IsUpgradeComplete, ref this._IsUpgradeComplete, value);
            }
        }

        private bool _IsUpgradeFailed;
        public bool IsUpgradeFailed
        {
            get { return _IsUpgradeFailed; }
            set
            {
                this.Set(() => this.IsUpgradeFailed, ref this._IsUpgradeFailed, value);
            }
        }

        private bool _IsUpgradeNotCompleted;
        public bool IsUpgradeNotCompleted
        {
            get { return _IsUpgradeNotCompleted; }
            set
            {
                this.Set(() => this.IsUpgradeNotCompleted, ref this._IsUpgradeNotCompleted, value);
            }
        }
   
        /// <summary>
        /// Selected row in files; Init sets it to -1, and ShowTask does nothing while it is
        /// negative.
        /// </summary>
        private int _index;
        public int Index
        {
            get { return _index; }
            set
            {
                this.Set(() => this.Index, ref this._index, value);
            }
        }

        /// <summary>
        /// BeginTime and EndTime bound the file query; GetFiles refuses to run when BeginTime is
        /// later than EndTime.
        /// </summary>
        private DateTime _beginTime;
        public DateTime BeginTime
        {
            get { return _beginTime; }
            set
            {
                this.Set(() => this.BeginTime, ref this._beginTime, value);
            }
        }

        private DateTime _endTime;
        public DateTime EndTime
        {
            get { return _endTime; }
            set
            {
                this.Set(() => this.EndTime, ref this._endTime, value);
            }
        }

        /// <summary>
        /// Version filter passed to the file query; InitProperty empties it.
        /// </summary>
        private string _versionName;
        public string VersionName
        {
            get { return _versionName; }
            set
            {
                this.Set(() => this.VersionName, ref this._versionName, value);
            }
        }

        /// <summary>
        /// Device-name filter for OnFilterTask; when it is not empty it replaces the status filters
        /// completely.
        /// </summary>
        private string _filterDevName;
        public string FilterDevName
        {
            get { return _filterDevName; }
            set
            {
                this.Set(() => this.FilterDevName, ref this._filterDevName, value);
            }
        }
        private bool _IsOldServer = true;
        public bool IsOldServer
        {
            get { return _IsOldServer; }
            set
            {
                this.Set(() => this.IsOldServer, ref this._IsOldServer, value);
            }
        }
        /// <summary>
        /// SupportDeleteTask and SupportTaskList keep their default of true; nothing in this class
        /// changes them.
        /// </summary>
        private bool _supportDeleteTask = true;
        public bool SupportDeleteTask
        {
            get { return _supportDeleteTask; }
            set { Set(() => SupportDeleteTask, ref _supportDeleteTask, value); }
        }

        private bool _supportTaskList = true;
        public bool SupportTaskList
        {
            get { return _supportTaskList; }
            set { Set(() => SupportTaskList, ref _supportTaskList, value); }
        }
        /// <summary>
        /// Every JSON callback delegate registered in OnSearch is appended here, so it stays
        /// reachable even after ReleaseDownJsonInfo clears _funDownJsonCb; nothing in this class
        /// removes entries.
        /// </summary>
        private List<NewClientWpf.Apis.NetApi.FUNDownJsonCB> lsFunDown = new List<NewClientWpf.Apis.NetApi.FUNDownJsonCB>();
        

        /// <summary>
        /// Gates ShowTask; InitCount sets it to false on servers below version 8210924, so the task
        /// list is never loaded there.
        /// </summary>
        private bool _ShowTaskList = true;
        public bool ShowTaskList
        {
            get { return _ShowTaskList; }
            set
            {
                this.Set(() => this.ShowTaskList, ref this._ShowTaskList, value);
            }
            
        }

        /// <summary>
        /// TaskCount and the three strings after it summarise the visible tasks; OnFunDownJsonCb
        /// fills them and InitCount resets them to 0 and "0%".
        /// </summary>
        private int _TaskCount;
        public int TaskCount
        {
            get { return _TaskCount; }
            set
            {
                this.Set(() => this.TaskCount, ref this._TaskCount, value);
            }
        }

        /// <summary>
        /// Formatted as count followed by a truncated percentage, for example "3 (42%)".
        /// </summary>
        private string _TaskComplete;
        public string TaskComplete
        {
            get { return _TaskComplete; }
            set
            {
                this.Set(() => this.TaskComplete, ref this._TaskComplete, value);
            }
        }

        private string _TaskUpgrading;
        public string TaskUpgrading
        {
            get { return _TaskUpgrading; }
            set
            {
                this.Set(() => this.TaskUpgrading, ref this._TaskUpgrading, value);
            }
        }

        private string _TaskNotComplete;
        public string TaskNotComplete
        {
            get { return _TaskNotComplete; }
            set
            {
                this.Set(() => this.TaskNotComplete, ref this._TaskNotComplete, value);
            }
        }

        #region Command

        /// <summary>
        /// The commands are created once in InitCmd, each bound to one handler method of this
        /// class.
        /// </summary>
        public DelegateCommand GetFileCommand { set; get; }
        public DelegateCommand<OfflineUpgradeFile> DelFileCommand { set; get; }
        public DelegateCommand SelectFileCommand { set; get; }
        public DelegateCommand<OfflineUpgradeFile> SelectDevCommand { set; get; }
        public DelegateCommand SearchCommand { private set; get; }
        public DelegateCommand FilterTaskCommand { private set; get; }
        public DelegateCommand<UpgradeTaskInfoViewModel> DelTaskCommand { private set; get; }
        public DelegateCommand BatchDelTaskCommand { private set; get; }
        public DelegateCommand SelectAllCommand { private set; get; }
        public DelegateCommand UnselectAllCommand { private set; get; }
        public DelegateCommand ShowTaskCommand { private set; get; }
        public DelegateCommand ExportCommand { private set; get; }
        public DelegateCommand<OfflineUpgradeFile> SelectDevToUpgradeCommand { private set; get; }
        public DelegateCommand<OfflineUpgradeFile> UpgradeDevCommand { private set; get; }

        /// <summary>
        /// _eventAggregator must be assigned before InitCmd and Subscribe use it, and files must
        /// exist before GetFiles clears it.
        /// </summary>
        private void Init()
        {
            BLL = UpgradeBLL.GetInstance();
            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            files = new ObservableCollection<OfflineUpgradeFile>();
            _eventAggregator.GetEvent<UpgradeListRefreshEvent>().Subscribe(e => { });
            UpgradeTasks = new ObservableCollection<UpgradeTaskInfoViewModel>();
            InitCmd();
            Subscribe();
            Index = -1;
            InitProperty();
            GetFiles();
        }

        /// <summary>
        /// Resets the query to a week-long window: on a Wednesday afternoon BeginTime becomes the
        /// previous Wednesday at midnight and EndTime becomes today at 23:59:59.
        /// </summary>
        private void InitProperty()
        {
            DateTime now = DateTime.Now;
            now = now.AddDays(-7d);
            // Formatting with a fixed clock time and parsing it back cuts off the time of day; the
            // parse goes through Convert.ToDateTime with the current culture.
            BeginTime = Convert.ToDateTime(now.ToString("yyyy-MM-dd 00:00:00"));
            EndTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:59:59"));
            VersionName = "";
        }
       
        #endregion

        /// <summary>
        /// Zeroes, in place, every byte after the first zero byte so that decoding a fixed-size
        /// native string buffer yields no leftover bytes after its terminator; for example {0x41,
        /// 0x00, 0x42} becomes {0x41, 0x00, 0x00}. An array with no zero byte is left unchanged,
        /// and an empty array does nothing.
        /// </summary>
        public void ByteArrayFormat(byte[] byteArray)
        {
            bool flag = false;
            for (int i = 0; i < byteArray.Length; i++)
            {
                if (flag)
                {
                    byteArray[i] = 0;
                }
                if (byteArray[i] == 0)
                {
                    flag = true;
                }
            }
        }

        #region 方法

        private void InitCmd()
        {
            GetFileCommand = new DelegateCommand(GetFiles);
            DelFileCommand = new DelegateCommand<OfflineUpgradeFile>(DeleteFile);
            SelectFileCommand = new DelegateCommand(() => { });
            SearchCommand = new DelegateCommand(OnSearch);
            SelectDevCommand = new DelegateCommand<OfflineUpgradeFile>(OnSelectDev);
            FilterTaskCommand = new DelegateCommand(OnFilterTask);
            DelTaskCommand = new DelegateCommand<UpgradeTaskInfoViewModel>(OnDeleteTask);
            BatchDelTaskCommand = new DelegateCommand(OnBatchDelTask);
            SelectAllCommand = new DelegateCommand(OnSelectAll);
            UnselectAllCommand = new DelegateCommand(OnUnselectAll);
            ShowTaskCommand = new DelegateCommand(ShowTask);
            ExportCommand = new DelegateCommand(OnExport);
            UpgradeDevCommand = new DelegateCommand<OfflineUpgradeFile>(OnUpgradeDev);
            SelectDevToUpgradeCommand = new DelegateCommand<OfflineUpgradeFile>(OnSelectDevToUpgrade);
        }
        
        /// <summary>
        /// Only asks for confirmation; the file is deleted through BLL.DelUpgradeFile only when the
        /// user confirms the popup.
        /// </summary>
        private void DeleteFile(NewClientWpf.Modules.Device.Model.OfflineUpgrade.OfflineUpgradeFile file)
        {
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
            {
                Vm = new SimplePopupDialogViewModel()
                {
                    Title = ResourceHelper.FindKey("OffListDelFile"),
                    Message = ResourceHelper.FindKey("OffListConfirmDelFile") + " " + file.FileName,
                    ConfirmCommand = new DelegateCommand(() => {
                        if (file != null)
                        {
                            BLL.DelUpgradeFile(file.FileID);
                        }

                    })
                },
                WindowType = CommonDef.PopupType.Window
            });
        }

        /// <summary>
        /// Builds a single-device task for DevId and hands it to upgradeBLL, addressing the device
        /// by RelatedDevId when set and by DevID otherwise.
        /// </summary>
        private void OnUpgradeDev(OfflineUpgradeFile file)
        {
            selFile = file;
            var dev = DeviceManager.Instance.GetDevice(DevId);
            string strid = dev.RelatedDevId;
            if (string.IsNullOrEmpty(strid))
            {
                strid = dev.DevID;
            }
            task = new GPSDevOflTask_S();
            // int.Parse throws on a non-numeric FileID; rows built by GetUpgradeListFile take
            // FileID from a numeric nID.
            task.nFileID = int.Parse(file.FileID);
            task.nFileType = file.FileType;
            // The ID goes into a zero-filled 40-byte buffer; Array.Copy throws when the UTF-8 form
            // is longer than 40 bytes, and a shorter ID leaves zero bytes after it.
            task.szDevIDNO = new byte[40];       
            byte[] b = Encoding.UTF8.GetBytes(strid);
            Array.Copy(b, task.szDevIDNO, b.Length);
            // Allocated so the struct's reserve array is not null when the task is passed on.
            task.szReserve = new byte[32];
            upgradeBLL.SetUpgradeTask(task);

        }
  
        /// <summary>
        /// Opens the device picker with DevId preselected; the task-level choice is shown only for
        /// server version 8210924 or later, and CallbackEx receives the picked nodes and the chosen
        /// level.
        /// </summary>
        private void OnSelectDevToUpgrade(OfflineUpgradeFile file)
        {
            selFile = file;
            this._eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true,
                ShowChannels = false,
                DefSelectDev=DevId,//$add 2019-5-27 是否默认一键升级的设备
                ShowTaskLevel = AppHelper.Instance.GetSvrVersion() >= 8210924,
                CallbackEx = (p,level) =>
                {
                    // devs has one slot per picked node; a node whose device lookup returns null
                    // leaves its slot at the struct's default value.
                    var c = p.Count;
                    if (c > 0)
                    {
                        var devs = new GPSDeviceIDNO_S[c];

                        for (int i = 0; i < c; i++)
                        {
                            var dev = DeviceManager.Instance.GetDevice(p[i].NodeId);
                            if (dev != null)
                            {
                                string strid = dev.RelatedDevId;
                                if (string.IsNullOrEmpty(strid))
                                {
                                    strid = dev.DevID;
                                }
                                devs[i] = strid.ToUtf8DevId();
                            }
                        }
                        // Nothing is sent until the user confirms; the message shows the number of
                        // picked nodes, c.
                        this._eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
                        {
                            Vm = new SimplePopupDialogViewModel()
                            {
                                Title = ResourceHelper.FindKey("OffListConfirmAddTask"),
                                Message = string.Format("{0} {1} {2}", ResourceHelper.FindKey("OffListConfirmAddTask"),c,ResourceHelper.FindKey("OffListCount")),
                                ConfirmCommand = new DelegateCommand(() => {
                                    BatchSetTask(devs, (uint)c, Int32.Parse(file.FileID), file.FileType,level);
                                })
                            },
                            WindowType = CommonDef.PopupType.Window
                        });
                    }
                    else
                    {
                        // An empty selection only shows a tip and creates no task.
                        this.ShowTip(ResourceHelper.FindKey("TalkBack_NoDeviceSelected"));
                    }
                }
            });
        }

        /// <summary>
        /// Static, so it is shared by every instance; each callback passed to native code in
        /// BatchSetTask is added here to keep it reachable, and entries are never removed.
        /// </summary>
        private static List<NewClientWpf.Apis.NetApi.FUNDownDataCB> lsfUNMsgCBPLSet;
        /// <summary>
        /// Chooses the native call by server version: from 8210924 on, the level is sent as well;
        /// older servers get the call without a level. The outcome arrives later through
        /// MyFUNDownDataCBPLSet.
        /// </summary>
        public void BatchSetTask(GPSDeviceIDNO_S[] pDevice, uint nDevCount, int nFileID, int nFileType,int level)
        {
            if (lsfUNMsgCBPLSet == null)
            {
                lsfUNMsgCBPLSet = new List<NetApi.FUNDownDataCB>();
            }
            int nRet = 0;
            NewClientWpf.Apis.NetApi.FUNDownDataCB pClientRetUserPMSet = new NewClientWpf.Apis.NetApi.FUNDownDataCB(MyFUNDownDataCBPLSet);
            lsfUNMsgCBPLSet.Add(pClientRetUserPMSet);
            if (AppHelper.Instance.GetSvrVersion() >= 8210924)
            {
               
                NewClientWpf.Apis.NetApi.NETCLIENT_MCSetMulDevOflTaskAndLevel(pDevice, nDevCount, nFileID, nFileType,level, this.GetHandle(), pClientRetUserPMSet, ref nRet);
                CommonHelper.LogDebug("NETCLIENT_MCSetMulDevOflTaskAndLevel");
            }
            else
            {
                NewClientWpf.Apis.NetApi.NETCLIENT_MCSetMulDevOflTask(pDevice, nDevCount, nFileID, nFileType, this.GetHandle(), pClientRetUserPMSet, ref nRet);

            }
        }

        /// <summary>
        /// Only nType 1 shows the success tip and reloads the tasks through OnSearch; any other
        /// nType is ignored.
        /// </summary>
        public void MyFUNDownDataCBPLSet(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType == 1)
            {
                ShowTip(ResourceHelper.FindKey("BatchUpgradesSetSuccess"));

                OnSearch();
            }
        }
  

        /// <summary>
        /// Builds a ten-column DataTable from the visible tasks and hands it to the export handler
        /// while holding a lock on UpgradeTasks; an empty list only shows a tip.
        /// </summary>
        private void OnExport()
        {
            Monitor.Enter(UpgradeTasks);
            if (!UpgradeTasks.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }

            var dt = new DataTable(ResourceHelper.FindKey("OfflineUpgradeTaskTitle"));
            // Column order must match the row indexes 0 to 9 filled below; adding or moving a
            // column means changing both.
            dt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskId")),
                new DataColumn(ResourceHelper.FindKey("Jt808DevInfoPlateNumber")),
                new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskType")),
                new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskStatus")),
                new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskCreateTime")),
                new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskExecTime")),
                new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskEndTime")),
                //$add 8210910 升级等级 重试次数 缓存次数
                new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskLevel")),
                new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskRetryCount")),
                new DataColumn(ResourceHelper.FindKey("OfflineUpgradeTaskNotifyCount"))
            });
            for (var i = 0; i < UpgradeTasks.Count; i++)
            {
                var row = dt.NewRow();
                row[0] = UpgradeTasks[i].TaskId;
                row[1] = UpgradeTasks[i].DevName;
                row[2] = UpgradeTasks[i].UpgradeType;
                row[3] = UpgradeTasks[i].TaskStatus;
                row[4] = UpgradeTasks[i].TaskCreateTime;
                row[5] = UpgradeTasks[i].TaskExecTime;
                row[6] = UpgradeTasks[i].TaskEndTime;
                //$add 8210910 升级等级 重试次数 缓存次数
                row[7] = UpgradeTasks[i].UpGradeLevel;
                row[8] = UpgradeTasks[i].RetryCount;
                row[9] = UpgradeTasks[i].NotifyCount;
                dt.Rows.Add(row);
            }
            Monitor.Exit(UpgradeTasks);
            // File name is the table title followed by an underscore and a 14-digit timestamp, for
            // example "Title_" plus yyyyMMddHHmmss.
            var exportModel = new ExportModel { FileName = $"{dt.TableName}_{DateTime.Now:yyyyMMddHHmmss}", Data = dt };
            DispatcherHelper.CheckBeginInvokeOnUI(
                () => { _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportModel); });
        }

        #endregion

        #region Private

        /// <summary>
        /// Loads tasks for the selected file only when there are files, a row is selected and
        /// ShowTaskList is true; it stores the file's ID in _fileId and then calls OnSearch.
        /// </summary>
        private void ShowTask()
        {
            if (files == null || files.Count == 0)
                return;
            if (Index < 0)
                return;
            if (ShowTaskList)
            {
                var item = files[Index];
                _fileId = Convert.ToInt32(item.FileID);
                OnSearch();
            }
           
        }

        /// <summary>
        /// Checks only unfinished tasks that have a nonzero FileId; every other task keeps whatever
        /// check state it already had.
        /// </summary>
        private void OnSelectAll()
        {
            foreach (var task in UpgradeTasks)
            {
                if (!task.IsFinished && task.FileId != 0)
                {
                    task.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Clears the check on every visible task, with no filter.
        /// </summary>
        private void OnUnselectAll()
        {
            foreach (var task in UpgradeTasks)
            {
                task.IsChecked = false;
            }
        }

        /// <summary>
        /// Starts an asynchronous file query; results arrive through UpgradeListEvent in
        /// GetUpgradeListFile, which also clears IsBusy.
        /// </summary>
        private void GetFiles()
        {
            if (BeginTime.CompareTo(EndTime) > 0)
            {
                ShowTip(ResourceHelper.FindKey("OffListTimeError"));
                return;
            }
            IsBusy = true;
            _num = 1;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // The clear is queued on the UI thread, while _num is reset at once.
                files.Clear();
            });
           // Round-trips VersionName through the system default encoding, so any character that
           // encoding cannot represent is replaced before the string is decoded again as UTF-8.
           byte[] btmp = System.Text.Encoding.Convert(Encoding.Default, Encoding.UTF8, Encoding.Default.GetBytes(VersionName));
            BLL.GetUpGradeFiles(2, Encoding.UTF8.GetString(btmp), BeginTime, EndTime);
        }

        /// <summary>
        /// Handler for UpgradeListRefreshEvent; its argument is ignored, and it resets the time
        /// range and version filter before reloading.
        /// </summary>
        private void GetUploadFiles(int num)
        {
            InitProperty();
            GetFiles();
        }
       
        /// <summary>
        /// Unsubscribing the same method before subscribing keeps repeated calls from adding
        /// duplicate handlers; OfflineUpgradeSetEvent is subscribed without this step.
        /// </summary>
        private void Subscribe()
        {
            //列表刷新事件
            _eventAggregator.GetEvent<UpgradeListRefreshEvent>().Unsubscribe(GetUploadFiles);
            _eventAggregator.GetEvent<UpgradeListRefreshEvent>().Subscribe(GetUploadFiles);
            _eventAggregator.GetEvent<UpgradeListEvent>().Unsubscribe(GetUpgradeListFile);
            _eventAggregator.GetEvent<UpgradeListEvent>().Subscribe(GetUpgradeListFile);
            _eventAggregator.GetEvent<OfflineUpgradeSetEvent>().Subscribe(UpgradeResult);
           
        }

        /// <summary>
        /// Result of a single-device task set: 2 shows the failure tip, 3 rebuilds task from
        /// selFile with the current time as creation time and shows the success tip, and other
        /// values do nothing.
        /// </summary>
        private void UpgradeResult(int data)
        {
            switch (data)
            {
                case 2:
                    {
                        ShowTip(ResourceHelper.FindKey("BatchUpgradesSetFail"));
                    }
                    break;
                case 3:
                    {
                        task = new GPSDevOflTask_S();
                        // Throws when selFile is null, so code 3 must follow OnUpgradeDev or
                        // OnSelectDevToUpgrade.
                        task.nFileID = int.Parse(selFile.FileID);
                        task.nFileType = selFile.FileType;
                        task.szDevIDNO = new byte[40];
                        byte[] b = Encoding.UTF8.GetBytes(DevId);
                        Array.Copy(b, task.szDevIDNO, b.Length);
                        task.szReserve = new byte[32];
                        task.dtCreate = DtToSYSTEMTIME(DateTime.Now);
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            ShowTip(ResourceHelper.FindKey("BatchUpgradesSetSuccess"));
                        });

                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Copies each DateTime field into the Win32 SYSTEMTIME layout; DayOfWeek numbers Sunday as
        /// 0, as SYSTEMTIME does, so a Sunday gives wDayOfWeek 0.
        /// </summary>
        public SYSTEMTIME DtToSYSTEMTIME(System.DateTime dt)
        {
            SYSTEMTIME rst = new SYSTEMTIME();
            rst.wYear = (ushort)dt.Year;
            rst.wMonth = (ushort)dt.Month;
            rst.wDay = (ushort)dt.Day;
            rst.wHour = (ushort)dt.Hour;
            rst.wMinute = (ushort)dt.Minute;
            rst.wSecond = (ushort)dt.Second;
            rst.wMilliseconds = (ushort)dt.Millisecond;
            rst.wDayOfWeek = (ushort)dt.DayOfWeek;
            return rst;
        }
       
        /// <summary>
        /// Handles one file-query result: code 1 adds one file, 2 and 3 do nothing, 4 reloads both
        /// files and tasks, and 5 shows a failure tip; the busy flag is cleared for every code.
        /// </summary>
        private void GetUpgradeListFile(UpgradeListEventData data)
        {
            ShowBusyLoading(false);
            if (data.ResultCode == 1)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    var fileInfo = (GPSOflFileInfo_S)data.data;
                    OfflineUpgradeFile file = new OfflineUpgradeFile();
                    file.FileID = fileInfo.nID + "";
                    // A FileID already in the list is skipped before _num is incremented, so
                    // repeated deliveries neither duplicate rows nor skip numbers.
                    if (files.Any(f=>f.FileID.Equals(file.FileID)))
                    {
                        return;
                    }
                    file.FileType = fileInfo.FileInfo.nFileType;
                    // ByteArrayFormat changes the struct's byte array in place, then any remaining
                    // zero bytes are removed from the decoded text.
                    ByteArrayFormat(fileInfo.FileInfo.szFileName);
                    file.FileName = Encoding.UTF8.GetString(fileInfo.FileInfo.szFileName).Replace("\0", "");
                    ByteArrayFormat(fileInfo.FileInfo.szParam);
                    // szParam holds comma-separated fields; "V1,100" gives VersionName "V1" and
                    // VersionNum "100", and fewer than two fields means the file is not added even
                    // though its number was taken.
                    string[] content = Encoding.UTF8.GetString(fileInfo.FileInfo.szParam).Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
                    file.Number = _num++;
                    if (content.Count() >= 2)
                    {
                        file.VersionName = content[0].Replace("\0", "");
                        file.VersionNum = content[1].Replace("\0", "");
                        file.UploadTime = fileInfo.dtUploaded.ToDt().GetLongStr();
                        string type = string.Empty;
                        // A file type missing from this chain leaves UpgradeType empty.
                        if (fileInfo.FileInfo.nFileType == ConstDef.GPS_OLF_TYPE_UPGRADE_ANDROID_SYSTEM)
                        {
                            type = ResourceHelper.FindKey("OnlineUpgradeAnroid");
                        }
                        else if (fileInfo.FileInfo.nFileType == ConstDef.GPS_OLF_TYPE_UPGRADE_APK)
                        {
                            type = "APK";
                        }
                        else if (fileInfo.FileInfo.nFileType == ConstDef.GPS_OLF_TYPE_UPGRADE)
                        {
                            type = ResourceHelper.FindKey("OnlineUpgradeMainModule");
                        }
                        else if (fileInfo.FileInfo.nFileType == ConstDef.GPS_OLF_TYPE_UPGRADE_SCM)
                        {
                            type = ResourceHelper.FindKey("OnlineUpgradeMCUModule");
                        }
                        //$add 8210910 地图文件显示为 地图
                        else if (fileInfo.FileInfo.nFileType == ConstDef.GPS_OLF_TYPE_UPGRADE_MAPFILE)
                        {
                            type = ResourceHelper.FindKey("OnlineUpgradeMapFile");
                        }
                        //$add 8212845 AI模块显示为 AI模块
                        else if (fileInfo.FileInfo.nFileType == ConstDef.GPS_OLF_TYPE_UPGRADE_AIMODULE)
                        {
                            type = ResourceHelper.FindKey("OnlineUpgradeAIModul");
                        }
                        file.UpgradeType = type;
                        //$add 8212845改文件格式不要显示在列表
                        if(file.FileType!=ConstDef.GPS_OLF_TYPE_DEV_CONF)
                        files.Add(file);
                    }
                });
            }
            else if (data.ResultCode == 3 || data.ResultCode == 2)
            {

            }

            else if (data.ResultCode == 4)
            {
                // Code 4 reloads both lists: files with the current filters and tasks for the
                // current _fileId.
                GetFiles();
                OnSearch();
            }
            else if (data.ResultCode == 5)
            {
                ShowTip(ResourceHelper.FindKey("BatchUpgradesListGetFail"));
            }
        }

        /// <summary>
        /// Publishes directly without dispatching; the tip handler receives it on the calling
        /// thread.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message

            });
        }
         
        /// <summary>
        /// ShowDialog is modal, so this command does not return until the version window is closed.
        /// </summary>
        private void OnSelectDev(OfflineUpgradeFile file)
        {
            var queryVersion = new QueryVersion(file);
            queryVersion.ShowDialog();
        }

        /// <summary>
        /// Reloads the task list for _fileId: it clears the lists, opens a JSON download, registers
        /// OnFunDownJsonCb, sends the request and starts it, and results arrive in the callback.
        /// </summary>
        private void OnSearch()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = true;
                // UpgradeTasks is cleared on the UI thread, but _taskCache is cleared at once on
                // the calling thread.
                UpgradeTasks.Clear();
                IsAll = true;
            });
            _taskCache.Clear();
            var ret = NetApi.NETCLIENT_JsonOpenDown(ref _taskListHandle, (int) NetApi.DOWNTYPE.DOWN_JSON_14002,
                (int) NetApi.WEBCLIENT_REQJSON_TYPE.WEBCLIENT_REQTASKLIST, 109);
            // A nonzero ret means no handle was opened, so only the busy flag is cleared.
            if (ret == 0)
            {
                if (this._funDownJsonCb == null)
                {
                    this._funDownJsonCb = new NetApi.FUNDownJsonCB(OnFunDownJsonCb);
                }
                // Every registration is kept in lsFunDown, so a delegate stays referenced after
                // ReleaseDownJsonInfo clears the field.
                lsFunDown.Add(this._funDownJsonCb);
                NetApi.NETCLIENT_JsonRegDownExCB(_taskListHandle, this.GetHandle(), _funDownJsonCb);
                var TaskListRequest = new TaskListJsonRequest {FileId = _fileId};
                var strJson = JsonConvert.SerializeObject(TaskListRequest);
                NetApi.NETCLIENT_JsonSetDownReq(_taskListHandle, strJson, strJson.Length);
                int result = NetApi.NETCLIENT_JsonStartDown(_taskListHandle);
                // When the start fails, the handle is closed at once and no callback is expected.
                if (result != 0)
                {
                    ReleaseDownJsonInfo();
                }
            }
            else
            {
                ShowBusyLoading(false);
            }
        }

        /// <summary>
        /// Rebuilds UpgradeTasks from _taskCache; with a name filter only the case-sensitive name
        /// match counts, otherwise the first true status flag picks the tasks, and with all flags
        /// false the list ends up empty.
        /// </summary>
        private void OnFilterTask()
        {
            UpgradeTasks.Clear();
            if (FilterDevName.IsNullOrEmpty())
            {
                foreach (var task in _taskCache)
                {
                    if (IsAll)
                    {
                        UpgradeTasks.Add(task);
                    }
                    else if (IsUpgrading)
                    {
                        if (task.iTaskStatus == ConstDef.GPS_DEV_FILE_TASK_STATUS_ING)
                        {
                            UpgradeTasks.Add(task);
                        }
                    }
                    else if (IsUpgradeComplete)
                    {
                        if (task.iTaskStatus == ConstDef.GPS_DEV_FILE_TASK_STATUS_SUCCESS)
                        {
                            UpgradeTasks.Add(task);
                        }
                    }
                    else if (IsUpgradeFailed)
                    {
                        // "Failed" means any status other than created, succeeded or in progress.
                        if (task.iTaskStatus != ConstDef.GPS_DEV_FILE_TASK_STATUS_CREATE && task.iTaskStatus != ConstDef.GPS_DEV_FILE_TASK_STATUS_SUCCESS && task.iTaskStatus != ConstDef.GPS_DEV_FILE_TASK_STATUS_ING)
                        {
                            UpgradeTasks.Add(task);
                        }
                    }
                    else if (IsUpgradeNotCompleted)
                    {
                        // Not completed includes both in-progress and failed tasks.
                        if (task.iTaskStatus != ConstDef.GPS_DEV_FILE_TASK_STATUS_SUCCESS)
                        {
                            UpgradeTasks.Add(task);
                        }
                    }
                }
            }
            else
            {
                foreach (var task in _taskCache.Where(t => t.DevName.Contains(FilterDevName.Trim())))
                {
                    UpgradeTasks.Add(task);
                }
            }
        }

        /// <summary>
        /// Deletes one task after confirmation by sending its ID alone as the ID list.
        /// </summary>
        private void OnDeleteTask(UpgradeTaskInfoViewModel task)
        {
            if (task == null)
                return;
            this._eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
            {
                Vm = new SimplePopupDialogViewModel()
                {
                    Title = ResourceHelper.FindKey("OffListDelTask"),
                    Message = ResourceHelper.FindKey("OffListConfirmDelTask") + " " + task.UpgradeType+" "+task.DevName,
                    ConfirmCommand = new DelegateCommand(() => DoBatchDelTask(task.TaskId.ToString())) 
                },
                WindowType = CommonDef.PopupType.Window
            });
        }

        /// <summary>
        /// Takes a snapshot of the checked tasks before showing the popup, so checks changed while
        /// it is open do not affect what is deleted.
        /// </summary>
        private void OnBatchDelTask()
        {
            var checkTasks = UpgradeTasks.Where(t => t.IsChecked).ToList();
            if (!checkTasks.Any())
            {
                ShowTip(ResourceHelper.FindKey("OfflineBatchDelTaskTip"));
                return;
            }
            this._eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
            {
                Vm = new SimplePopupDialogViewModel()
                {
                    Title = ResourceHelper.FindKey("OffListDelTask"),
                    Message = string.Format("{0} {1} {2}",ResourceHelper.FindKey("OffListConfirmDelTask"),checkTasks.Count,ResourceHelper.FindKey("OffListCount")),
                    ConfirmCommand = new DelegateCommand(() =>
                    {
                        var ids = new List<int>();
                        foreach (var task in checkTasks)
                        {
                            ids.Add(task.TaskId);
                        }
                        // IDs are joined with commas, for example tasks 5, 9 and 12 become
                        // "5,9,12".
                        var taskIds = string.Join(",", ids);
                        DoBatchDelTask(taskIds);
                    })
                },
                WindowType = CommonDef.PopupType.Window
            });
        }

        /// <summary>
        /// A nonzero return is an immediate failure; otherwise the result arrives later through
        /// OnFunDownDataCbDel.
        /// </summary>
        private void DoBatchDelTask(string taskIds)
        {
            if (this._funDownDataCbDel == null)
                _funDownDataCbDel = new NewClientWpf.Apis.NetApi.FUNDownDataCB(OnFunDownDataCbDel);
            var ret = NewClientWpf.Apis.NetApi.NETCLIENT_MCDelDevOflByTaskIDs(taskIds, this.GetHandle(), _funDownDataCbDel, ref _delTaskHandle);
            if (ret != 0)
            {
                ShowTip(ResourceHelper.FindKey("OfflineDelTaskFail"));
            }
        }

        /// <summary>
        /// An error shows the failure tip, progress is ignored, and completion shows the success
        /// tip and reloads the tasks.
        /// </summary>
        private void OnFunDownDataCbDel(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType == NetApi.OFFLINE_TASK_MSG_CB_TYPE_ERR)
            {
                ShowTip(ResourceHelper.FindKey("OfflineDelTaskFail"));
            }
            else if (nType == NetApi.OFFLINE_TASK_MSG_CB_TYPE_PROGRESS)
            {
                
            }
            else if (nType == NetApi.OFFLINE_TASK_MSG_CB_TYPE_COMPLETE)
            {
                ShowTip(ResourceHelper.FindKey("OfflineDelTaskSuccess"));
                OnSearch();
            }
        }

        /// <summary>
        /// Handles the task-list download: a JSON object message is parsed into tasks, while
        /// timeout and error messages close the handle and clear the busy flag.
        /// </summary>
        private void OnFunDownJsonCb(int nType, IntPtr pData, int nDatalen, IntPtr pUsr)
        {
            if (nType == (int)NetApi.DOWNTYPE.DOWN_JSON_OBJ)
            {
                var jsonBody = CommonHelper.GetStringFromBytes(CommonHelper.ReadBytesFromPtr(pData, nDatalen));
                TaskListObjDataModel taskLists;
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonBody)))
                {
                    // DataContractJsonSerializer maps the body onto TaskListObjDataModel; the
                    // null-conditional chain below skips the loop when the data or task list is
                    // missing.
                    taskLists = (TaskListObjDataModel)new DataContractJsonSerializer(typeof(TaskListObjDataModel)).ReadObject(stream);
                }

                var levelDes = ResourceHelper.FindKey("OfflineUpgradeTaskLevelDes");
                taskLists?.Data?.Tasks?.ForEach(t =>
                {
                    var dev = DeviceManager.Instance.GetDevice(t.DevId);
                    // Tasks for devices that DeviceManager does not know are dropped from both the
                    // cache and the visible list.
                    if (dev.IsNull())
                    {
                        return;
                    }

                    var task = new UpgradeTaskInfoViewModel()
                    {
                        TaskId = t.TaskId,
                        DevId = t.DevId,
                        DevName = dev?.DevName,
                        FileId = t.FileId,
                        FileType = t.FileType,
                        UpgradeType = CommonHelper.GetFileTypeDesc(t.FileType),
                        TaskCreateTime = t.TaskCreateTime.IsNullOrEmpty() ? string.Empty : t.TaskCreateTime,
                        TaskExecTime = t.TaskExecTime.IsNullOrEmpty() || t.TaskExecTime.Contains("1970-01-01") ? string.Empty : t.TaskExecTime
                    };
                    var endTime = t.TaskEndTime.ToDateTime();
                    // An end time that parses to ConstDef.INVALID_TIME is shown as blank.
                    task.TaskEndTime = endTime.Equals(ConstDef.INVALID_TIME) ? string.Empty : t.TaskEndTime;
                    task.TaskStatus = CommonHelper.GetTaskStatusDesc(t.TaskStatus);
                    task.iTaskStatus = t.TaskStatus;
                    task.RetryCount = t.RetryCount;
                    task.NotifyCount = t.NotifyCount;
                    //$add 升级等级 重试次数 缓存次数
                    task.UpGradeLevel = levelDes + (t.UpGradeLevel + 1).ToString();

                    // Only created and in-progress tasks count as unfinished; OnSelectAll checks
                    // just these.
                    task.IsFinished = t.TaskStatus == ConstDef.GPS_DEV_FILE_TASK_STATUS_CREATE ||
                                      t.TaskStatus == ConstDef.GPS_DEV_FILE_TASK_STATUS_ING
                        ? false
                        : true;

                    // A task with ID 0 shows no level.
                    if (task.TaskId == 0)
                    {
                        task.UpGradeLevel = string.Empty;
                    }
                    // The cache is filled on the callback's thread, while each visible add is
                    // dispatched to the UI thread.
                    _taskCache.Add(task);
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { UpgradeTasks.Add(task); });
                });

                // Dispatched after all the per-task adds, so the summary counts the full visible
                // list.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    TaskCount = UpgradeTasks.Count;
                    if (TaskCount > 0)
                    {
                        int TaskCompleteCount = UpgradeTasks.ToList().FindAll(
                            x => x.iTaskStatus == ConstDef.GPS_DEV_FILE_TASK_STATUS_SUCCESS).Count;
                        int TaskUpgradingCount = UpgradeTasks.ToList().FindAll(
                            x => x.iTaskStatus == ConstDef.GPS_DEV_FILE_TASK_STATUS_ING).Count;
                        int TaskNotCompleteCount = UpgradeTasks.ToList()
                            .FindAll(x => x.iTaskStatus != ConstDef.GPS_DEV_FILE_TASK_STATUS_SUCCESS).Count;
                        // Integer division truncates the percentage: 3 done out of 7 gives 3 * 100
                        // / 7 = 42, shown as "3 (42%)"; TaskCount is above 0 here, so the division
                        // cannot fail.
                        TaskComplete = string.Format(@"{0} ({1}%)", TaskCompleteCount,
                            TaskCompleteCount * 100 / TaskCount);
                        TaskUpgrading = string.Format(@"{0} ({1}%)", TaskUpgradingCount,
                            TaskUpgradingCount * 100 / TaskCount);
                        TaskNotComplete = string.Format(@"{0} ({1}%)", TaskNotCompleteCount,
                            TaskNotCompleteCount * 100 / TaskCount);
                    }
                    else
                    {
                        // An empty result resets the counters and also reapplies the
                        // server-version layout.
                        InitCount();
                    }
                });
            }
            else if (nType == (int)NetApi.DOWNTYPE.DOWN_JSON_TIMEOUT)
            {
                ReleaseDownJsonInfo();
                ShowBusyLoading(false);
            }
            else if (nType == (int)NetApi.DOWNTYPE.DOWN_JSON_ERR)
            {
                ReleaseDownJsonInfo();
                ShowBusyLoading(false);
            }
        }

        /// <summary>
        /// On servers at or above version 8210924 the task list is shown at height 400; below it
        /// the list is hidden with height 0. The counters are reset in both cases.
        /// </summary>
        private void InitCount()
        {
            if (AppHelper.Instance.GetSvrVersion() >= 8210924)
            {
                IsOldServer = false;
                ShowTaskList = true;
                WinHeight = 400;
            }
            else
            {
                IsOldServer = true;
                ShowTaskList = false;
                WinHeight = 0;
            }
            TaskCount = 0;
            TaskComplete = "0%";
            TaskUpgrading = "0%";
            TaskNotComplete = "0%";
        }

        /// <summary>
        /// Does nothing when no handle is open; otherwise it runs on the UI thread, where it clears
        /// the busy flag and unregisters the callback before stopping and closing the handle.
        /// </summary>
        private void ReleaseDownJsonInfo()
        {
            if (_taskListHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    NewClientWpf.Apis.NetApi.NETCLIENT_JsonRegDownCB(_taskListHandle, this.GetHandle(), null);
                    NewClientWpf.Apis.NetApi.NETCLIENT_JsonStopDown(_taskListHandle);
                    NewClientWpf.Apis.NetApi.NETCLIENT_JsonCloseDown(_taskListHandle);
                    // Zeroing the handle and clearing the delegate field lets the next OnSearch
                    // open a new download and create a fresh delegate.
                    _taskListHandle = 0;
                    _funDownJsonCb = null;
                });
            }
        }

        /// <summary>
        /// Marshals IsBusy onto the UI thread, so native callbacks can call it.
        /// </summary>
        private void ShowBusyLoading(bool show)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = show;
            });
        }
        #endregion

    }
}
