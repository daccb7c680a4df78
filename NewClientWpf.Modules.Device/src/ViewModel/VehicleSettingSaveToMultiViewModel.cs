/*
 * Saves the vehicle parameter changes from the settings screen to several devices at once. OnSave
 * gathers the changed parameter blocks into one config text, writes it to a temp file in code page
 * 936, and passes it to two upload paths. In one mode that text is followed by the full config
 * with the changed blocks merged in. The offline path uploads the file through the NETCLIENT_UL*
 * calls, assigns a multi-device offline task for the resulting file ID, and writes one user log
 * per device when that task finishes. The online path uploads through the vehicle setting service
 * and queues per-device tasks in OnlineDevParamConfigManager. Native callbacks drive each step,
 * and the three handle fields are the shared state that StopAll releases before each new save and
 * on unload.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Service;
using NewClientWpf.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.PubStubEvents;
using System.Net.NetworkInformation;
using NewClientWpf.Apis;
using static NewClientWpf.Apis.NetApi;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Data;
using NewClientWpf.Modules.Device.ViewModel.ParamConfig;
using NewClientWpf.Model.JsonModel;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Dialog view model for sending one vehicle's parameter settings to a list of devices.
    /// </summary>
    public class VehicleSettingSaveToMultiViewModel : BaseDialogViewModel
    {
        private IEventAggregator _eventAggregator;
        private IVehicleSettingService _vehicleSettingService;
        private IUserLogService _userLogService;
        private AppGlobalData _appGlobalData;
        /// <summary>
        /// Callback delegates handed to native code are kept in fields so they stay reachable while
        /// the native side may still call them; being static, they are shared by every instance,
        /// and the latest save's delegate replaces the earlier one.
        /// </summary>
        private static FUNMsgCB _fUnMsgCb;
        private static FUNMsgCB _onlineUploadFUnMsgCb;
        private static FUNDownDataCB _fUNMsgCBPLSet;
        /// <summary>
        /// Native handles for the offline task assignment, the online param-file upload and the
        /// offline file upload; 0 means no handle is open, and the Stop methods reset them to 0
        /// after releasing.
        /// </summary>
        private int _assignFileHandle = 0;
        private int _paramFileHandle = 0;
        private int _offlineUploadHandle = 0;
        private ObservableCollection<SavingDeviceModel> _savingDevices;
        /// <summary>
        /// Devices waiting for the online and offline paths; every device in the offline queue
        /// receives the same status updates.
        /// </summary>
        private readonly List<SavingDeviceModel> _saveToMultiOnlineDeviceQueue = new List<SavingDeviceModel>();
        private readonly List<SavingDeviceModel> _saveToMultiOfflineDeviceQueue = new List<SavingDeviceModel>();
        private string _errorMessage;
        private bool _saveModifiedParams;
        public string ParamSourceDevId { get; set; }
        /// <summary>
        /// Config text of the last save, used as the Remark of each offline user log.
        /// </summary>
        private string _savedParamCfg = string.Empty;
        /// <summary>
        /// Matches one block: a "[Name]" header line ending in CRLF followed by zero or more key =
        /// value lines, so "[Gps]\r\nInterval = 10\r\n" matches as one block; a header ending in LF
        /// only does not match.
        /// </summary>
        private readonly string blockParamPattern = @"\[\w*\]\r\n(\w*\s?=\s?[\w|\s]*[,|\r\n])*";
        /// <summary>
        /// Matches just the header line, which with its CRLF is the key used to pair blocks between
        /// two config texts.
        /// </summary>
        private readonly string blockPattern = @"\[\w*\]\r\n";

        /// <summary>
        /// Defaults to the modified-params mode; InitCommand can run before InitIoc because the
        /// cancel lambda reads _eventAggregator only when invoked.
        /// </summary>
        public VehicleSettingSaveToMultiViewModel()
        {
            _savingDevices = new ObservableCollection<SavingDeviceModel>();
            SaveModifiedParams = true;
            InitCommand();
            InitIoc();
        }

        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _vehicleSettingService = ServiceLocator.Current.GetInstance<IVehicleSettingService>();
            _userLogService = ServiceLocator.Current.GetInstance<IUserLogService>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
        }

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnSave);
            CancelCommand = new DelegateCommand(() =>
            {
                _eventAggregator.GetEvent<CloseVehicleSettingSaveToMultiViewEvent>().Publish(string.Empty);
            });
        }
        /// <summary>
        /// Releases any open native upload or task handle when the dialog unloads.
        /// </summary>
        public override void OnUnloaded()
        {
            StopAll();
        }

        public ICommand ConfirmCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// 由该参数的值来实现(批量下发)时是否要重新保存该参数的界面设置情况。
        /// </summary>
        public bool SaveModifiedParams
        {
            get { return _saveModifiedParams; }
            set { Set(() => SaveModifiedParams, ref _saveModifiedParams, value); }
        }

        /// <summary>
        /// 所有参数设置界面被修改后生成的配置信息（包含了所有参数）
        /// </summary>
        public string AllParamsSettingCfgStr { get; set; }

        /// <summary>
        /// 获取该车辆参数设置界面的所有参数类
        /// </summary>
        public List<ParamBaseViewModel> ParamBases { get; set; }

        private string _filePath = string.Empty;

        /// <summary>
        /// 修改参数下发弹窗
        /// </summary>
        public ObservableCollection<SavingDeviceModel> SavingDevices
        {
            get { return _savingDevices; }
            set { Set(() => SavingDevices, ref _savingDevices, value); }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { Set(() => ErrorMessage, ref _errorMessage, value); }
        }

        /// <summary>
        /// ParamBases must be set by the caller; without it the default loading-error warning is
        /// shown and nothing is sent.
        /// </summary>
        private void OnSave()
        {
            if (ParamBases == null)
            {
                ShowWarning();
                return;
            }

            StringBuilder sb = new StringBuilder();
            // In this mode the changed view models' SaveParams(false) output is the whole config
            // and user management is excluded; in the other mode MSSetViewModel is excluded
            // instead, and the changed blocks are also merged into the full config.
            if (SaveModifiedParams)
            {
                ParamBases.Where(p => p.IsDataChanged()).ToList().ForEach(b =>
                {
                    //排除掉如下参数类
                    if (b is DeviceInfoViewModel
                    || b is SerialDevSetViewModel
                    || b is UserManagementViewModel)
                    {
                        return;
                    }

                    sb.Append(b.SaveParams(false));
                });
            }
            else
            {
                ParamBases.Where(p => p.IsDataChanged()).ToList().ForEach(b =>
                {
                    //排除掉如下参数类
                    if (b is DeviceInfoViewModel
                    || b is SerialDevSetViewModel
                    || b is MSSetViewModel)
                    {
                        return;
                    }

                    sb.Append(b.SaveParams(true));
                });

                // sb then holds the changed blocks followed by the whole merged config.
                string mergedCfgStr = GetSaveMultiCfgStr(sb.ToString());
                sb.Append(mergedCfgStr);
            }

            // In the first mode sb is empty when nothing changed or every changed model was
            // excluded; in the second mode the appended full config makes it non-empty whenever
            // AllParamsSettingCfgStr has text.
            if (sb.Length == 0)
            {
                ErrorMessage = ResourceHelper.FindKey("SelectMultiSaveStatusParamNotChange");
                return;
            }

            // An empty device list also ends here, because All is true for an empty sequence.
            if (_savingDevices.All(d => d.HasConfiged))
            {
                ShowWarning(ResourceHelper.FindKey("DevAlreadyConfiged"));
                return;
            }

            // Every device that is not yet configured goes to the offline queue, cleared first so
            // devices of an earlier save are not queued again. The online queue is never filled
            // here, so DoOnlineConfig only acts if something else adds to it.
            _saveToMultiOfflineDeviceQueue.Clear();
            _savingDevices.Where(v => !v.HasConfiged).ToList().ForEach(d =>
            {
                DeviceModel targetDevice = DeviceManager.Instance.GetDevice(d.DevId);
                _saveToMultiOfflineDeviceQueue.Add(d);
            });

            _savedParamCfg = sb.ToString();
            CommonHelper.LogDebug($"saved config params:\r\n{sb}");
            // Path.GetTempFileName already returns a full path and creates the file, so Combine
            // yields that same path.
            string fileName = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
            var buff = Encoding.GetEncoding(936).GetBytes(sb.ToString());
            File.WriteAllBytes(fileName, buff);
            _filePath = fileName;
            CommonHelper.LogDebug($"local temp param file path: {fileName}");

            // Handles from a previous save are released first so the handle fields can be reused
            // for the new uploads.
            StopAll();
            DoOnlineConfig(_filePath);
            DoOfflineConfig(_filePath);
        }

        private void DoOnlineConfig(string cfgFilePath)
        {
            if (_saveToMultiOnlineDeviceQueue.Any())
            {
                StartDoOnlineUpload(cfgFilePath);
            }
        }

        /// <summary>
        /// Skips when no offline device is queued or the file info cannot be built.
        /// </summary>
        private void DoOfflineConfig(string cfgFilePath)
        {
            if (!_saveToMultiOfflineDeviceQueue.Any()
                || GetOfflineFileStruct(cfgFilePath, out GPSFile2SvrMD5Ex_S file) == false)
            {
                return;
            }

            StartUploadOffline(cfgFilePath, file);
        }

        /// <summary>
        /// Fills the fixed-size byte buffers the native struct expects: the temp file name in code
        /// page 936, and a param text "vYYYY.MM.DD.hh.mm.ss,&lt;ParamSourceDevId&gt;" built from
        /// local time. Array.Copy throws if the encoded text is longer than its buffer (64 or 116
        /// bytes), and unused bytes stay zero.
        /// </summary>
        private bool GetOfflineFileStruct(string cfgFilePath, out GPSFile2SvrMD5Ex_S file)
        {
            file = new GPSFile2SvrMD5Ex_S
            {
                szFileName = new byte[64],
                szParam = new byte[116],
                szMd5 = new byte[40],
                nFileType = ConstDef.GPS_OLF_TYPE_DEV_CONF
            };
            string strFileName = Path.GetFileName(cfgFilePath);
            // Returns false only when the path has no file-name part.
            if (string.IsNullOrEmpty(strFileName))
            {
                return false;
            }
            byte[] szByte = Encoding.GetEncoding(936).GetBytes(strFileName);
            Array.Copy(szByte, file.szFileName, szByte.Length);

            DateTime now = DateTime.Now;
            string dateString = $"v{now.Year:D4}.{now.Month:D2}.{now.Day:D2}.{now.Hour:D2}.{now.Minute:D2}.{now.Second:D2}";
            string sourceDev = ParamSourceDevId;
            string param = dateString + "," + sourceDev;

            // The param text uses Encoding.Default, unlike the file name.
            var szBytes = Encoding.Default.GetBytes(param);
            Array.Copy(szBytes, file.szParam, szBytes.Length);
            return true;
        }

        /// <summary>
        /// Each block of AllParamsSettingCfgStr whose header also appears among the changed blocks
        /// is replaced by its changed version, and the result is returned. Changed blocks whose
        /// header is absent from the full config are not added. The property itself is overwritten,
        /// so a later save merges into already-updated text. Regex.Matches throws on null input, so
        /// AllParamsSettingCfgStr must be set before a save in this mode.
        /// </summary>
        private string GetSaveMultiCfgStr(string changedBlocks)
        {
            Dictionary<string, string> changedBlocksDict = new Dictionary<string, string>();
            Dictionary<string, string> allBlocksDict = new Dictionary<string, string>();

            GetBlockInfo(AllParamsSettingCfgStr, allBlocksDict);
            GetBlockInfo(changedBlocks, changedBlocksDict);

            foreach (var p in changedBlocksDict)
            {
                if (allBlocksDict.ContainsKey(p.Key))
                {
                    // string.Replace swaps every occurrence of the old block text, so
                    // "[Gps]\r\nInterval = 10\r\n" becomes "[Gps]\r\nInterval = 30\r\n" when that
                    // is the changed block.
                    AllParamsSettingCfgStr = AllParamsSettingCfgStr.Replace(allBlocksDict[p.Key], changedBlocksDict[p.Key]);
                }
            }
            return AllParamsSettingCfgStr;
        }

        /// <summary>
        /// Maps each block header, with its CRLF, to the full matched block; when a header repeats,
        /// only its first block is kept.
        /// </summary>
        private void GetBlockInfo(string configStr, Dictionary<string, string> targetDict)
        {
            var matches = Regex.Matches(configStr, blockParamPattern);
            foreach (Match match in matches)
            {
                var changedBlock = match.Value;
                if (!string.IsNullOrEmpty(changedBlock))
                {
                    var blockName = Regex.Match(changedBlock, blockPattern)?.Value;
                    if (!string.IsNullOrEmpty(blockName) && !targetDict.ContainsKey(blockName))
                    {
                        targetDict.Add(blockName, changedBlock);
                    }
                }
            }
        }

        /// <summary>
        /// Shows a warning popup; msgContent defaults to the loading-error text, and afterAction,
        /// if given, runs on both confirm and cancel.
        /// </summary>
        private void ShowWarning(string msgContent = null, ICommand afterAction = null, int windowType = PopupWindowType.Message)
        {
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
            {
                Vm = new SimplePopupDialogViewModel
                {
                    Title = ResourceHelper.FindKey("WarningTitle"),
                    Message = msgContent ?? ResourceHelper.FindKey("LoadingErrorMsg"),
                    CancelCommand = afterAction,
                    ConfirmCommand = afterAction
                },
                WindowType = windowType
            });
        }

        /// <summary>
        /// Every queued offline device gets the same message and progress, set on the UI thread.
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

        #region 在线下发

        /// <summary>
        /// Opens the config file as a param file, starts its upload and registers
        /// OnRevUploadParamMsg for its messages; _paramFileHandle stays set until StopUpload.
        /// </summary>
        private void StartDoOnlineUpload(string filePath)
        {
            _vehicleSettingService.OpenDevParamFile(ref _paramFileHandle, filePath);
            _vehicleSettingService.StartUpload(_paramFileHandle);
            //设置上传消息回调
            _onlineUploadFUnMsgCb = OnRevUploadParamMsg;
            _vehicleSettingService.SetUploadMsgCB(_paramFileHandle, this.GetHandle(), _onlineUploadFUnMsgCb);
        }

        /// <summary>
        /// Errors stop the upload and show the error text, and completion moves on to creating
        /// per-device tasks; other messages are ignored.
        /// </summary>
        private void OnRevUploadParamMsg(int nMsg, int nParam, IntPtr pUsr)
        {
            switch (nMsg)
            {
                case (int)EMessage.MSG_ULFILEERROR:
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            StopUpload();
                            ErrorMessage = ErrorHelper.GetErrorString(nParam, ErrorComponent.COMPONENT_OPERATE);
                        });
                    }
                    break;
                case (int)EMessage.MSG_ULStart:
                    break;
                case (int)EMessage.MSG_ULComplete:
                    {
                        //上传完成
                        AddOnlineConfigTask();
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the server file ID and path of the uploaded file, then gives every online queued
        /// device that server file before queuing it and starting the manager.
        /// </summary>
        private void AddOnlineConfigTask()
        {
            //填充svrFileNo和svrFileName
            int svrId = 0;
            // The 260-byte unmanaged buffer receives the path and is freed right after it is read
            // as an ANSI null-terminated string.
            IntPtr pszBuf = Marshal.AllocHGlobal(260);
            _vehicleSettingService.GetDestFileName(_paramFileHandle, ref svrId, pszBuf);
            string svrFilePath = Marshal.PtrToStringAnsi(pszBuf);
            Marshal.FreeHGlobal(pszBuf);

            // The destination name is read first because StopUpload closes the handle it comes
            // from.
            StopUpload();
            //创建任务队列
            _saveToMultiOnlineDeviceQueue.ForEach(d =>
            {
                d.SvrId = svrId;
                d.SvrFilePath = svrFilePath;
                OnlineDevParamConfigManager.Instance.AddOnlineTask(d);
            });
            OnlineDevParamConfigManager.Instance.Start(null);
        }

        #endregion

        #region 离线下发

        /// <summary>
        /// Opens an upload handle, attaches the file struct and source path, and registers
        /// OnUploadOfflineFile before starting, so the callback is in place for the first upload
        /// message.
        /// </summary>
        private void StartUploadOffline(string wszSrcFile, GPSFile2SvrMD5Ex_S pFileInfo)
        {
            IntPtr infoPtr = CommonHelper.GetStructPtr(pFileInfo);
            NETCLIENT_ULOpenFile2SvrMD5Ex(ref _offlineUploadHandle);
            NETCLIENT_ULSetFileInfoMD5ExW(_offlineUploadHandle, wszSrcFile, infoPtr);
            _fUnMsgCb = OnUploadOfflineFile;
            NETCLIENT_ULSetUploadMsgCB(_offlineUploadHandle, this.GetHandle(), _fUnMsgCb);
            NETCLIENT_ULStartUpload(_offlineUploadHandle);
        }

        private void OnUploadOfflineFile(int nMsg, int nParam, IntPtr pUsr)
        {
            // Messages that arrive after StopOfflineUpload has reset the handle are ignored.
            if (_offlineUploadHandle == 0)
            {
                return;
            }

            if (nMsg == (int)EMessage.MSG_ULFILEERROR)
            {
                StopOfflineUpload();
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ErrorMessage = ErrorHelper.GetErrorString(nParam, ErrorComponent.COMPONENT_OPERATE);
                });
            }
            else if (nMsg == (int)EMessage.MSG_ULComplete)
            {
                // The destination file ID is read before the handle is closed; an ID of 0 or less
                // creates no offline task and leaves the device status unchanged.
                int nResFileID = 0;
                NETCLIENT_ULGetDestFileID(_offlineUploadHandle, ref nResFileID);
                StopOfflineUpload();
                //开始下达离线配置任务
                if (nResFileID > 0)
                {
                    UpdateOfflineDevStatus(ResourceHelper.FindKey("AddOfflineTask"), 50);

                    // Device IDs are passed in UTF-8 form; OnDownDataCb is kept in _fUNMsgCBPLSet
                    // for the native side, and _assignFileHandle receives the task handle.
                    var devIdNos = _saveToMultiOfflineDeviceQueue.Select(d => d.DevId.ToUtf8DevId()).ToList();
                    _fUNMsgCBPLSet = OnDownDataCb;
                    NETCLIENT_MCSetMulDevOflTask(
                        devIdNos.ToArray(),
                        (uint)devIdNos.Count,
                        nResFileID,
                        3/*设备参数设置任务*/,
                        this.GetHandle(),
                        _fUNMsgCBPLSet,
                        ref _assignFileHandle);
                }
            }
        }

        /// <summary>
        /// Failure marks every offline device as failed at 50 and per-device success is ignored;
        /// finish sets 100, releases the task handle and writes one log entry per queued device,
        /// each carrying the saved config text.
        /// </summary>
        private void OnDownDataCb(int nType, IntPtr pData, IntPtr pusr)
        {
            if (nType == (int)EMessage.MSG_SETTASKFAILED)
            {
                UpdateOfflineDevStatus(ResourceHelper.FindKey("AddOfflineTaskFailed"), 50);

            }
            else if (nType == (int)EMessage.MSG_SETTASKSUCCEED)
            {
            }
            else if (nType == (int)EMessage.MSG_SETTASKFINISH)
            {
                UpdateOfflineDevStatus(ResourceHelper.FindKey("AddOfflineTaskSuc"), 100);
                StopAssignOfflineTask();

                var logs = new List<UserLogJsonModel>();

                _saveToMultiOfflineDeviceQueue.ForEach(v => 
                {
                    logs.Add(new UserLogJsonModel
                    {
                        MainType = 2, //参数设置
                        SubType = 23, //参数设置（离线）
                        DevId = v.DevId,
                        Param1 = _appGlobalData.LocalAddr,
                        Param2 = _appGlobalData.MacAddr,
                        Param3 = _appGlobalData.PcLoginUsrName,
                        SourceType = 1,
                        Remark = _savedParamCfg
                    });
                });
                _userLogService.WriteLogs(logs);
            }
        }

        #endregion

        /// <summary>
        /// Releases all three native handles; each Stop method does nothing for a handle that is
        /// already 0.
        /// </summary>
        private void StopAll()
        {
            StopUpload();
            StopOfflineUpload();
            StopAssignOfflineTask();
        }

        /// <summary>
        /// The check runs before dispatch while the close and reset run as UI-thread work, so the
        /// field can still be non-zero until that work has run.
        /// </summary>
        private void StopUpload()
        {
            if (_paramFileHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _vehicleSettingService.StopUpload(_paramFileHandle);
                    _vehicleSettingService.CloseUpload(_paramFileHandle);
                    _paramFileHandle = 0;
                });
            }
        }

        /// <summary>
        /// The zero check runs inside the UI-thread work, so a second call queued before the first
        /// has run finds 0 and closes nothing twice.
        /// </summary>
        private void StopOfflineUpload()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_offlineUploadHandle != 0)
                {
                    NETCLIENT_ULCloseUpload(_offlineUploadHandle);
                    _offlineUploadHandle = 0;
                }
            });
        }

        /// <summary>
        /// Releases the multi-device task handle on the UI thread with the same zero check inside
        /// the dispatched work.
        /// </summary>
        private void StopAssignOfflineTask()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_assignFileHandle != 0)
                {
                    NETCLIENT_CMDReleaseHandle(_assignFileHandle);
                    _assignFileHandle = 0;
                }
            });
        }
    }
}
