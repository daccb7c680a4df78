using MIVOMEX.API.LibnetClient;
using MIVOMEX.DevUpgrade.Model;
using MIVOMEX.DevUpgrade.Utilities;
using MIVOMEX.Entity;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Extension;
using MIVOMEX.Framework.Model;
using MIVOMEX.Framework.Utilities;
using CommonServiceLocator;
using Microsoft.Win32;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace MIVOMEX.DevUpgrade
{
    /// <summary>
    /// Online upgrade of the device named on the command line: the chosen file is uploaded to the
    /// server for this device, then the server is told to send it to the device. Both native
    /// callbacks report 1 failure (nParam error code), 2 completion and 3 progress (nParam
    /// percent), as the server upload does in UploadFileViewModel.
    /// </summary>
    [Export]
    public class OnlineUpgradeViewModel : ObservableBase
    {
        private readonly AppDataContext _appDataContext;
        private readonly NetApi.FUNMsgCB _uploadMsgCb;
        private readonly NetApi.FUNMsgCB _upgradeMsgCb;
        private IntPtr _uploadHandle = IntPtr.Zero;
        private IntPtr _upgradeHandle = IntPtr.Zero;
        private IntPtr _fileInfoPtr = IntPtr.Zero;
        private string _filePath;
        private int _moduleType = 1;
        private int _progress;
        private string _tipMsg;
        private bool _isUpgrading;

        public OnlineUpgradeViewModel()
        {
            _appDataContext = ServiceLocator.Current.GetInstance<AppDataContext>();
            _uploadMsgCb = OnUploadMsg;
            _upgradeMsgCb = OnUpgradeMsg;
            Title = $"{_appDataContext.DevName}({_appDataContext.DevId})-{ResourceHelper.FindKey("OnlineUpgrade")}";
            // Values are the module codes the device expects.
            ModuleTypes = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("OnlineUpgradeMainModule"), Value = "1" },
                new KeyValueModel { Name = ResourceHelper.FindKey("OnlineUpgradeMCUModule"), Value = "3" },
                new KeyValueModel { Name = "APK", Value = "6" },
                new KeyValueModel { Name = ResourceHelper.FindKey("OnlineUpgradeAnroid"), Value = "7" },
                new KeyValueModel { Name = ResourceHelper.FindKey("OnlineUpgradeAIModuleFile"), Value = "200" }
            };
            BrowseCommand = new DelegateCommand(OnBrowse, () => !IsUpgrading);
            UpgradeCommand = new DelegateCommand(OnUpgrade, () => !IsUpgrading);
        }

        public string Title { get; private set; }
        public List<KeyValueModel> ModuleTypes { get; private set; }
        public DelegateCommand BrowseCommand { get; private set; }
        public DelegateCommand UpgradeCommand { get; private set; }

        public string FilePath
        {
            get { return _filePath; }
            set { Set(() => FilePath, ref _filePath, value); }
        }

        public int ModuleType
        {
            get { return _moduleType; }
            set { Set(() => ModuleType, ref _moduleType, value); }
        }

        public int Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public string TipMsg
        {
            get { return _tipMsg; }
            set { Set(() => TipMsg, ref _tipMsg, value); }
        }

        public bool IsUpgrading
        {
            get { return _isUpgrading; }
            set
            {
                Set(() => IsUpgrading, ref _isUpgrading, value);
                BrowseCommand?.RaiseCanExecuteChanged();
                UpgradeCommand?.RaiseCanExecuteChanged();
            }
        }

        private void OnBrowse()
        {
            var dialog = new OpenFileDialog { Title = ResourceHelper.FindKey("OffUpSelUpFile"), CheckFileExists = true, Multiselect = false };
            if (dialog.ShowDialog() == true)
            {
                FilePath = dialog.FileName;
                var detected = CommonHelper.AutoDetectUpgradeFileType(FilePath);
                ModuleType = detected == 4 ? 3 : detected == 7 ? 6 : detected == 200 ? 200 : 1;
            }
        }

        private void OnUpgrade()
        {
            if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath))
            {
                TipMsg = ResourceHelper.FindKey("OffUpFileEmpty");
                return;
            }
            var info = new GPSDEVUpgradeFileEx_S();
            NetApi.NETCLIENT_GetDevUpgradeFileInfoEx(FilePath, ref info);
            // The header is filled from the file first; length, name and module are set after.
            info.nDevType = ModuleType;
            info.nFileLength = (int)new FileInfo(FilePath).Length;
            info.szVersion = new byte[128];
            var name = Encoding.Default.GetBytes(Path.GetFileName(FilePath));
            Array.Copy(name, info.szVersion, Math.Min(name.Length, info.szVersion.Length));
            FreeFileInfo();
            // Kept until the device upgrade is opened with it after the upload.
            _fileInfoPtr = CommonHelper.GetStructPtr(info);

            Progress = 0;
            TipMsg = ResourceHelper.FindKey("OnLineUping");
            IsUpgrading = true;
            NetApi.NETCLIENT_ULOpenDevUpgradeFileEx(ref _uploadHandle, _fileInfoPtr, FilePath);
            NetApi.NETCLIENT_ULOpenDevParamFileSetDevIDNO(_uploadHandle, _appDataContext.DevId);
            NetApi.NETCLIENT_ULSetUploadMsgCB(_uploadHandle, this.GetHandle(), _uploadMsgCb);
            if (NetApi.NETCLIENT_ULStartUpload(_uploadHandle) < 0)
            {
                StopUpload();
                Finish(ResourceHelper.FindKey("OnLineUpFail"));
            }
        }

        private void OnUploadMsg(int nMsg, int nParam, IntPtr pUsr)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                switch (nMsg)
                {
                    case 1:
                        StopUpload();
                        Finish(ResourceHelper.FindKey("OnLineUpFail") + ":" + ErrorHelper.GetErrorString(nParam));
                        break;
                    case 2:
                        // The server names the stored copy; the device upgrade refers to it.
                        var svrId = 0;
                        var destName = Marshal.AllocHGlobal(260);
                        NetApi.NETCLIENT_ULGetDestFileName(_uploadHandle, ref svrId, destName);
                        var fileName = Marshal.PtrToStringAnsi(destName);
                        Marshal.FreeHGlobal(destName);
                        StopUpload();
                        Progress = 0;
                        TipMsg = ResourceHelper.FindKey("OnLineSendingUpgradeFileToDevice");
                        NetApi.NETCLIENT_DUOpenDevUpgradeEx(ref _upgradeHandle, _appDataContext.DevId, _fileInfoPtr, svrId, fileName);
                        NetApi.NETCLIENT_DUSetDevUpMsgCB(_upgradeHandle, this.GetHandle(), _upgradeMsgCb);
                        NetApi.NETCLIENT_DUStartDevUpgrade(_upgradeHandle);
                        break;
                    case 3:
                        Progress = nParam;
                        break;
                }
            });
        }

        private void OnUpgradeMsg(int nMsg, int nParam, IntPtr pUsr)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                switch (nMsg)
                {
                    case 1:
                        StopUpgrade();
                        Finish(ResourceHelper.FindKey("OnLineFail") + ":" + ErrorHelper.GetErrorString(nParam));
                        break;
                    case 2:
                        StopUpgrade();
                        Progress = 100;
                        Finish(ResourceHelper.FindKey("OnLineSuc"));
                        break;
                    case 3:
                        Progress = nParam;
                        break;
                }
            });
        }

        private void Finish(string message)
        {
            TipMsg = message;
            IsUpgrading = false;
            FreeFileInfo();
        }

        private void StopUpload()
        {
            if (_uploadHandle != IntPtr.Zero)
            {
                NetApi.NETCLIENT_ULStopUpload(_uploadHandle);
                NetApi.NETCLIENT_ULCloseUpload(_uploadHandle);
                _uploadHandle = IntPtr.Zero;
            }
        }

        private void StopUpgrade()
        {
            if (_upgradeHandle != IntPtr.Zero)
            {
                NetApi.NETCLIENT_DUStopDevUgprade(_upgradeHandle);
                NetApi.NETCLIENT_DUCloseDevUpgrade(_upgradeHandle);
                _upgradeHandle = IntPtr.Zero;
            }
        }

        private void FreeFileInfo()
        {
            if (_fileInfoPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_fileInfoPtr);
                _fileInfoPtr = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Called when the window closes: a running upload or upgrade is stopped.
        /// </summary>
        public void Stop()
        {
            StopUpload();
            StopUpgrade();
            FreeFileInfo();
        }
    }
}
