/*
 * Drives the window for one device's offline upgrade task: it shows the file currently queued for
 * the device and lets the user queue a selected file, delete the task, refresh it, or queue the
 * same file on other devices. Every request goes through UpgradeBLL or NetApi, and the outcome
 * comes back as Prism events handled in Subscribe. Those handlers update the shared fields
 * selFile, hasTask and task, and they set the bound properties on the UI thread. The constructor
 * registers the commands and subscriptions before it starts the first query, so no reply can
 * arrive before a handler exists.
 */
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.Model.OfflineUpgrade;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using NewClientWpf.Modules.Device.MyWindow;

namespace NewClientWpf.Modules.Device.ViewModel.Upgrade
{
    /// <summary>
    /// 离线升级viewModel
    /// </summary>
    public class OfflineUpgradeViewModel : ObservableBase
    {
        IEventAggregator _eventAggregator;
        /// <summary>
        /// The device ID passed to the constructor. The Set reply handler and the first query use
        /// it as is, while the commands prefer the device's RelatedDevId when one exists.
        /// </summary>
        string DevID;
        /// <summary>
        /// The device's IOnline value, read once in the constructor. Only a value of 1 enables
        /// sending the file to other devices.
        /// </summary>
        int IsOnline;

        /// <summary>
        /// Static, so it is shared by every instance and holds whatever the most recently built
        /// view model read from the permission check.
        /// </summary>
        public static bool IsChuanBiao { get; set; }

        
        UpgradeBLL upgradeBLL;

        /// <summary>
        /// Set by a reply with code 1 and reset by UpdateCommand. The code 3 reply reads it to
        /// decide whether a queued file exists.
        /// </summary>
        private bool hasTask;
        /// <summary>
        /// The file whose details are shown. It is either parsed from a query reply or chosen in
        /// the upgrade list, and the Set and send-to-other commands use its FileID and FileType.
        /// </summary>
        private OfflineUpgradeFile selFile;
        /// <summary>
        /// A local copy of the device's task, rebuilt after a successful Set.
        /// </summary>
        private GPSDevOflTask_S task;

        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                Set(() => Title, ref _title, value);
            }
        }

        /// <summary>
        /// 删除任务按钮是否可用
        /// </summary>
        private bool _delTaskEnable = false;
        public bool DelTaskEnable
        {
            get { return _delTaskEnable; }
            set
            {
                Set(() => DelTaskEnable, ref _delTaskEnable, value);
            }
        }

        /// <summary>
        /// 设置批处理按钮是否可用
        /// </summary>
        private bool _setEnable = false;
        public bool SetEnable
        {
            get { return _setEnable; }
            set
            {
                Set(() => SetEnable, ref _setEnable, value);
            }
        }

        /// <summary>
        /// 向其他设备发送按钮是否可用
        /// </summary>
        private bool _saveToOtherEnable = false;
        public bool SaveToOtherEnable
        {
            get { return _saveToOtherEnable; }
            set
            {
                Set(() => SaveToOtherEnable, ref _saveToOtherEnable, value);
            }
        }

        private string _fileName;
        public string FileName
        {
            get { return _fileName; }
            set
            {
                Set(() => FileName, ref _fileName, value);
            }
        }

        private string _versionName;
        public string VersionName
        {
            get { return _versionName; }
            set
            {
                Set(() => VersionName, ref _versionName, value);
            }
        }

        private string _versionNum;
        public string VersionNum
        {
            get { return _versionNum; }
            set
            {
                Set(() => VersionNum, ref _versionNum, value);
            }
        }

        private string _createTime;
        public string CreateTime
        {
            get { return _createTime; }
            set
            {
                Set(() => CreateTime, ref _createTime, value);
            }
        }

        public DelegateCommand SaveToOtherCommand { get; set; }
        public DelegateCommand SetCommand { get; set; }
        public DelegateCommand DelTaskCommand { get; set; }
        public DelegateCommand UpdateCommand { get; set; }

        /// <summary>
        /// Static, so the delegates passed to native code stay reachable across all instances and
        /// the garbage collector does not reclaim them while NetApi may still call them.
        /// </summary>
        static List<NetApi.FUNDownDataCB> lsfUNMsgCBPLSet;

        /// <summary>
        /// Query replies can arrive as code 1 (a task was found), code 2 (the query failed) or code
        /// 3 (the query is finished). Code 1 stores the data without touching the UI, and code 3
        /// then shows it or clears it, depending on hasTask.
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<OfflineUpgradeGetEvent>().Subscribe(data =>
            {
                var resultCode = data.ResultCode;
                switch (resultCode)
                {
                    case 1:
                        {
                            // Builds the display model from the native file record. The record's
                            // byte fields are truncated in place before they are decoded.
                            TaskAndFile taf = (TaskAndFile)data.Data;
                            task = taf.Task;
                            OfflineUpgradeFile file = new OfflineUpgradeFile();
                            file.FileID = taf.File.nID + "";
                            file.FileType = taf.File.FileInfo.nFileType;
                            // Zeroes everything after the first NUL byte, so leftover bytes past
                            // the terminator are not decoded into the name. Replace and Trim then
                            // remove the remaining NULs at the end.
                            ByteArrayFormat(taf.File.FileInfo.szFileName);
                            file.FileName = System.Text.Encoding.UTF8.GetString(taf.File.FileInfo.szFileName).Replace('\0', ' ').Trim();
                            file.UploadTime = taf.File.dtUploaded.ToDt().GetLongStr();
                            ByteArrayFormat(taf.File.FileInfo.szParam);
                            // szParam holds comma-separated values: the first is the version name
                            // and the optional second is the version number. For example "V2,1203"
                            // gives VersionName "V2" and VersionNum "1203". If there are no
                            // entries, both stay null.
                            var param = System.Text.Encoding.UTF8.GetString(taf.File.FileInfo.szParam).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            if (param != null && param.Length > 0 && param[0] != null)
                            {
                                file.VersionName = param[0].Replace('\0', ' ').Trim();
                                if (param.Length > 1)
                                {
                                    file.VersionNum = param[1].Replace('\0', ' ').Trim();
                                }
                                else
                                {
                                    // With no second parameter, the number is taken from the file
                                    // name: the text after the last '-' and before the first '.'
                                    // that follows it. For "fw-app-1203.bin", the last segment is
                                    // "1203.bin" and the result is "1203". A name without a '-' or
                                    // without a '.' leaves VersionNum null.
                                    if (file.FileName.Contains("-"))
                                    {
                                        var tstr = file.FileName.Split('-');
                                        var ttstr = tstr[tstr.Length - 1];

                                        if (ttstr.Contains('.'))
                                        {
                                            file.VersionNum = ttstr.Split('.')[0];
                                        }
                                    }
                                }
                            }
                            selFile = file;
                            hasTask = true;
                            break;
                        }
                    case 2:
                        {
                            ShowTip(ResourceHelper.FindKey("BatchUpgradesGetFail"));
                            break;
                        }
                    case 3:
                        {
                            // The rest of the work is posted to the UI dispatcher because these
                            // bound properties can change only there, and the reply may arrive on
                            // another thread.
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                if (hasTask)
                                {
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
                                    // No task was found, so the display and all three buttons are
                                    // reset, and the user is told there is no queued file.
                                    ClearText();
                                    SetEnable = false;
                                    SaveToOtherEnable = false;
                                    DelTaskEnable = false;
                                    selFile = null;
                                    hasTask = false;
                                    ShowTip(ResourceHelper.FindKey("BatchUpgradesNoLatestUpgradefile"));
                                }
                            });
                            break;
                        }
                    default:
                        break;
                }
            });

            // A reply of 1 means the delete succeeded, and the view is reset just as when no task
            // exists. Any other value only shows the failure tip.
            _eventAggregator.GetEvent<OfflineUpgradeDelEvent>().Subscribe(data =>
            {
                if (data == 1)
                {
                    ShowTip(ResourceHelper.FindKey("OfflineDelTaskSuccess"));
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
                else
                {
                    ShowTip(ResourceHelper.FindKey("OfflineDelTaskFail"));
                }
            }
            );

            // Replies to SetUpgradeTask: 3 is success, 2 is failure, and 1 and any other value are
            // ignored.
            _eventAggregator.GetEvent<OfflineUpgradeSetEvent>().Subscribe(data =>
            {
                switch (data)
                {
                    case 3:
                        {
                            // The local task copy is rebuilt from selFile, with the creation time
                            // set to now, because SetCommand's request carries no timestamp and
                            // only this copy supplies the time shown.
                            task = new GPSDevOflTask_S();
                            task.nFileID = int.Parse(selFile.FileID);
                            task.nFileType = selFile.FileType;
                            // The ID goes into a fixed 40-byte field, so DevID must encode to at
                            // most 40 UTF-8 bytes or Array.Copy throws. The unused bytes stay
                            // zero.
                            task.szDevIDNO = new byte[40];
                            byte[] d = System.Text.Encoding.UTF8.GetBytes(DevID);
                            Array.Copy(d, task.szDevIDNO, d.Length);
                            task.szReserve = new byte[32];
                            task.dtCreate = DtToSYSTEMTIME(DateTime.Now);
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {

                                CreateTime = task.dtCreate.ToDt().GetLongStr();
                                if (IsOnline == 1)
                                {
                                    SaveToOtherEnable = true;
                                }
                                DelTaskEnable = true;
                                ShowTip(ResourceHelper.FindKey("BatchUpgradesSetSuccess"));
                            });
                            break;
                        }
                    case 2:
                        {
                            ShowTip(ResourceHelper.FindKey("BatchUpgradesSetFail"));
                            break;
                        }
                    case 1:
                        {
                            break;
                        }
                    default:
                        break;
                }
            }
            );

            //选择
            _eventAggregator.GetEvent<UpgradeListSelectEvent>().Subscribe(data =>
            {
                // A null selection sets selFile to null and disables Set and Save-to-other, which
                // need a file.
                selFile = (OfflineUpgradeFile)data;
                // Selecting a file enables only Set. Delete and Save-to-other keep their current
                // state until a task exists.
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

        public OfflineUpgradeViewModel(string devID)
        {
            this.DevID = devID;
            upgradeBLL = UpgradeBLL.GetInstance();
            // Takes the first device whose DevID matches, reads its online flag, and builds the
            // title in the form "name(ID)-" followed by the localized label.
            var dev = DeviceManager.Instance.Devices.Where(v => v.DevID.Equals(DevID)).ElementAtOrDefault(0);
            IsOnline = dev.IOnline;
            Title = dev.DevName + "(" + DevID + ")-" + ResourceHelper.FindKey("BatchUpgrades");
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            DelTaskEnable = false;
            SetEnable = false;
            SaveToOtherEnable = false;
            Init();
            IsChuanBiao = UserPrivilegeManager.Instance.HasXmlPermission("config.sichuanUpgradeMap");
        }

        /// <summary>
        /// InitCmd and Subscribe must run before the first query. The query runs on a worker thread
        /// after a one-second pause, so the constructor returns without waiting, and its reply is
        /// handled by the subscriptions.
        /// </summary>
        private void Init()
        {
            InitCmd();
            Subscribe();
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(1000);
                upgradeBLL.GetOffLineUpgrade(DevID, 2);
            });
        }

        private void InitCmd()
        {
            // Opens the device picker and, in its callback, queues the selected file on every
            // picked device in one native call.
            SaveToOtherCommand = new DelegateCommand(() =>
            {
                _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
                {
                    IsSupportCheck = true,
                    ShowChannels = false,
                    Callback = p =>
                    {
                        int DeviCount = p.Count;
                        if (DeviCount > 0)
                        {
                            // The array has one slot for each picked node. A node that
                            // DeviceManager cannot resolve leaves its slot at the struct's default
                            // value, yet it is still counted in the count passed on.
                            GPSDeviceIDNO_S[] devs = new GPSDeviceIDNO_S[DeviCount];
                            for (int i = 0; i < DeviCount; i++)
                            {
                                var dev = DeviceManager.Instance.GetDevice(p[i].NodeId);
                                if (dev != null)
                                {
                                    // RelatedDevId takes priority, and DevID is used only when it
                                    // is null or empty. The other commands follow the same rule.
                                    string devId = dev.RelatedDevId;
                                    if (string.IsNullOrEmpty(devId))
                                    {
                                        devId = dev.DevID;
                                    }
                                    devs[i] = devId.ToUtf8DevId();
                                }
                            }
                            BatchSetTask(devs, (uint)DeviCount, int.Parse(selFile.FileID), selFile.FileType);
                        }
                    }
                });
            });

            // Sends the queue request for this device. The result comes back through the
            // OfflineUpgradeSetEvent handler, which then enables the other buttons.
            SetCommand = new DelegateCommand(() =>
            {
                var dev = DeviceManager.Instance.GetDevice(DevID);
                string devId = dev.RelatedDevId;
                if (string.IsNullOrEmpty(devId))
                {
                    devId = dev.DevID;
                }
                task = new GPSDevOflTask_S();
                task.nFileID = int.Parse(selFile.FileID);
                task.nFileType = selFile.FileType;
                task.szDevIDNO = new byte[40];
                byte[] d = System.Text.Encoding.UTF8.GetBytes(devId);
                Array.Copy(d, task.szDevIDNO, d.Length);
                task.szReserve = new byte[32];
                upgradeBLL.SetUpgradeTask(task);
            });

            // Asks for this device's task to be deleted, sending a single-element ID array with a
            // count of 1.
            DelTaskCommand = new DelegateCommand(() =>
            {
                var dev = DeviceManager.Instance.GetDevice(DevID);
                string devId = dev.RelatedDevId;
                if (string.IsNullOrEmpty(devId))
                {
                    devId = dev.DevID;
                }
                GPSDeviceIDNO_S[] p = new GPSDeviceIDNO_S[1];
                p[0] = devId.ToUtf8DevId();
                upgradeBLL.DelUpgradeTask(p, 1);
            });

            // Clearing hasTask before the query means the code 3 reply reports that no file exists
            // unless a code 1 reply arrives first.
            UpdateCommand = new DelegateCommand(() =>
            {
                var dev = DeviceManager.Instance.GetDevice(DevID);
                string devId = dev.RelatedDevId;
                if (string.IsNullOrEmpty(devId))
                {
                    devId = dev.DevID;
                }
                hasTask = false;
                upgradeBLL.GetOffLineUpgrade(devId, 2);
            });
        }

        /// <summary>
        /// 赋值
        /// </summary>
        private void SetText()
        {
            // Does nothing when no file is held, so the earlier text stays on screen.
            if (selFile != null)
            {
                FileName = selFile.FileName;
                VersionName = selFile.VersionName;
                VersionNum = selFile.VersionNum;
            }
        }

        /// <summary>
        /// 显示提示
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            // Publishes the tip message, so any code that subscribes to ShowTipEvent shows it.
            _eventAggregator.GetEvent<PubStubEvents.ShowTipEvent>().Publish(new Infrastructure.TipWindowViewModel()
            {
                Message = message
            });
        }

        /// <summary>
        /// 清空
        /// </summary>
        private void ClearText()
        {
            // Empty strings rather than null, so bound text boxes show blank.
            FileName = "";
            VersionName = "";
            VersionNum = "";
            CreateTime = "";
        }

        /// <summary>
        /// Each call creates a new callback delegate and adds it to the static list before passing
        /// it to native code. nReturn receives the native result, which this method does not check.
        /// </summary>
        public void BatchSetTask(GPSDeviceIDNO_S[] pDevice, uint nDevCount, int nFileID, int nFileType)
        {
            if (lsfUNMsgCBPLSet == null)
            {
                lsfUNMsgCBPLSet = new List<NetApi.FUNDownDataCB>();
            }
            var nReturn = 0;
            var func = new NetApi.FUNDownDataCB(MyFUNDownDataCBPLSet);
            lsfUNMsgCBPLSet.Add(func);
            NetApi.NETCLIENT_MCSetMulDevOflTask(pDevice, nDevCount, nFileID, nFileType, this.GetHandle(), func, ref nReturn);
        }

        /// <summary>
        /// A native callback that may run on a non-UI thread. Type 1 shows the success tip, and
        /// every other type is ignored.
        /// </summary>
        public void MyFUNDownDataCBPLSet(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType == 1)
            {
                ShowTip(ResourceHelper.FindKey("BatchUpgradesSetSuccess"));
            }
        }

        /// <summary>
        /// Truncates a NUL-terminated buffer in place: every byte after the first zero becomes
        /// zero. For example { 'A', 'B', 0, 'C' } becomes { 'A', 'B', 0, 0 }. A buffer with no zero
        /// is left unchanged.
        /// </summary>
        public void ByteArrayFormat(byte[] byteArray)
        {
            bool flagZero = false;
            for (int i = 0; i < byteArray.Length; i++)
            {
                if (flagZero)
                {
                    byteArray[i] = 0;
                }
                if (byteArray[i] == 0)
                {
                    flagZero = true;
                }
            }
        }

        /// <summary>
        /// Copies each DateTime field into the matching SYSTEMTIME field. The values fit in ushort,
        /// and the local time is used as is.
        /// </summary>
        public SYSTEMTIME DtToSYSTEMTIME(DateTime dt)
        {
            SYSTEMTIME sT = new SYSTEMTIME();
            sT.wYear = (ushort)dt.Year;
            sT.wMonth = (ushort)dt.Month;
            sT.wDay = (ushort)dt.Day;
            sT.wHour = (ushort)dt.Hour;
            sT.wMinute = (ushort)dt.Minute;
            sT.wSecond = (ushort)dt.Second;
            sT.wMilliseconds = (ushort)dt.Millisecond;
            // DayOfWeek counts Sunday as 0, which matches SYSTEMTIME's wDayOfWeek.
            sT.wDayOfWeek = (ushort)dt.DayOfWeek;
            return sT;
        }
    }
}
