/*
 * Shows and manages the offline upgrade task of one device. The constructor reads the device's
 * online flag and wires commands and event subscriptions. After one second a background task asks
 * UpgradeBLL for the device's current task. All replies come back as Prism events:
 * OfflineUpgradeGetEvent code 1 stores the task and its file, and code 3 refreshes the fields and
 * button states. Set, delete and batch-set requests go out through UpgradeBLL or NetApi, and their
 * results return through OfflineUpgradeSetEvent, OfflineUpgradeDelEvent or a native callback.
 * selFile and hasTask are shared state between these handlers and the commands, which read
 * selFile.FileID.
 */
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.Model.OfflineUpgrade;
using NewClientWpf.Modules.Device.MyWindow;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// 脱机升级
    /// </summary>
    public class OfflineUpgradeViewModel : ObservableBase
    {
        /// <summary>
        /// 批量设置回调集合
        /// </summary>
        private static List<NetApi.FUNDownDataCB> lsfUNMsgCBPLSet;

        #region 变量

        //事件订阅器
        private readonly IEventAggregator _eventAggregator;
        //设备id
        private readonly string DevID;
        //设备是否在线
        private readonly int IsOnline;
        //脱机升级逻辑类
        private readonly UpgradeBLL upgradeBLL;
        //是否有文件任务
        bool hasTask = false;
        //选择的文件
        OfflineUpgradeFile selFile = null;
        //任务
        GPSDevOflTask_S task;
        #endregion

        #region 属性
        private string _title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        private bool _delTaskEnable;
        /// <summary>
        /// 是否能启用删除任务按钮
        /// </summary>
        public bool DelTaskEnable
        {
            get { return _delTaskEnable; }
            set { Set(() => DelTaskEnable, ref _delTaskEnable, value); }
        }

        private bool _setEnable;
        /// <summary>
        /// 是否启用设置按钮
        /// </summary>
        public bool SetEnable
        {
            get { return _setEnable; }
            set { Set(() => SetEnable, ref _setEnable, value); }
        }

        private bool _saveToOtherEnable;
        /// <summary>
        /// 是否启用保存到其他按钮
        /// </summary>
        public bool SaveToOtherEnable
        {
            get { return _saveToOtherEnable; }
            set { Set(() => SaveToOtherEnable, ref _saveToOtherEnable, value); }
        }

        private string _fileName;
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { Set(() => FileName, ref _fileName, value); }
        }

        private string _versionName;
        /// <summary>
        /// 版本名称
        /// </summary>
        public string VersionName
        {
            get { return _versionName; }
            set { Set(() => VersionName, ref _versionName, value); }
        }

        private string _versionNum;
        /// <summary>
        /// 版本号
        /// </summary>
        public string VersionNum
        {
            get { return _versionNum; }
            set { Set(() => VersionNum, ref _versionNum, value); }
        }

        private string _createTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreateTime
        {
            get { return _createTime; }
            set { Set(() => CreateTime, ref _createTime, value); }
        }
        #endregion

        #region 命令
        /// <summary>
        /// 保存到其他车辆命令
        /// </summary>
        public DelegateCommand SaveToOtherCommand { get; set; }
        /// <summary>
        /// 设置命令
        /// </summary>
        public DelegateCommand SetCommand { get; set; }
        /// <summary>
        /// 删除任务命令
        /// </summary>
        public DelegateCommand DelTaskCommand { get; set; }
        /// <summary>
        /// 刷新命令
        /// </summary>
        public DelegateCommand UpdateCommand { get; set; }
        #endregion

        public OfflineUpgradeViewModel(string devID)
        {
            DevID = devID;
            upgradeBLL = UpgradeBLL.GetInstance();
            // Precondition: the device must be in DeviceManager.Instance.Devices. Otherwise
            // deviceInfo is null and reading IOnline throws.
            var deviceInfo = DeviceManager.Instance.Devices.Where(v => v.DevID.Equals(DevID)).ElementAtOrDefault(0);
            // Only the value 1 is treated as online. It is read once here and enables
            // SaveToOtherEnable later.
            IsOnline = deviceInfo.IOnline;

            Title = DevID + "-" + ResourceHelper.FindKey("BatchUpgrades");

            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            // All three action buttons stay off until a query reply or a list selection turns them
            // on.
            DelTaskEnable = false;
            SetEnable = false;
            SaveToOtherEnable = false;

            Init();
        }

        private void Init()
        {
            InitCmd();
            Subscribe();

            // The query runs on a thread-pool task, so its reply events can arrive off the UI
            // thread. That is why the handlers below marshal property updates with
            // DispatcherHelper.
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(1000);
                upgradeBLL.GetOffLineUpgrade(DevID, 2);
            });
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        void InitCmd()
        {
            // Opens the device picker. Its callback builds one GPSDeviceIDNO_S per picked node and
            // batch-assigns the current selFile's ID and type to all of them. Picking no device
            // does nothing.
            SaveToOtherCommand = new DelegateCommand(() =>
            {
                _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
                {
                    IsSupportCheck = true,
                    ShowChannels=false,
                    Callback = p =>
                    {
                        int devCount = p.Count;
                        if (devCount > 0)
                        {
                            GPSDeviceIDNO_S[] devices = new GPSDeviceIDNO_S[devCount];
                            for (int i = 0; i < devCount; i++)
                            {
                                GPSDeviceIDNO_S temp = new GPSDeviceIDNO_S();
                                temp = p[i].NodeId.ToUtf8DevId();
                                devices[i] = temp;
                            }
                            // selFile must be set here, because FileID is parsed as int. FileID is
                            // stored as the decimal text of the file's nID.
                            BatchSetTask(devices, (uint)devCount, int.Parse(selFile.FileID), selFile.FileType);
                        }
                    }
                });
            });

            // Builds the task for this device only. The UTF-8 bytes of DevID must fit the 40-byte
            // szDevIDNO, or Array.Copy throws.
            SetCommand = new DelegateCommand(() =>
            {
                task = new GPSDevOflTask_S();
                task.nFileID = int.Parse(selFile.FileID);
                task.nFileType = selFile.FileType;
                task.szDevIDNO = new byte[40];
                var devidBytes = Encoding.UTF8.GetBytes(DevID);
                Array.Copy(devidBytes, task.szDevIDNO, devidBytes.Length);
                task.szReserve = new byte[32];

                upgradeBLL.SetUpgradeTask(task);
            });

            // Deletes this device's task. The count of 1 matches the one-element array, and
            // success is reported through OfflineUpgradeDelEvent with value 1.
            DelTaskCommand = new DelegateCommand(() =>
            {
                GPSDeviceIDNO_S[] pDevice = new GPSDeviceIDNO_S[1] { DevID.ToUtf8DevId() } ;
                upgradeBLL.DelUpgradeTask(pDevice, 1);
            });

            UpdateCommand = new DelegateCommand(() =>
            {
                // hasTask is reset before querying. If the reply has no code 1 message before code
                // 3, the code 3 handler treats the device as having no task and clears the view.
                hasTask = false;
                upgradeBLL.GetOffLineUpgrade(DevID, 2);
            });
        }

        /// <summary>
        /// 批量设置升级任务
        /// </summary>
        /// <param name="pDevice">目标设备</param>
        /// <param name="nDevCount">设备数量</param>
        /// <param name="nFileID">离线升级文件ID</param>
        /// <param name="nFileType">离线升级文件类型</param>
        public void BatchSetTask(GPSDeviceIDNO_S[] pDevice, uint nDevCount, int nFileID, int nFileType)
        {
            // The list is static and only grows in this class. Each delegate handed to native code
            // is kept referenced so it is not garbage-collected while native code may still call
            // it.
            if (lsfUNMsgCBPLSet == null)
            {
                lsfUNMsgCBPLSet = new List<NetApi.FUNDownDataCB>();
            }
            int nTaskID = 0;
            NetApi.FUNDownDataCB _funMsgCB = new NetApi.FUNDownDataCB(MyFUNDownDataCBPLSet);
            lsfUNMsgCBPLSet.Add(_funMsgCB);
            NetApi.NETCLIENT_MCSetMulDevOflTask(pDevice, nDevCount, nFileID, nFileType, this.GetHandle(), _funMsgCB, ref nTaskID);
        }

        /// <summary>
        /// Native callback for the batch set. Only nType 1 produces a popup, and every other type
        /// is ignored.
        /// </summary>
        public void MyFUNDownDataCBPLSet(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType == 1)
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                {
                    WindowType = PopupWindowType.Error,
                    Vm = new SimplePopupDialogViewModel
                    {
                        Title = ResourceHelper.FindKey("VideoSysTip"),
                        //批量设置成功
                        Message = ResourceHelper.FindKey("BatchUpgradesSetSuccess")
                    },
                });
            }
        }

        /// <summary>
        /// 订阅事件
        /// </summary>
        private void Subscribe()
        {
            // Code 1 carries the task and file, code 2 means the query failed, and code 3 updates
            // the UI from whatever code 1 stored.
            _eventAggregator.GetEvent<OfflineUpgradeGetEvent>().Subscribe(data =>
            {
                switch (data.ResultCode)
                {
                    case 1:
                        var res = (TaskAndFile)data.Data;
                        task = res.Task;
                        OfflineUpgradeFile offFile = new OfflineUpgradeFile();
                        offFile.FileID=res.File.nID+"";
                        offFile.FileType = res.File.FileInfo.nFileType;
                        offFile.FileName = Encoding.UTF8.GetString(res.File.FileInfo.szFileName);
                        // The fixed-size name buffer is zero-padded, so the text is cut at the
                        // first NUL, or kept whole if there is none.
                        offFile.FileName = offFile.FileName.Substring(0, offFile.FileName.IndexOf('\0') == -1 ? offFile.FileName.Length : offFile.FileName.IndexOf('\0'));
                        // szParam holds "name,number", the layout AddUpgradeFileViewModel packs.
                        // For example "fw.bin,1.0.2" followed by NULs splits into "fw.bin" and
                        // "1.0.2" plus NULs, and each part is then cut at its first NUL.
                        var strs = Encoding.UTF8.GetString(res.File.FileInfo.szParam).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        offFile.VersionName = strs[0].Substring(0, strs[0].IndexOf('\0') == -1 ? strs[0].Length : strs[0].IndexOf('\0'));
                        offFile.VersionNum = strs[1].Substring(0, strs[1].IndexOf('\0') == -1 ? strs[1].Length : strs[1].IndexOf('\0'));
                        offFile.UploadTime = res.File.dtUploaded.ToDt().GetLongStr();

                        selFile = offFile;
                        // Marks that a task exists, so the following code 3 message fills the
                        // fields instead of clearing them.
                        hasTask = true;
                        break;
                    case 2:
                        _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                        {
                            WindowType = PopupWindowType.Error,
                            Vm = new SimplePopupDialogViewModel
                            {
                                Title = ResourceHelper.FindKey("VideoSysTip"),
                                //获取脱机升级任务失败
                                Message = ResourceHelper.FindKey("BatchUpgradesGetFail")
                            },
                        });
                        break;
                    case 3:
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            if (hasTask)
                            {
                                // SetText copies name and versions from selFile, and the creation
                                // time comes from the file's upload time.
                                SetText();

                                CreateTime = selFile.UploadTime;
                                SetEnable = true;
                                if (IsOnline == 1)
                                {
                                    SaveToOtherEnable = true;
                                }
                                DelTaskEnable = true;
                            }
                            else
                            {
                                ClearText();
                                SetEnable = false;
                                SaveToOtherEnable = false;
                                DelTaskEnable = false;

                                selFile = null;
                                hasTask = false;
                            }
                        });
                        break;
                }
            });

            // Value 1 is a successful delete. The view and the shared selFile and hasTask state
            // are reset to "no task".
            _eventAggregator.GetEvent<OfflineUpgradeDelEvent>().Subscribe(data =>
            {
                if (data == 1)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        ClearText();
                        SetEnable = false;
                        SaveToOtherEnable = false;
                        DelTaskEnable = false;

                        selFile = null;
                        hasTask = false;
                    });
                }
            });

            // Value 2 is a set failure. Value 3 is a set success, and the task is rebuilt locally
            // from selFile and DevID because no task data comes with this event.
            _eventAggregator.GetEvent<OfflineUpgradeSetEvent>().Subscribe(data =>
            {
                switch (data)
                {
                    case 2:
                        _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                        {
                            WindowType = PopupWindowType.Error,
                            Vm = new SimplePopupDialogViewModel
                            {
                                Title = ResourceHelper.FindKey("VideoSysTip"),
                                //设置失败
                                Message = ResourceHelper.FindKey("BatchUpgradesSetFail")
                            },
                        });
                        break;
                    case 3:
                        task = new GPSDevOflTask_S();
                        task.nFileID = int.Parse(selFile.FileID);
                        task.nFileType = selFile.FileType;
                        task.szDevIDNO = new byte[40];
                        var devidBytes = Encoding.UTF8.GetBytes(DevID);
                        Array.Copy(devidBytes, task.szDevIDNO, devidBytes.Length);
                        task.szReserve = new byte[32];
                        // The creation time is the local clock at the moment the success arrives,
                        // not a value sent back by the device.
                        task.dtCreate = DtToSYSTEMTIME(DateTime.Now);

                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            CreateTime = task.dtCreate.ToDt().GetLongStr();

                            if (IsOnline == 1)
                            {
                                SaveToOtherEnable = true;
                            }
                            DelTaskEnable = true;
                        });
                        break;
                }
            });

            // The upgrade file list publishes the chosen file, or null. A file enables Set. Null
            // disables Set and SaveToOther but leaves DelTaskEnable as it was.
            _eventAggregator.GetEvent<UpgradeListSelectEvent>().Subscribe(data =>
            {
                // selFile is replaced at once on the publishing thread, while the UI fields are
                // updated later on the UI thread.
                selFile = (OfflineUpgradeFile)data;
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (selFile != null)
                    {
                        FileName = selFile.FileName;
                        VersionName = selFile.VersionName;
                        VersionNum = selFile.VersionNum;

                        SetEnable = true;

                    }
                    else
                    {
                        SetEnable = false;
                        SaveToOtherEnable = false;
                    }
                });
            });
        }
        /// <summary>
        /// Does nothing when selFile is null, leaving the previous text in place.
        /// </summary>
        private void SetText()
        {
            if (selFile != null)
            {
                FileName = selFile.FileName;
                VersionName = selFile.VersionName;
                VersionNum = selFile.VersionNum;
            }
        }
        /// <summary>
        /// CreateTime is cleared here too, unlike SetText, which leaves it to the caller.
        /// </summary>
        private void ClearText()
        {
            FileName = "";
            VersionName = "";
            VersionNum = "";
            CreateTime = "";
        }
        /// <summary>
        /// Field-by-field copy into a Win32 SYSTEMTIME. DayOfWeek counts Sunday as 0, the same as
        /// wDayOfWeek, so the cast needs no offset.
        /// </summary>
        public SYSTEMTIME DtToSYSTEMTIME(DateTime dt)
        {
            return new SYSTEMTIME
            {
                wYear = (ushort)dt.Year,
                wMonth = (ushort)dt.Month,
                wDay = (ushort)dt.Day,
                wHour = (ushort)dt.Hour,
                wMinute = (ushort)dt.Minute,
                wSecond = (ushort)dt.Second,
                wMilliseconds = (ushort)dt.Millisecond,
                wDayOfWeek = (ushort)dt.DayOfWeek
            };
        }
    }
}
