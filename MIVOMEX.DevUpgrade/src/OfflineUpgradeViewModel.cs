using MIVOMEX.API.LibnetClient;
using MIVOMEX.DevUpgrade.CommonStructs;
using MIVOMEX.DevUpgrade.Events;
using MIVOMEX.DevUpgrade.Model;
using MIVOMEX.DevUpgrade.Utilities;
using MIVOMEX.Entity;
using MIVOMEX.Framework.Event;
using MIVOMEX.Framework.Extension;
using MIVOMEX.Framework.Model;
using MIVOMEX.Framework.Model.UIKit;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.Framework.ViewModel;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Input;

namespace MIVOMEX.DevUpgrade
{
    /// <summary>
    /// Main window of the offline upgrade: the upgrade files on the server, uploading a new one,
    /// assigning a file to devices with a task level, and opening a file's task list or the device
    /// version query.
    /// </summary>
    [Export]
    public class OfflineUpgradeViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly AppDataContext _appDataContext;
        /// <summary>
        /// Delegates handed to native code stay referenced here for the view model's lifetime.
        /// </summary>
        private readonly NetApi.FUNDownDataCB _fileInfoCb;
        private readonly NetApi.FUNDownDataCB _setTaskCb;
        private IntPtr _fileInfoHandle = IntPtr.Zero;
        private IntPtr _setTaskHandle = IntPtr.Zero;
        private string _title;
        private string _versionName;
        private DateTime _beginTime;
        private DateTime _endTime;
        private bool _isBusy;

        public OfflineUpgradeViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appDataContext = ServiceLocator.Current.GetInstance<AppDataContext>();
            _fileInfoCb = OnFileInfoCb;
            _setTaskCb = OnSetTaskCb;
            Files = new ObservableCollection<UpgradeFileViewModel>();
            Title = $"{_appDataContext.DevName}({_appDataContext.DevId})-{ResourceHelper.FindKey("BatchUpgrades")}";
            BeginTime = DateTime.Today.AddDays(-7);
            EndTime = DateTime.Today.AddDays(1).AddSeconds(-1);

            SearchCommand = new DelegateCommand(LoadFiles);
            UploadCommand = new DelegateCommand(() => _eventAggregator.GetEvent<ShowUploadFileWindowEvent>().Publish(string.Empty));
            UpgradeCommand = new DelegateCommand<UpgradeFileViewModel>(OnUpgrade);
            ShowTasksCommand = new DelegateCommand<UpgradeFileViewModel>(f => _eventAggregator.GetEvent<ShowUpgradeTaskListEvent>().Publish(f));
            QueryVersionCommand = new DelegateCommand<UpgradeFileViewModel>(f => _eventAggregator.GetEvent<ShowQueryAiModuleVersionEvent>().Publish(f));
            _eventAggregator.GetEvent<RefreshUpgradeFileListEvent>().Subscribe(p => LoadFiles(), ThreadOption.UIThread, true);
        }

        public ObservableCollection<UpgradeFileViewModel> Files { get; private set; }

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        /// <summary>
        /// Version filter of the file query; empty lists every version.
        /// </summary>
        public string VersionName
        {
            get { return _versionName; }
            set { Set(() => VersionName, ref _versionName, value); }
        }

        public DateTime BeginTime
        {
            get { return _beginTime; }
            set { Set(() => BeginTime, ref _beginTime, value); }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
            set { Set(() => EndTime, ref _endTime, value); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(() => IsBusy, ref _isBusy, value); }
        }

        public ICommand SearchCommand { get; private set; }
        public ICommand UploadCommand { get; private set; }
        public ICommand UpgradeCommand { get; private set; }
        public ICommand ShowTasksCommand { get; private set; }
        public ICommand QueryVersionCommand { get; private set; }

        /// <summary>
        /// Queries the upgrade files uploaded between BeginTime and EndTime; they arrive one by one
        /// in OnFileInfoCb.
        /// </summary>
        private void LoadFiles()
        {
            if (BeginTime > EndTime)
            {
                ShowTip(ResourceHelper.FindKey("OffListTimeError"));
                return;
            }
            ReleaseFileInfoHandle();
            Files.Clear();
            IsBusy = true;
            var begin = CommonHelper.GetStructPtr(ToSystemTime(BeginTime));
            var end = CommonHelper.GetStructPtr(ToSystemTime(EndTime));
            NetApi.NETCLIENT_OFLOpenGetFileInfo(ref _fileInfoHandle);
            NetApi.NETCLIENT_OFLSetGetFileInfo(_fileInfoHandle, DEV_CONFIG_FILE_TYPE.DEV_RCV_FILETYPE_UPGRADE);
            NetApi.NETCLIENT_OFLSetQueryInfo(_fileInfoHandle, VersionName ?? string.Empty, begin, end);
            NetApi.NETCLIENT_OFLSetGetFileInfoCB(_fileInfoHandle, this.GetHandle(), _fileInfoCb);
            var ret = NetApi.NETCLIENT_OFLStartGetOflFileInfo(_fileInfoHandle);
            Marshal.FreeHGlobal(begin);
            Marshal.FreeHGlobal(end);
            if (ret != 0)
            {
                ReleaseFileInfoHandle();
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("BatchUpgradesListGetFail"));
            }
        }

        /// <summary>
        /// Type 1 carries one GPSOflFileInfo_S, 2 reports a failure and 3 the end of the list.
        /// Runs on a native thread.
        /// </summary>
        private void OnFileInfoCb(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType == 1 && pData != IntPtr.Zero)
            {
                var file = ToUpgradeFile(Marshal.PtrToStructure<GPSOflFileInfo_S>(pData));
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // Configuration files (type 3) are no upgrade files; a repeated id is listed once.
                    if (file.FileType == DEV_CONFIG_FILE_TYPE.DEV_RCV_FILETYPE_CONFIG || Files.Any(f => f.FileId == file.FileId))
                        return;
                    file.Index = Files.Count + 1;
                    Files.Add(file);
                });
            }
            else if (nType == 2 || nType == 3)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ReleaseFileInfoHandle();
                    IsBusy = false;
                });
                if (nType == 2)
                    ShowTip(ResourceHelper.FindKey("BatchUpgradesListGetFail"));
            }
        }

        /// <summary>
        /// The file's parameter block holds "version name,version number".
        /// </summary>
        private static UpgradeFileViewModel ToUpgradeFile(GPSOflFileInfo_S info)
        {
            var param = CommonHelper.GetStringFromBytes(info.FileInfo.szParam).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var t = info.dtUploaded;
            return new UpgradeFileViewModel
            {
                FileId = info.nID,
                FileType = info.FileInfo.nFileType,
                FileName = CommonHelper.GetStringFromBytes(info.FileInfo.szFileName),
                FileVersion = param.Length > 1 ? param[1].Trim() : (param.FirstOrDefault() ?? string.Empty).Trim(),
                FileSize = info.FileInfo.nFileLength >= 1024 * 1024
                    ? $"{info.FileInfo.nFileLength / 1024.0 / 1024.0:0.00} MB"
                    : $"{info.FileInfo.nFileLength / 1024.0:0.00} KB",
                UpgradeType = CommonHelper.GetFileTypeDesc(info.FileInfo.nFileType),
                UploadTime = $"{t.wYear:D4}-{t.wMonth:D2}-{t.wDay:D2} {t.wHour:D2}:{t.wMinute:D2}:{t.wSecond:D2}"
            };
        }

        private static SYSTEMTIME ToSystemTime(DateTime dt)
        {
            return new SYSTEMTIME
            {
                wYear = (ushort)dt.Year,
                wMonth = (ushort)dt.Month,
                wDay = (ushort)dt.Day,
                wHour = (ushort)dt.Hour,
                wMinute = (ushort)dt.Minute,
                wSecond = (ushort)dt.Second,
                wDayOfWeek = (ushort)dt.DayOfWeek
            };
        }

        /// <summary>
        /// Picks the devices (this device preselected) and, with a server from 8210924 on, the task
        /// level; after confirmation the file is assigned to them as offline tasks.
        /// </summary>
        private void OnUpgrade(UpgradeFileViewModel file)
        {
            if (file == null)
                return;
            var withLevel = _appDataContext.AppVersion >= 8210924;
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                DefSelectDev = _appDataContext.DevName,
                ShowTaskLevel = withLevel,
                CallbackEx = (nodes, level) =>
                {
                    var devs = nodes.Where(n => n != null).Select(n => new GPSDeviceIDNO_S { szDevIDNO = n.DevId }).ToArray();
                    if (devs.Length == 0)
                    {
                        ShowTip(ResourceHelper.FindKey("NoDeviceSelected"));
                        return;
                    }
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                    {
                        Vm = new SimplePopupDialogViewModel
                        {
                            Title = ResourceHelper.FindKey("OffListConfirmAddTask"),
                            Message = $"{ResourceHelper.FindKey("OffListConfirmAddTask")} {devs.Length} {ResourceHelper.FindKey("OffListCount")}",
                            ConfirmCommand = new DelegateCommand(() => SetTasks(devs, file, withLevel, level))
                        },
                        WindowType = DialogType.ConfirmCancel
                    });
                }
            });
        }

        private void SetTasks(GPSDeviceIDNO_S[] devs, UpgradeFileViewModel file, bool withLevel, int level)
        {
            // A prior assignment still waiting for its result is released first, so its callback
            // cannot release the new handle.
            if (_setTaskHandle != IntPtr.Zero)
                NetApi.NETCLIENT_CMDReleaseHandle(_setTaskHandle);
            _setTaskHandle = IntPtr.Zero;
            var ret = withLevel
                ? NetApi.NETCLIENT_MCSetMulDevOflTaskAndLevel(devs, (uint)devs.Length, file.FileId, file.FileType, level, this.GetHandle(), _setTaskCb, ref _setTaskHandle)
                : NetApi.NETCLIENT_MCSetMulDevOflTask(devs, (uint)devs.Length, file.FileId, file.FileType, this.GetHandle(), _setTaskCb, ref _setTaskHandle);
            if (ret != 0)
                ShowTip(ResourceHelper.FindKey("BatchUpgradesSetFail"));
        }

        /// <summary>
        /// 2 is a failure and 3 success, as for the other task calls.
        /// </summary>
        private void OnSetTaskCb(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType != (int)TaskCmd.plset_fail && nType != (int)TaskCmd.plset_success)
                return;
            ShowTip(ResourceHelper.FindKey(nType == (int)TaskCmd.plset_success ? "BatchUpgradesSetSuccess" : "BatchUpgradesSetFail"));
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_setTaskHandle != IntPtr.Zero)
                {
                    NetApi.NETCLIENT_CMDReleaseHandle(_setTaskHandle);
                    _setTaskHandle = IntPtr.Zero;
                }
            });
        }

        private void ReleaseFileInfoHandle()
        {
            if (_fileInfoHandle != IntPtr.Zero)
            {
                NetApi.NETCLIENT_OFLStopGetFileInfo(_fileInfoHandle);
                NetApi.NETCLIENT_OFLCloseGetFileInfo(_fileInfoHandle);
                _fileInfoHandle = IntPtr.Zero;
            }
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }
    }
}
