/*
 * Collects changed parameter blocks from the parameter view models into one configuration text,
 * writes it to a temporary file and sends it to several devices through the native NetApi client.
 * OnSave builds the text and queues the devices that are not yet configured. It then calls StopAll
 * before DoOnlineConfig and DoOfflineConfig start new transfers. The offline path is a chain of
 * native callbacks: OnUploadOfflineFile handles the end of the file upload and assigns a
 * multi-device offline task, and OnDownDataCb reports that task's result, updates each queued
 * device's progress and writes user logs. Three native handles are shared by these steps, and the
 * Stop methods close them and reset them to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using CommonServiceLocator;
using Prism.Events;
using System.Text;
using MIVOMEX.ParamSet.Model;
using System.IO;
using System.Runtime.InteropServices;
using MIVOMEX.API.LibnetClient;
using MIVOMEX.Entity;
using MIVOMEX.ParamSet.Utilities;
using System.Collections.ObjectModel;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.ViewModel;
using MIVOMEX.ParamSet.Events;
using MIVOMEX.Service.Interface;
using MIVOMEX.Service.Model;
using MIVOMEX.Framework.Event;
using MIVOMEX.Framework.Extension;
using MIVOMEX.Framework.Model;
using MIVOMEX.Framework.Model.UIKit;
using MIVOMEX.Framework.ViewModel;
using System.Text.RegularExpressions;

namespace MIVOMEX.ParamSet
{
    /// <summary>
    /// OnSave reads ParamBases, AllParamsSettingCfgStr, SavingDevices, SaveEncoding, VerInfo and
    /// ParamSourceDevId, so these must be set before ConfirmCommand runs.
    /// </summary>
    public class VehicleSettingSaveToMultiViewModel : BaseDialogViewModel
    {
        private IEventAggregator _eventAggregator;
        private AppDataContext _appDataContext;
        private IUserLogService _userLogService;

        /// <summary>
        /// Each device in this list gets the server id and path of the uploaded file in
        /// AddOnlineConfigTask and is then handed to OnlineDevParamConfigManager.
        /// </summary>
        private readonly List<SavingDeviceModel> _saveToMultiOnlineDeviceQueue = new List<SavingDeviceModel>();
        /// <summary>
        /// Rebuilt on every save from the unconfigured entries of SavingDevices; all offline status
        /// updates and user logs are applied to this list.
        /// </summary>
        private readonly List<SavingDeviceModel> _saveToMultiOfflineDeviceQueue = new List<SavingDeviceModel>();
        /// <summary>
        /// Native handles: the offline task assignment, the online parameter upload and the offline
        /// file upload; IntPtr.Zero means nothing is open.
        /// </summary>
        private IntPtr _assignFileHandle;
        private IntPtr _paramFileHandle;
        private IntPtr _offlineUploadHandle;
        /// <summary>
        /// Static fields keep the callback delegates alive while native code holds them, so the
        /// garbage collector cannot collect a delegate that is still registered.
        /// </summary>
        private static NetApi.FUNMsgCB _fUnMsgCb;
        private static NetApi.FUNMsgCB _onlineUploadFUnMsgCb;
        private static NetApi.FUNDownDataCB _fUNMsgCBPLSet;

        /// <summary>
        /// Written after the timestamp into the offline file's szParam field by
        /// GetOfflineFileStruct.
        /// </summary>
        public string ParamSourceDevId { get; set; }

        /// <summary>
        /// Full text of the last OnSave, including VerInfo; it becomes the Remark of every user log
        /// written on success.
        /// </summary>
        private string _savedParamCfg = string.Empty;

        public Encoding SaveEncoding { get; set; }

        /// <summary>
        /// Matches one block: a "[Name]" header line followed by zero or more "key = value"
        /// entries, each ending in a comma or CRLF; for "[A]\r\nx=1\r\ny=2\r\n" the whole text is
        /// one match.
        /// </summary>
        private readonly string blockParamPattern = @"\[\w*\]\r\n(\w*\s?=\s?[\w|\s]*[,|\r\n])*";
        /// <summary>
        /// Matches only the header line, so "[A]\r\n" becomes the dictionary key of its block.
        /// </summary>
        private readonly string blockPattern = "\\[\\w*\\]\\r\\n";

        public string VerInfo { get; set; }

        /// <summary>
        /// Changed blocks are saved alone by default; turning SaveModifiedParams off merges them
        /// into the full configuration instead.
        /// </summary>
        public VehicleSettingSaveToMultiViewModel()
        {
            _savingDevices = new ObservableCollection<SavingDeviceModel>();
            SaveModifiedParams = true;
            InitCommand();
            // Services are resolved through ServiceLocator, so the container must be configured
            // before this view model is constructed.
            InitIoc();
        }

        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appDataContext = ServiceLocator.Current.GetInstance<AppDataContext>();
            _userLogService = ServiceLocator.Current.GetInstance<IUserLogService>();
        }

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnSave);
            CancelCommand = new DelegateCommand(() =>
            {
                _eventAggregator.GetEvent<CloseVehicleSettingSaveToMultiViewEvent>().Publish(string.Empty);
            });
        }
        public override void OnUnloaded()
        {
            // Closing the dialog releases any native upload or task handles still open.
            StopAll();
        }

        public ICommand ConfirmCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public string AllParamsSettingCfgStr { get; set; }

        public List<ParamBaseViewModel> ParamBases { get; set; }

        private string _filePath = string.Empty;

        private ObservableCollection<SavingDeviceModel> _savingDevices = null;
        public ObservableCollection<SavingDeviceModel> SavingDevices
        {
            get { return _savingDevices; }
            set { this.Set(() => this.SavingDevices, ref _savingDevices, value); }
        }

        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { this.Set(() => this.ErrorMessage, ref _errorMessage, value); }
        }

        private bool _saveModifiedParams;
        public bool SaveModifiedParams
        {
            get { return _saveModifiedParams; }
            set { this.Set(() => this.SaveModifiedParams, ref _saveModifiedParams, value); }
        }

        /// <summary>
        /// Runs on ConfirmCommand; without ParamBases there is nothing to read, so only a generic
        /// warning is shown.
        /// </summary>
        private void OnSave()
        {
            if (ParamBases == null)
            {
                ShowWarning();
                return;
            }

            StringBuilder sb = new StringBuilder();

            if (SaveModifiedParams)
            {
                // Only view models reporting changes contribute. DeviceInfoViewModel gives a
                // partial block through SavePartParams, and an empty result is skipped.
                ParamBases.Where(p => p.IsDataChanged()).ToList().ForEach(b =>
                {
                    if (b is DeviceInfoViewModel)
                    {
                        var result = ((DeviceInfoViewModel)b).SavePartParams();
                        if (string.IsNullOrEmpty(result))
                        {
                            return;
                        }
                        sb.Append(result);
                    }
                    else
                    {
                        sb.Append(b.SaveParams());
                    }
                });
            }
            else
            {
                // DeviceInfoViewModel and MSSetViewModel are left out here. The changed blocks
                // collected so far are merged into AllParamsSettingCfgStr, and the whole merged
                // text is appended after them.
                ParamBases.Where(p => p.IsDataChanged()).ToList().ForEach(b =>
                {
                    if (b is DeviceInfoViewModel || b is MSSetViewModel)
                        return;
                    sb.Append(b.SaveParams());
                });

                var changedMultiSaveStr = GetSaveMultiCfgStr(sb.ToString());
                sb.Append(changedMultiSaveStr);
            }

            // An empty builder means no block changed, so no file is written and nothing is sent.
            if (sb.Length == 0)
            {
                ErrorMessage = ResourceHelper.FindKey("SelectMultiSaveStatusParamNotChange");

                return;
            }
            // Only devices not yet configured are queued, and if every device is already
            // configured the save stops with a warning. The queue is cleared first, so devices
            // from an earlier save are not queued again.
            if (_savingDevices.All(d => d.HasConfiged))
            {
                ShowWarning(ResourceHelper.FindKey("DevAlreadyConfiged"));
                return;
            }
            // Clearing first means that only the devices chosen in this save receive status
            // updates and logs.
            _saveToMultiOfflineDeviceQueue.Clear();
            _savingDevices.Where(v => !v.HasConfiged).ToList().ForEach(d =>
            {
                _saveToMultiOfflineDeviceQueue.Add(d);
            });

            StringBuilder sbFinal = new StringBuilder();
            // The version header, when present, goes in front of the parameter blocks.
            if (!string.IsNullOrEmpty(VerInfo))
            {
                sbFinal.Append(VerInfo);
            }
            sbFinal.Append(sb.ToString());

            _savedParamCfg = sbFinal.ToString();
            CommonHelper.LogDebug("Saved config params:\r\n" + _savedParamCfg);


            // GetTempFileName creates a new empty file and returns its full path. The config bytes
            // then overwrite that file, and the path is kept in _filePath.
            string tempFileName = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
            var bytes = SaveEncoding.GetBytes(_savedParamCfg);
            System.IO.File.WriteAllBytes(tempFileName, bytes);
            _filePath = tempFileName;

            // Earlier transfers are closed before new ones start, because the handle fields are
            // overwritten when the new uploads open.
            StopAll();
            DoOnlineConfig(_filePath);
            DoOfflineConfig(_filePath);
        }

        /// <summary>
        /// 定制产品写配置用这个导出组包方法
        /// </summary>
        private void OnSaveLorvaDor()
        {
            // Same flow as OnSave, but the device list comes from device.txt, every changed block
            // except DeviceInfoViewModel and MSSetViewModel is saved, and the text is encoded with
            // code page 936.
            if (ParamBases == null)
            {
                ShowWarning();
                return;
            }

            StringBuilder sb = new StringBuilder();
            if (SaveModifiedParams)
            {
                ParamBases.Where(p => p.IsDataChanged()).ToList().ForEach(b =>
                {
                    if (b is DeviceInfoViewModel || b is MSSetViewModel)
                        return;
                    sb.Append(b.SaveParams(false));
                });
            }
            else
            {
                ParamBases.Where(p => p.IsDataChanged()).ToList().ForEach(b =>
                {
                    if (b is DeviceInfoViewModel || b is MSSetViewModel)
                        return;
                    sb.Append(b.SaveParams());
                });

                var changedMultiSaveStr = GetSaveMultiCfgStr(sb.ToString());
                sb.Append(changedMultiSaveStr);
            }

            // The NetworkCenterViewModel block is always appended, so First throws if ParamBases
            // has no such view model.
            var cfgStr = ParamBases.OfType<NetworkCenterViewModel>().First().SaveParams(false);
            sb.Append(cfgStr);

            if (sb.Length == 0)
            {
                this.ErrorMessage = ResourceHelper.FindKey("SelectMultiSaveStatusParamNotChange");
                return;
            }

            //获取DEVICE.txt文件内容
            string deviceTxt = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.txt"));

            // Every run of digits in device.txt becomes one device id. For example, "123,
            // 456\r\n789" gives devices 123, 456 and 789, which replace the current SavingDevices.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"[\d]+");
            MatchCollection matches = reg.Matches(deviceTxt);
            _savingDevices.Clear();
            foreach (Match m in matches)
            {
                _savingDevices.Add(new SavingDeviceModel { DevId = m.Groups[0].Value });
            }

            if (_savingDevices.All(d => d.HasConfiged))
            {
                ShowWarning(ResourceHelper.FindKey("DevAlreadyConfiged"));
                return;
            }
            _saveToMultiOfflineDeviceQueue.Clear();
            _savingDevices.Where(v => !v.HasConfiged).ToList().ForEach(d =>
            {
                _saveToMultiOfflineDeviceQueue.Add(d);
            });


            CommonHelper.LogDebug(string.Format("Saved config params:\r\n{0}", sb));

            string tempFileName = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
            var bytes = Encoding.GetEncoding(936).GetBytes(sb.ToString());
            File.WriteAllBytes(tempFileName, bytes);
            _filePath = tempFileName;

            StopAll();
            this.DoOnlineConfig(_filePath);
            this.DoOfflineConfig(_filePath);
        }

        /// <summary>
        /// Starts an online upload only when at least one device is queued for it.
        /// </summary>
        private void DoOnlineConfig(string cfgFilePath)
        {
            if (_saveToMultiOnlineDeviceQueue.Any())
            {
                StartDoOnlineUpload(cfgFilePath);
            }
        }

        /// <summary>
        /// Offline upload starts only when devices are queued and the file header can be built from
        /// the temporary file name.
        /// </summary>
        private void DoOfflineConfig(string cfgFilePath)
        {
            GPSFile2SvrMD5Ex_S file;
            if (_saveToMultiOfflineDeviceQueue.Any() && GetOfflineFileStruct(cfgFilePath, out file))
            {
                StartUploadOffline(cfgFilePath, file);
            }
        }

        /// <summary>
        /// Fills the native file header. The byte arrays are sized for the struct's fixed fields,
        /// and the name and parameter bytes are copied into their start.
        /// </summary>
        private bool GetOfflineFileStruct(string cfgFilePath, out GPSFile2SvrMD5Ex_S file)
        {
            file = new GPSFile2SvrMD5Ex_S();
            file.szFileName = new byte[64];
            file.szParam = new byte[116];
            file.szMd5 = new byte[40];
            file.nFileType = 3;
            file.nDevSubType = 100;

            string fileName = Path.GetFileName(cfgFilePath);
            // A path that ends in a separator has no file name, and then the offline upload is not
            // started.
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            var fileNameBytes = Encoding.GetEncoding(936).GetBytes(fileName);
            // The name is encoded with code page 936; Array.Copy throws if the encoded name is
            // longer than the 64-byte buffer.
            Array.Copy(fileNameBytes, file.szFileName, fileNameBytes.Length);

            var now = DateTime.Now;
            // The parameter text is "v", the four-digit year, then month, day, hour, minute and
            // second as two digits each, all joined by dots; a comma and the source device id
            // follow.
            var date = "v" + string.Format("{0:D4}.{1:D2}.{2:D2}.{3:D2}.{4:D2}.{5:D2}",
                now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
            var devId = ParamSourceDevId;
            var param = date + "," + devId;
            var paramBytes = Encoding.Default.GetBytes(param);
            Array.Copy(paramBytes, file.szParam, paramBytes.Length);
            return true;
        }

        /// <summary>
        /// Replaces each changed block's old text in AllParamsSettingCfgStr and stores the result
        /// back, so later saves start from the merged text.
        /// </summary>
        private string GetSaveMultiCfgStr(string changedBlocks)
        {
            Dictionary<string, string> changedBlocksInfo = new Dictionary<string, string>();
            Dictionary<string, string> allBlocksInfo = new Dictionary<string, string>();

            // AllParamsSettingCfgStr must not be null here, since Regex.Matches throws on a null
            // input.
            GetBlockInfo(AllParamsSettingCfgStr, allBlocksInfo);
            GetBlockInfo(changedBlocks, changedBlocksInfo);

            foreach (var item in changedBlocksInfo)
            {
                // A changed block whose header is missing from the full configuration is dropped.
                // string.Replace swaps every occurrence of the old block text.
                if (allBlocksInfo.ContainsKey(item.Key))
                {
                    AllParamsSettingCfgStr = AllParamsSettingCfgStr.Replace(allBlocksInfo[item.Key], changedBlocksInfo[item.Key]);
                }
            }

            return AllParamsSettingCfgStr;
        }

        private void GetBlockInfo(string configStr, Dictionary<string, string> targetDict)
        {

            // Splits a configuration text into blocks keyed by their header line.
            var matches = Regex.Matches(configStr, blockParamPattern);
            foreach (var match in matches)
            {
                var matchedStr = ((Match)match).Value;
                if (!string.IsNullOrEmpty(matchedStr))
                {
                    var blockKeyMatch = Regex.Match(matchedStr, blockPattern);
                    var blockKey = blockKeyMatch == null ? null : blockKeyMatch.Value;

                    // When a header appears more than once, only its first block is kept.
                    if (!string.IsNullOrEmpty(blockKey) && !targetDict.ContainsKey(blockKey))
                    {
                        targetDict.Add(blockKey, matchedStr);
                    }
                }
            }
        }

        /// <summary>
        /// A null message falls back to the LoadingErrorMsg text. The same command, possibly null,
        /// runs on both confirm and cancel.
        /// </summary>
        private void ShowWarning(string msgContent = null, ICommand afterAction = null, int windowType = DialogType.ConfirmCancel)
        {
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
            {
                Vm = new SimplePopupDialogViewModel()
                {
                    Title = ResourceHelper.FindKey("WarningTitle"),
                    Message = msgContent ?? ResourceHelper.FindKey("LoadingErrorMsg"),
                    CancelCommand = afterAction,
                    ConfirmCommand = afterAction
                },
                WindowType = windowType
            });
        }

        #region services

        /// <summary>
        /// Status and progress are bound to the UI, so each device update is posted to the UI
        /// dispatcher.
        /// </summary>
        private void UpdateOfflineDevStatus(string message, double progress)
        {
            _saveToMultiOfflineDeviceQueue.ForEach(d =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    d.SavingProgress = progress;
                    d.SavingStatus = message;
                });
            });
        }

        #region 发送文件上传为在线更新的任务

        /// <summary>
        /// Opens the parameter file, registers the online callback and starts the upload;
        /// OnRevUploadParamMsg then receives the progress messages.
        /// </summary>
        private void StartDoOnlineUpload(string filePath)
        {
            NetApi.NETCLIENT_ULOpenDevParamFile(ref _paramFileHandle, filePath);
            _onlineUploadFUnMsgCb = OnRevUploadParamMsg;
            NetApi.NETCLIENT_ULSetUploadMsgCB(_paramFileHandle, this.GetHandle(), _onlineUploadFUnMsgCb);
            NetApi.NETCLIENT_ULStartUpload(_paramFileHandle);
        }

        private void OnRevUploadParamMsg(int nMsg, int nParam, IntPtr pUsr)
        {
            switch (nMsg)
            {
                // The upload is closed before the error text is shown, and both happen on the UI
                // thread.
                case 1://升级失败
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        StopUpload();
                        ErrorMessage = ErrorHelper.GetErrorString(nParam);
                    });
                    return;
                // On completion the server-side file name is read while the handle is still open,
                // before the online tasks are added.
                case 2://升级完成
                    AddOnlineConfigTask();
                    break;
                default:
                    break;
            }
        }

        private void AddOnlineConfigTask()
        {
            int svrId = 0;
            // A 260-byte unmanaged buffer receives the destination file name, which is read as
            // ANSI and freed before the handle is closed.
            var lpBuf = Marshal.AllocHGlobal(260);
            NetApi.NETCLIENT_ULGetDestFileName(_paramFileHandle, ref svrId, lpBuf);
            string svrFilePath = Marshal.PtrToStringAnsi(lpBuf);
            Marshal.FreeHGlobal(lpBuf);
            StopUpload();

            // Every online-queued device gets the same server id and file path, and the manager
            // starts once after all of them are added.
            _saveToMultiOnlineDeviceQueue.ForEach(d =>
            {
                d.SvrId = svrId;
                d.SvrFilePath = svrFilePath;
                OnlineDevParamConfigManager.Instance.AddOnlineTask(d);
            });
            OnlineDevParamConfigManager.Instance.Start();
        }

        #endregion 发送文件上传为在线更新的任务

        #region 发送文件上传为离线更新的任务

        private void StartUploadOffline(string wszSrcFile, GPSFile2SvrMD5Ex_S pFileInfo)
        {
            // The header struct is copied to unmanaged memory for the set call and released right
            // after it.
            IntPtr lpToFile = CommonHelper.GetStructPtr(pFileInfo);
            NetApi.NETCLIENT_ULOpenFile2SvrMD5Ex(ref _offlineUploadHandle);
            NetApi.NETCLIENT_ULSetFileInfoMD5ExW(_offlineUploadHandle, wszSrcFile, lpToFile);
            Marshal.FreeHGlobal(lpToFile);

            _fUnMsgCb = OnUploadOfflineFile;
            NetApi.NETCLIENT_ULSetUploadMsgCB(_offlineUploadHandle, this.GetHandle(), _fUnMsgCb);
            NetApi.NETCLIENT_ULStartUpload(_offlineUploadHandle);
        }

        private void OnUploadOfflineFile(int nMsg, int nParam, IntPtr pUsr)
        {
            // A zero handle means the offline upload was already stopped, so late callbacks are
            // ignored.
            if (_offlineUploadHandle == IntPtr.Zero)
                return;

            if (nMsg == 1)//升级失败
            {
                StopOfflineUpload();
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ErrorMessage = ErrorHelper.GetErrorString(nParam);
                });
            }
            else if (nMsg == 2)//升级完成
            {
                int nFileID = 0;
                // The server file ID has to be read before StopOfflineUpload closes the handle; an
                // ID of zero or less assigns no task.
                NetApi.NETCLIENT_ULGetDestFileID(_offlineUploadHandle, ref nFileID);
                StopOfflineUpload();
                if (nFileID > 0)
                {
                    // Progress 50 marks the point where the file is uploaded and the per-device
                    // task is being assigned.
                    UpdateOfflineDevStatus(ResourceHelper.FindKey("AddOfflineTask"), 50);
                    List<GPSDeviceIDNO_S> devIdnoS =
                        _saveToMultiOfflineDeviceQueue.Select(d => new GPSDeviceIDNO_S { szDevIDNO = d.DevId }).ToList();
                    _fUNMsgCBPLSet = OnDownDataCb;
                    // One offline parameter task is assigned to all queued devices at once. Its
                    // handle goes into _assignFileHandle, and OnDownDataCb then reports the
                    // result.
                    NetApi.NETCLIENT_MCSetMulDevOflTask(devIdnoS.ToArray(), (uint)devIdnoS.Count, nFileID, (int)TaskType.Paraset,
                        this.GetHandle(), _fUNMsgCBPLSet, ref _assignFileHandle);
                }
            }
        }

        private void OnDownDataCb(int nType, IntPtr pData, IntPtr pusr)//下发消息
        {
            // On failure the progress stays at 50 and the assignment handle stays open until
            // StopAll runs.
            if ((int)TaskCmd.plset_fail == nType)//下发离线任务失败
            {
                UpdateOfflineDevStatus(ResourceHelper.FindKey("AddOfflineTaskFailed"), 50);
            }
            else if ((int)TaskCmd.plset_success == nType)//下发离线任务成功
            {
                UpdateOfflineDevStatus(ResourceHelper.FindKey("AddOfflineTaskSuc"), 100);
                // On success the task handle is released, and one user log per device records the
                // full saved configuration.
                StopAssignOfflineTask();
                var logs = new List<UserLogJsonModel>();
                _saveToMultiOfflineDeviceQueue.ForEach(v =>
                {
                    logs.Add(new UserLogJsonModel()
                    {
                        MainType = (int)OpType.PorotocolSet,
                        SubType = (int)LogType.WriteParam,
                        DevId = v.DevId,
                        Param1 = _appDataContext.LocalAddr,
                        Param2 = _appDataContext.MacAddr,
                        Param3 = _appDataContext.PcLoginUsrName,
                        SourceType = (int)LogSourceType.PC,
                        Remark = _savedParamCfg
                    });
                });
                _userLogService.WriteLogs(logs);
            }
        }


        #endregion 发送文件上传为离线更新的任务

        #endregion services

        /// <summary>
        /// Closes all three native transfers; each Stop method does nothing when its handle is
        /// already zero.
        /// </summary>
        private void StopAll()
        {
            StopUpload();
            StopOfflineUpload();
            StopAssignOfflineTask();
        }

        /// <summary>
        /// The upload is stopped and then closed on the UI thread. Resetting the handle lets later
        /// calls skip work.
        /// </summary>
        private void StopUpload()
        {
            if (_paramFileHandle != IntPtr.Zero)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    NetApi.NETCLIENT_ULStopUpload(_paramFileHandle);
                    NetApi.NETCLIENT_ULCloseUpload(_paramFileHandle);
                    _paramFileHandle = IntPtr.Zero;
                });
            }
        }

        /// <summary>
        /// The offline upload is only closed, and zeroing the handle makes OnUploadOfflineFile
        /// ignore any later messages.
        /// </summary>
        private void StopOfflineUpload()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_offlineUploadHandle != IntPtr.Zero)
                {
                    NetApi.NETCLIENT_ULCloseUpload(_offlineUploadHandle);
                    _offlineUploadHandle = IntPtr.Zero;
                }
            });
        }

        /// <summary>
        /// Releases the multi-device task handle created by NETCLIENT_MCSetMulDevOflTask.
        /// </summary>
        private void StopAssignOfflineTask()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_assignFileHandle != IntPtr.Zero)
                {
                    NetApi.NETCLIENT_CMDReleaseHandle(_assignFileHandle);
                    _assignFileHandle = IntPtr.Zero;
                }
            });
        }
    }
}
