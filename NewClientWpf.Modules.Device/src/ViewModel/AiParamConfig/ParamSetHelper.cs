/*
 * Exchanges AI parameters with devices through the native NetApi client and reports results
 * through Action fields. GetAiParameter downloads a device's parameter text in chunks and reports
 * it through OnGetParam. SetAiParameter saves the JSON to a file, uploads it to the server, and
 * then either pushes it to one device (reported through OnSetParam) or assigns it as an offline
 * task to a comma-separated device list (reported through OnOfflineSetParam). StartDownDevSubInfo
 * fetches device details into LsCurrDetailInfo and DevTerminalModelData and reports through
 * OnGetDeviceDetail. Each native handle sits in a field that is zeroed when closed. Callbacks read
 * shared fields such as currDevId, aiType and strSetparmter, so a new call replaces the state an
 * unfinished one reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Resources;
using NewClientWpf.Model;
using NewClientWpf.Service;
using System.Windows.Controls;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using System.Windows.Interop;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using CommonServiceLocator;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure.Interfaces;
using Prism.Events;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;

namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    /// <summary>
    /// Shared through the lazily created Instance. The constructor resolves its services from the
    /// ServiceLocator, so the container must be set up before first use.
    /// </summary>
    public class ParamSetHelper
    {
        /// <summary>
        /// Within this class entries are only added, one per DevID, and the first terminal model
        /// seen for a device is kept even if later messages report another.
        /// </summary>
        public List<DevTerminalModel> DevTerminalModelData { get; set; }

        public const string JH8A323 = "-323-";
        public const string JI7A_E = "JI7A_E";
        public const string JS1AD = "JS1A-D";
        public const string JS6AE = "JS6AE";
        public const string MVR_DSC_AI2E = "MVR-DSC-AI2E";
        /// <summary>
        /// 智能开发板(视频加密版）
        /// </summary>
        public const string JI7ANT528 = "JI7A-NT528";
        /// <summary>
        /// SF04A
        /// </summary>
        public const string SF04A = "SF04A";

        /// <summary>
        /// 驾驶状态检测设备证件OCR读卡 AI+
        /// </summary>
        public const int DsmYZ = 81;

        /// <summary>
        /// ADAS设备证件OCR读卡 AI+
        /// </summary>
        public const int AdasYZ = 80;

        /// <summary>
        /// Device targeted by the latest GetAiParameter or SetAiParameter call. Callbacks use it
        /// for logging and for the device push, so a newer call changes what an unfinished one logs
        /// and targets.
        /// </summary>
        public string currDevId;

        public const string D2 = "JH5S-D2";

        /// <summary>
        /// 整机型号：JS6A
        /// </summary>
        public const string JS6A = "JS6-A";

        public const string JS6AN = "JS6-AN";

        /// <summary>
        /// MCU型号 JH5S21
        /// </summary>
        public const string MCUJH5S21 = "JH5S21";

        public const string MCUJH5S32 = "JH5S32";


        #region 成员变量

        /// <summary>
        /// File type of the current get or set call; UpFUNMsgCB passes it on when pushing the
        /// server file to the device.
        /// </summary>
        int aiType;
        /// <summary>
        /// Native download handle for GetAiParameter; nonzero means a download is open that
        /// StopGetAiParameter must close.
        /// </summary>
        int _getParamHandle;
        #endregion

        #region 构造函数
        public ParamSetHelper()
        {
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
            // Stored in a readonly field so the delegate instance handed to native code in
            // StartDownDevSubInfo stays referenced for the helper's lifetime.
            _funDownDevSubInfoCbEx = OnDownDevSubInfoCbEx;
            LsCurrDetailInfo = new List<DeviceDetailInfoModel>();
            _appLogServiceData = ServiceLocator.Current.GetInstance<IUserLogService>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            DevTerminalModelData = new List<DevTerminalModel>();
        }
        #endregion
        /// <summary>
        /// Every callback delegate passed to the native download is added here so a managed
        /// reference to it remains; entries are never removed, so each list grows by one per
        /// accepted GetAiParameter call.
        /// </summary>
        private readonly List<NetApi.FUNMsgCB> lsFunMsg = new List<NetApi.FUNMsgCB>();
        private readonly List<NetApi.FUNDataCB> lsFunData = new List<NetApi.FUNDataCB>();
        /// <summary>
        /// Accumulates the downloaded parameter text; OnFUNDataCB fills it and the normal stop
        /// message reports it.
        /// </summary>
        string strGetParameter = string.Empty;
        /// <summary>
        /// Text of the last parameter file sent, included in the user log entries written on
        /// success.
        /// </summary>
        string strSetparmter = string.Empty;

        /// <summary>
        /// Example: {"w":1920,"h":1080} becomes {"w":1919,"h":1079}, while 1920.5 or 0.1080 stay
        /// unchanged because a neighbouring dot also blocks the match.
        /// </summary>
        public string FiterSendJson(string json)
        {
            // Only standalone 1920 and 1080 values are replaced; longer numbers such as 19200 or
            // 10800 are left as they are.
            json = Regex.Replace(json, @"(?<![\d.])1920(?![\d.])", "1919");
            return Regex.Replace(json, @"(?<![\d.])1080(?![\d.])", "1079");
        }

        /// <summary>
        /// 获取ai参数字符串
        /// </summary>
        /// <param name="devId"></param>
        public void GetAiParameter(string devId, int type)
        {
            // Assigned before the click guard, so even a call the guard rejects changes the device
            // that later callbacks log.
            currDevId = devId;
            //防止暴力点击参数配置按钮，造成获取 266错误
            if (hasGetPar)
            {
                return;
            }
            hasGetPar = true;
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(3000);
                hasGetPar = false;
            });
            // Closes any download still open from an earlier call before the handle field is
            // reused.
            StopGetAiParameter();
            aiType = type;
            hasGetJson = string.Empty;
            // Cleared so a download that stops without delivering data reports an empty string
            // rather than the previous device's text.
            strGetParameter = string.Empty;
            NetApi.NETCLIENT_DLOpenDevDownloadFile(ref _getParamHandle, devId, type);
            NetApi.FUNMsgCB funMsg = OnFUNMsgCB;
            // Kept in lsFunMsg, like funData in lsFunData below, so the delegates the native side
            // calls back into remain referenced.
            lsFunMsg.Add(funMsg);
            NetApi.NETCLIENT_DLSetDevDownloadFileMsgCB(_getParamHandle, IntPtr.Zero, funMsg);
            NetApi.FUNDataCB funData = OnFUNDataCB;
            lsFunData.Add(funData);
            NetApi.NETCLIENT_DLSetDevDownloadFileDataCB(_getParamHandle, IntPtr.Zero, funData);
            // Results arrive asynchronously through OnFUNDataCB and OnFUNMsgCB.
            NetApi.NETCLIENT_DLStartDevDownloadFile(_getParamHandle);
        }

        /// <summary>
        /// Stops and closes the download and zeroes the handle; with no open download it does
        /// nothing.
        /// </summary>
        public void StopGetAiParameter()
        {
            if (_getParamHandle != 0)
            {
                NetApi.NETCLIENT_DLStopDevDownloadFile(_getParamHandle);
                NetApi.NETCLIENT_DLCloseDevDownloadFile(_getParamHandle);
                _getParamHandle = 0;
            }
        }

        /// <summary>
        /// Receives success plus either the parameter text or an error string; it can fire more
        /// than once per download, see OnFUNDataCB and OnFUNMsgCB.
        /// </summary>
        public Action<bool, string> OnGetParam;

        /// <summary>
        /// Handles download status; these invocations are not dispatched to the UI thread, unlike
        /// the upload handlers that go through DispatcherHelper.
        /// </summary>
        private void OnFUNMsgCB(int nMsg, int nParam, IntPtr pUsr)
        {
            switch (nMsg)
            {
                case NetApi.FUN_MSG_START_ERR:
                    string startErrorMessage = ErrorHelper.GetErrorString(nParam, 10000);
                    OnGetParam?.Invoke(false, startErrorMessage);
                    break;
                case NetApi.FUN_MSG_STOP_NORMAL:
                    // A normal stop reports the accumulated text again, even if OnFUNDataCB
                    // already reported it when the data ended with a closing brace.
                    OnGetParam?.Invoke(true, strGetParameter);
                    CommonHelper.LogDebug($"Get Finish  DevID: {currDevId}   Get Ai Parameter : {strGetParameter}");
                    break;
            }
        }

        /// <summary>
        /// Each chunk is read as nLen ANSI bytes; position 0 starts a new buffer and any other
        /// position appends, so chunks are taken in arrival order.
        /// </summary>
        private void OnFUNDataCB(IntPtr pBuf, int nLen, int nPos, IntPtr pUsr)
        {
            var strFileData = Marshal.PtrToStringAnsi(pBuf, nLen);
            if (nPos == 0)
            {
                strGetParameter = strFileData;
            }
            else
            {
                strGetParameter += strFileData;
            }
            var lastStr = strGetParameter.Trim();

            // Each time the trimmed accumulated text ends with '}' it is reported. For example,
            // chunks {"a":1 then } report once, after the second; a chunk that ends on the brace
            // of a nested object also triggers a report.
            if (lastStr.EndsWith("}"))
            {
                CommonHelper.LogDebug($" DevID: {currDevId}   " + $"Get Ai Parameter : {strGetParameter}");
                OnGetParam?.Invoke(true, strGetParameter);
            }
        }

        /// <summary>
        /// Uploads only when the file info struct can be built, which needs a non-empty file name;
        /// otherwise nothing is sent and no callback fires.
        /// </summary>
        public void SetAiParameterOffline(string cfgFilePath, int fileType)
        {

            if (GetOfflineFileStruct(cfgFilePath, out var file, fileType))
            {
                StartUploadOffline(cfgFilePath, file);
                // The file text is read after the upload has started and is used only for the log
                // entries prepared in OnUploadOfflineFile.
                if (File.Exists(cfgFilePath))
                {
                    strSetparmter = File.ReadAllText(cfgFilePath);
                }
            }
        }

        /// <summary>
        /// Receives the handle of the multi-device offline task created in OnUploadOfflineFile.
        /// </summary>
        private int _assignFileHandle;
        private int _paramFileHandle;

        /// <summary>
        /// Opens a server upload, binds it to currDevId, attaches the file info and starts it;
        /// OnUploadOfflineFile follows its messages, with this object's GetHandle value as the user
        /// pointer.
        /// </summary>
        private void StartUploadOffline(string wszSrcFile, GPSFile2SvrMD5Ex_S pFileInfo)
        {
            IntPtr ptrFileInfo = CommonHelper.GetStructPtr(pFileInfo);
          
            _offlineUploadHandle = 0;
            NetApi.NETCLIENT_ULOpenFile2SvrMD5Ex(ref _offlineUploadHandle);
            NetApi.NETCLIENT_ULOpenDevParamFileSetDevIDNO(_offlineUploadHandle, currDevId);
            NetApi.NETCLIENT_ULSetFileInfoMD5ExW(_offlineUploadHandle, wszSrcFile, ptrFileInfo);
            NetApi.FUNMsgCB funMsg = OnUploadOfflineFile;
            lsOffFunMsg.Add(funMsg);
            NetApi.NETCLIENT_ULSetUploadMsgCB(_offlineUploadHandle, this.GetHandle(), funMsg);
            NetApi.NETCLIENT_ULStartUpload(_offlineUploadHandle);
          
        }

        /// <summary>
        /// Handle of the current offline server upload; zero once StopOfflineUpload has run, which
        /// makes OnUploadOfflineFile ignore further messages.
        /// </summary>
        private int _offlineUploadHandle;

        private readonly List<NetApi.FUNMsgCB> lsOffFunMsg = new List<NetApi.FUNMsgCB>();

        /// <summary>
        /// On a normal stop the server file ID is read and the upload closed. The file is then
        /// assigned as an offline task to every device in multipleDevID, and the outcome arrives in
        /// OnDownDataCb.
        /// </summary>
        private void OnUploadOfflineFile(int nMsg, int nParam, IntPtr pUsr)
        {
            if (_offlineUploadHandle == 0)
            {
                return;
            }
            if (nMsg == NetApi.FUN_MSG_START_ERR)
            {
                StopOfflineUpload();

                // The failure is reported on the UI thread.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    OnOfflineSetParam.Invoke(false, ErrorHelper.GetErrorString(nParam, 10000));
                });
            }
            else if (nMsg == NetApi.FUN_MSG_STOP_NORMAL)
            {
                int destFileId = 0;
                // The file ID is read before StopOfflineUpload, which closes and zeroes the
                // handle.
                NetApi.NETCLIENT_ULGetDestFileID(_offlineUploadHandle, ref destFileId);
                StopOfflineUpload();
                // A file ID of zero or less creates no task, and OnOfflineSetParam is then never
                // called for this upload.
                if (destFileId > 0)
                {
                    NetApi.FUNDownDataCB funData = OnDownDataCb;
                    lsFundDown.Add(funData);
                    // multipleDevID is comma-separated, so "A,B" gives two device IDs and two log
                    // entries. Both lists are cleared first so only this task's devices are sent
                    // and logged.
                    var strDevIds = multipleDevID.Split(',');
                    lsDevIds.Clear();
                    logs.Clear();
                    foreach (var strDevId in strDevIds)
                    {
                        lsDevIds.Add(strDevId.ToUtf8DevId());
                        // Entries are prepared now but written only when OnDownDataCb sees
                        // completion; MainType 2 and SubType 23 match the online log written in
                        // OnFUNMsgCb.
                        logs.Add(new UserLogJsonModel()
                        {
                            MainType = 2,
                            SubType = 23,
                            DevId = strDevId,
                            Param1 = _appGlobalData.LocalAddr,
                            Param2 = _appGlobalData.MacAddr,
                            Param3 = _appGlobalData.PcLoginUsrName,
                            SourceType = 1,
                            Remark = strSetparmter,
                        });
                    }

                    // currAiType is the type passed to the last SetAiParameter call, or the
                    // AiParameter default before any call.
                    NetApi.NETCLIENT_MCSetMulDevOflTask(lsDevIds.ToArray(), (uint)lsDevIds.Count, destFileId, currAiType, this.GetHandle(), funData, ref _assignFileHandle);
                }
            }
        }

        int currAiType = (byte)DeviceParaType.AiParameter;
        /// <summary>
        /// Comma-separated device IDs for the pending offline task, set by SetAiParameter when
        /// onLine is false.
        /// </summary>
        string multipleDevID;

        private readonly List<NetApi.FUNDownDataCB> lsFundDown = new List<NetApi.FUNDownDataCB>();

        /// <summary>
        /// An error passes the code carried in pData, progress messages are ignored, and completion
        /// reports success and writes the prepared log entries in one batch. OnOfflineSetParam is
        /// invoked on the calling thread here.
        /// </summary>
        private void OnDownDataCb(int nType, IntPtr pData, IntPtr pusr)
        {
            if (nType == NetApi.OFFLINE_TASK_MSG_CB_TYPE_ERR)
            {
                OnOfflineSetParam.Invoke(false, ErrorHelper.GetErrorString(pData.ToInt32(), 10000));
            }
            else if (nType == NetApi.OFFLINE_TASK_MSG_CB_TYPE_PROGRESS)
            {
            }
            else if (nType == NetApi.OFFLINE_TASK_MSG_CB_TYPE_COMPLETE)
            {
                OnOfflineSetParam.Invoke(true, ResourceHelper.FindKey("AI_paramSendModifySuccess"));

                _appLogServiceData.WriteLogs(logs);
            }
        }

        /// <summary>
        /// Builds the struct with fixed-size arrays: 64 bytes for the name, 116 for the parameter
        /// field and 40 for the MD5, which stays all zero. It returns false only when the path has
        /// no file name.
        /// </summary>
        private bool GetOfflineFileStruct(string cfgFilePath, out GPSFile2SvrMD5Ex_S file, int fileType = 3)
        {
            file = new GPSFile2SvrMD5Ex_S
            {
                szFileName = new byte[64],
                szParam = new byte[116],
                szMd5 = new byte[40],
                nFileType = fileType
            };
            string fileName = Path.GetFileName(cfgFilePath);
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            // The name is encoded with code page 936. Array.Copy throws if the encoded name
            // exceeds 64 bytes; shorter names leave the remaining bytes zero.
            byte[] fileNameBytes = Encoding.GetEncoding(936).GetBytes(fileName);
            Array.Copy(fileNameBytes, file.szFileName, fileNameBytes.Length);
            DateTime now = DateTime.Now;
            // Yields a 20-character tag of the form vYYYY.MM.DD.hh.mm.ss from the local clock;
            // with the comma appended, the parameter field holds 21 bytes.
            string version = string.Format("v{0:D4}.{1:D2}.{2:D2}.{3:D2}.{4:D2}.{5:D2}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
            string extra = string.Empty;
            string param = version + "," + extra;
            byte[] paramBytes = Encoding.UTF8.GetBytes(param);
            Array.Copy(paramBytes, file.szParam, paramBytes.Length);
            return true;
        }

        /// <summary>
        /// Closing and zeroing the handle go through DispatcherHelper.CheckBeginInvokeOnUI, so they
        /// may happen after this method returns.
        /// </summary>
        private void StopOfflineUpload()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_offlineUploadHandle != 0)
                {
                    NetApi.NETCLIENT_ULCloseUpload(_offlineUploadHandle);
                    _offlineUploadHandle = 0;
                }
            });
        }

        /// <summary>
        /// Receives success and a message for the offline path, from the upload failure branch and
        /// from OnDownDataCb.
        /// </summary>
        public Action<bool, string> OnOfflineSetParam;

        /// <summary>
        /// Rebuilt for each completed upload in OnUploadOfflineFile and passed to the native
        /// offline task call.
        /// </summary>
        private List<GPSDeviceIDNO_S> lsDevIds = new List<GPSDeviceIDNO_S>();
        private List<UserLogJsonModel> logs = new List<UserLogJsonModel>();

        /// <summary>
        /// Created on first access and returned on every later access.
        /// </summary>
        public static ParamSetHelper Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ParamSetHelper();
                }
                return _Instance;
            }
        }

        private static void InitSession()
        {
        }

        private static ParamSetHelper _Instance;
        /// <summary>
        /// True during the 3-second window after GetAiParameter accepts a call.
        /// </summary>
        bool hasGetPar;


        #region

        /// <summary>
        /// 设置ai参数（升级功能）
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="parameterJson"></param>
        /// <param name="aiType"></param>
        /// <param name="onLine"></param>
        public void SetAiParameter(string devId, string parameterJson, int aiType, bool onLine = true)
        {
            // currAiType, currDevId and aiType are overwritten first, so the callbacks of this run
            // read the values of this call.
            currAiType = aiType;
            #region 把文件从字符串转到workthing下的文件
            CommonHelper.LogDebug($"Send Ai Parameter: {parameterJson}");
            currDevId = devId;
            this.aiType = aiType;
            string aiParameterFilePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "AiParameterFile");
            // Files are named to the second, so two calls within the same second write the same
            // file and the later text replaces the earlier.
            string strFilename = Path.Combine(aiParameterFilePath, "AiParameter" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".json");
            if (!Directory.Exists(aiParameterFilePath))
                Directory.CreateDirectory(aiParameterFilePath);
            File.WriteAllText(strFilename, parameterJson);
            #endregion

            if (!onLine)
            {
                // Here devId may hold comma-separated IDs: OnUploadOfflineFile splits
                // multipleDevID, while StartUploadOffline binds the upload to currDevId, the
                // unsplit string.
                multipleDevID = devId;
                // aiType becomes the file type stored in the offline file info.
                SetAiParameterOffline(strFilename, aiType); 
                return;
            }

            #region 获取包内信息

            OnUpgrade(strFilename, aiType);

            #endregion
        }

        /// <summary>
        /// Online path: opens a server upload for the file with aiType as its type, binds it to
        /// currDevId and starts it; UpFUNMsgCB continues once the upload ends.
        /// </summary>
        private void OnUpgrade(string FilePath, int aiType)
        {
            byte[] bFilePathName = Encoding.UTF8.GetBytes(Path.GetFileName(FilePath));
            GPSFile2SvrMD5Ex_S gpsFile;
            gpsFile = new GPSFile2SvrMD5Ex_S();
            gpsFile.szFileName = bFilePathName;
            gpsFile.nFileType = aiType;
            FileInfo fileInfo = new FileInfo(FilePath);
            gpsFile.nFileLength = Convert.ToInt32(fileInfo.Length);
            BytesToGPSDEVUpgradeFileEx_S(gpsFile);
            _upHandle = 0;
            NetApi.NETCLIENT_ULOpenFile2SvrMD5(ref _upHandle, FilePath, aiType);
            NetApi.NETCLIENT_ULOpenDevParamFileSetDevIDNO(_upHandle, currDevId);

            NetApi.FUNMsgCB funMsg = UpFUNMsgCB;
            lsfUNMsgCBUpLoad.Add(funMsg);
            NetApi.NETCLIENT_ULSetUploadMsgCB(_upHandle, this.GetHandle(), funMsg);
            //调用此函数启动上传文件。该函数会调用回调函数返回上传进度。
            NetApi.NETCLIENT_ULStartUpload(_upHandle);

            // Read after the upload has started; the text is used only for the log written in
            // OnFUNMsgCb.
            if (File.Exists(FilePath))
            {
                strSetparmter = File.ReadAllText(FilePath);
            }
        }

        /// <summary>
        /// 把包信息转到升级文件信息结构体内
        /// </summary>
        /// <param name="gpsFile"></param>
        /// <returns></returns>
        IntPtr BytesToGPSDEVUpgradeFileEx_S(GPSFile2SvrMD5Ex_S gpsFile)
                {
                    //232=64+4+40+4+1+1+116
                    int index = 0;
                    //按顺序复制

                    byte[] temp = new byte[232];

                    byte[] szFileName = gpsFile.szFileName;
                    Array.Copy(szFileName, 0, temp, index, szFileName.Length);
                    index += 64;

                    byte[] nDevType = BitConverter.GetBytes(gpsFile.nDevType);
                    Array.Copy(nDevType, 0, temp, index, nDevType.Length);
                    index += 4;

                    byte[] szMd5 = gpsFile.szMd5;
                    // A null MD5 is replaced by 40 zero-valued bytes so the field is always
                    // written at full length.
                    if (szMd5 == null)
                    {
                        //文件名中不包含版本号则MD5值传40个'0';
                        szMd5 = new byte[40];
                    }
                    Array.Copy(szMd5, 0, temp, index, szMd5.Length);
                    index += 40;

                    byte[] nFileType = BitConverter.GetBytes(gpsFile.nFileType);
                    Array.Copy(nFileType, 0, temp, index, nFileType.Length);
                    index += 4;

                    byte[] nFactoryType = BitConverter.GetBytes(gpsFile.nFactoryType);
                    Array.Copy(nFactoryType, 0, temp, index, nFactoryType.Length);
                    index++;

                    nDevType = BitConverter.GetBytes(gpsFile.nDevType);
                    Array.Copy(nDevType, 0, temp, index, nDevType.Length);
                    index++;

                    if (gpsFile.szParam != null)
                    {
                        byte[] szParam = gpsFile.szParam;
                        Array.Copy(szParam, 0, temp, index, szParam.Length);
                    }
                   
                    int nStructLen = Marshal.SizeOf(typeof(GPSFile2SvrMD5Ex_S));
                    // The memory comes from Marshal.AllocHGlobal and is not freed here; whoever
                    // keeps the returned pointer must release it with Marshal.FreeHGlobal.
                    IntPtr intPtr = Marshal.AllocHGlobal(nStructLen);
                    Marshal.Copy(temp, 0, intPtr, nStructLen);
                    return intPtr;
                }

        /// <summary>
        /// Holds the server-upload message delegates so they stay referenced; grows by one per
        /// online set.
        /// </summary>
        private readonly List<NetApi.FUNMsgCB> lsfUNMsgCBUpLoad = new List<NetApi.FUNMsgCB>();
        /// <summary>
        /// Handle of the online server upload opened in OnUpgrade.
        /// </summary>
        private int _upHandle;
        /// <summary>
        /// Server ID filled in by NETCLIENT_ULGetDestFileName and passed to the device upload in
        /// UpLoadToDev.
        /// </summary>
        private int _serverID;

        /// <summary>
        /// 上传并下载，并使用改变在线模式指令
        /// </summary>
        /// <param name="nMsg"></param>
        /// <param name="nParam"></param>
        /// <param name="pUsr"></param>
        public void UpFUNMsgCB(int nMsg, int nParam, IntPtr pUsr)
        {
            // The whole handler runs through the UI dispatcher.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                switch (nMsg)
                {
                    case NetApi.FUN_MSG_START_ERR:
                        string startErrorMessage = ErrorHelper.GetErrorString(nParam, 10000);
                        OnSetParam.Invoke(false, startErrorMessage);
                        break;
                    case NetApi.FUN_MSG_STOP_DETAIL:
                        break;
                    case NetApi.FUN_MSG_STOP_NORMAL:
                        // A 260-byte unmanaged buffer receives the server file name; it is freed
                        // right after the name is read as an ANSI string.
                        IntPtr destFileIntP = Marshal.AllocHGlobal(260);

                        NetApi.NETCLIENT_ULGetDestFileName(_upHandle, ref _serverID, destFileIntP);
                        // The upload is stopped and closed before the device push starts, so the
                        // push relies only on the name and server ID already read.
                        NetApi.NETCLIENT_ULStopUpload(_upHandle);
                        NetApi.NETCLIENT_ULCloseUpload(_upHandle);
                        string destFile = Marshal.PtrToStringAnsi(destFileIntP);
                        Marshal.FreeHGlobal(destFileIntP);
                        // Starts the second stage, pushing the server file to currDevId with the
                        // current aiType; its result arrives in OnFUNMsgCb.
                        UpLoadToDev(currDevId, destFile, aiType);

                        int destFileId = 0;
                        NetApi.NETCLIENT_ULGetDestFileID(_upHandle, ref destFileId);
                        break;
                }
            });
        }
        /// <summary>
        /// 上传到设备
        /// </summary>
        void UpLoadToDev(string devId, string file, int type)
        {
            // Opens a device upload for the server file named by the server ID and file name,
            // registers OnFUNMsgCb and starts it; StopUpLoadToDev closes it.
            NetApi.NETCLIENT_DUOpenDevUploadFile(ref upLoadDevHandle, devId, type, "", _serverID, file);
            NetApi.FUNMsgCB funOpenMsg = OnFUNMsgCb;
            lsFUNMsgCBUploadDev.Add(funOpenMsg);
            NetApi.NETCLIENT_DUSetDevUploadFileMsgCB(upLoadDevHandle, IntPtr.Zero, funOpenMsg);
            NetApi.NETCLIENT_DUStartDevUploadFile(upLoadDevHandle);
        }

        private readonly List<NetApi.FUNMsgCB> lsFUNMsgCBUploadDev = new List<NetApi.FUNMsgCB>();
        /// <summary>
        /// Handle of the device push; nonzero until StopUpLoadToDev closes it.
        /// </summary>
        private int upLoadDevHandle;


        /// <summary>
        /// Does nothing when no device push is open.
        /// </summary>
        public void StopUpLoadToDev()
        {
            if (upLoadDevHandle != 0)
            {
                NetApi.NETCLIENT_DUStopDevUploadFile(upLoadDevHandle);
                NetApi.NETCLIENT_DUCloseDevUploadFile(upLoadDevHandle);
                upLoadDevHandle = 0;
            }
        }

        /// <summary>
        /// Receives success and a message for the online path, from both the server upload stage
        /// and the device push stage.
        /// </summary>
        public Action<bool, string> OnSetParam;

        /// <summary>
        /// 服务器上传到设备状态改变
        /// </summary>
        /// <param name="nMsg"></param>
        /// <param name="nParam"></param>
        /// <param name="pUsr"></param>
        private void OnFUNMsgCb(int nMsg, int nParam, IntPtr pUsr)
        {
            // Final stage of the online path; unlike UpFUNMsgCB, it is not dispatched to the UI
            // thread.
            switch (nMsg)
            {
                case NetApi.FUN_MSG_START_ERR:
                    string startErrorMessage = ErrorHelper.GetErrorString(nParam, 10000);
                    OnSetParam.Invoke(false, startErrorMessage);
                    break;
                case NetApi.FUN_MSG_STOP_NORMAL:
                    // Success reports the localized text for key AI_paramnotSetSuccess and writes
                    // one user log entry that includes strSetparmter.
                    OnSetParam.Invoke(true, ResourceHelper.FindKey("AI_paramnotSetSuccess"));
                    _appLogServiceData.WriteLog(2, 23, currDevId, _appGlobalData.LocalAddr, _appGlobalData.MacAddr, strSetparmter, _appGlobalData.PcLoginUsrName, null);
                    break;
            }
        }

        #endregion


        #region 获取设备信息

        /// <summary>
        /// Receives the accumulated detail list; hasReceive limits it to one call per 3-second
        /// window.
        /// </summary>
        public Action<List<DeviceDetailInfoModel>> OnGetDeviceDetail;

        /// <summary>
        /// Set once OnGetDeviceDetail has fired; cleared by StartDownDevSubInfo and again 3 seconds
        /// after each handled callback.
        /// </summary>
        bool hasReceive;

        /// <summary>
        /// A data message is decoded into a DeviceDetailInfoModel and added on the UI thread. An
        /// error or completion closes the download, and completion reports the list if a data
        /// message has not already done so.
        /// </summary>
        private void OnDownDevSubInfoCbEx(Int32 nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType == NetApi.DOWNLOAD_TASK_MSG_CB_TYPE_MSG)
            {
                GPSDevSubInfo gpsDeviceSubInfoEx =
                    pData.IntPtrToStruct<GPSDevSubInfo>();
                var strIdno = CommonHelper.GetStringFromBytes(gpsDeviceSubInfoEx.szIDNO);
                // Messages for devices that DeviceManager does not know are dropped, and the
                // return skips the hasReceive reset scheduled at the end.
                var devModel = DeviceManager.Instance.GetDevice(strIdno);
                if (devModel == null)
                {
                    return;
                }
                List<byte> lsTemp = new List<byte>();
                for (int i = 0; i < devModel.ChannelNum; i++)
                {
                    lsTemp.Clear();
                    for (int j = i * CommonHelper.BODM_MAX_DEV_SUB_INFO_IPC_SIZE;
                            j < (i + 1) * CommonHelper.BODM_MAX_DEV_SUB_INFO_IPC_SIZE;
                            j++)
                    {
                        if (j >= gpsDeviceSubInfoEx.szIPCModelNo.Length)
                        {
                            break;
                        }
                        lsTemp.Add(gpsDeviceSubInfoEx.szIPCModelNo[j]);
                    }
                    var ipcModelno = CommonHelper.GetStringFromBytes(lsTemp.ToArray());

                    lsTemp.Clear();
                    for (int j = i * CommonHelper.BODM_MAX_DEV_SUB_INFO_IPC_SIZE;
                            j < (i + 1) * CommonHelper.BODM_MAX_DEV_SUB_INFO_IPC_SIZE;
                            j++)
                    {
                        if (j >= gpsDeviceSubInfoEx.szIPCSoftwareVersion.Length)
                        {
                            break;
                        }
                        lsTemp.Add(gpsDeviceSubInfoEx.szIPCSoftwareVersion[j]);
                    }
                    var ipcSoftwareVersion = CommonHelper.GetStringFromBytes(lsTemp.ToArray());

                    lsTemp.Clear();
                    for (int j = i * CommonHelper.BODM_MAX_DEV_SUB_INFO_IPC_SIZE;
                            j < (i + 1) * CommonHelper.BODM_MAX_DEV_SUB_INFO_IPC_SIZE;
                            j++)
                    {
                        if (j >= gpsDeviceSubInfoEx.szIPCHardwareVersion.Length)
                        {
                            break;
                        }
                        lsTemp.Add(gpsDeviceSubInfoEx.szIPCHardwareVersion[j]);
                    }
                    var ipcHardWareVersion = CommonHelper.GetStringFromBytes(lsTemp.ToArray());
                }
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    DeviceDetailInfoModel CurrentData = new DeviceDetailInfoModel();
                    // The entry takes DevId from StartDownDevSubInfo, not the IDNO decoded from
                    // the message.
                    CurrentData.DevId = DevId;
                    CurrentData.McuVersion = CommonHelper.GetStringFromBytes(gpsDeviceSubInfoEx.szChipFirmwareVersion);
                    CurrentData.TerminalModel = CommonHelper.GetStringFromBytes(gpsDeviceSubInfoEx.szTerminalModel);
                    CurrentData.RomVersion = CommonHelper.GetStringFromBytes(gpsDeviceSubInfoEx.szRomVersion);
                    CurrentData.CommunicationModuleVersion = CommonHelper.GetStringFromBytes(gpsDeviceSubInfoEx.szComunicationModule);
                    CurrentData.AndroidVersion = CommonHelper.GetStringFromBytes(gpsDeviceSubInfoEx.szAndroidApkVersion);
                    // LsCurrDetailInfo is only added to here, so it accumulates entries across
                    // downloads; DevTerminalModelData gets an entry only for a DevID it lacks.
                    LsCurrDetailInfo.Add(CurrentData);
                    if (DevTerminalModelData.FirstOrDefault(x => x.DevID == CurrentData.DevId) == null)
                    {
                        DevTerminalModelData.Add(new DevTerminalModel
                        {
                            DevID = CurrentData.DevId,
                            TerminalModel = CurrentData.TerminalModel
                        });
                    }
                    // The first data message triggers OnGetDeviceDetail; later ones within the
                    // window only add to the list.
                    if (hasReceive == false)
                    {
                        hasReceive = true;
                        OnGetDeviceDetail?.Invoke(LsCurrDetailInfo);
                    }
                });
            }
            else if (NetApi.DOWNLOAD_TASK_MSG_CB_TYPE_ERR == nType)
            {
                CommonHelper.LogDebug("down device subinfo failed.");
                StopDownDevSubInfo();
            }
            else if (NetApi.DOWNLOAD_TASK_MSG_CB_TYPE_COMPLETE == nType)
            {
                CommonHelper.LogDebug("down device subinfo success.");
                StopDownDevSubInfo();
                // Completion reports only when the list is non-empty and no data message has
                // reported yet.
                if (LsCurrDetailInfo.Count() > 0 && hasReceive == false)
                {
                    hasReceive = true;
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        OnGetDeviceDetail?.Invoke(LsCurrDetailInfo);
                    });
                }
            }
            // Every handled message, including errors and completion, sets hasReceive back to
            // false after 3 seconds.
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(3000);
                hasReceive = false;
            });
        }

        /// <summary>
        /// Device ID of the current sub-info download, copied into every entry it produces.
        /// </summary>
        string DevId = string.Empty;
        /// <summary>
        /// Starts a sub-info download for one device unless a handle is already open; in that case
        /// only hasReceive is reset and the request is ignored.
        /// </summary>
        public void StartDownDevSubInfo(string devId)
        {
            hasReceive = false;
            DeviceManager.Instance.GetDevice(devId);
            if (_devIpcHandle == 0)
            {
                DevId = devId;
                var lsdevID = devId.ToUtf8DevId();
                List<GPSDeviceIDNO_S> lsIds = new List<GPSDeviceIDNO_S>() { lsdevID };
                CommonHelper.LogDebug("begin down device subinfo");
                _networkService.OpenDevDownSubInfoEx(ref _devIpcHandle);
                _networkService.RegDevDownCBSubInfoEx(_devIpcHandle, this.GetHandle(), _funDownDevSubInfoCbEx);
                // Parameters are set for one device, and the download starts only if that returns
                // 0. A failed start closes the handle so the next call can open a new one.
                if (_networkService.SetDevDownSubInfoParamEx(_devIpcHandle, 1, lsIds.ToArray(), 32) == 0)
                {
                    if (_networkService.StartDevDownSubInfoEx(_devIpcHandle, 0, 0) != 0)
                    {
                        _networkService.CloseDevDowSubInfonEx(_devIpcHandle);
                        _devIpcHandle = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Detail entries received by the sub-info download; the constructor creates it empty.
        /// </summary>
        public List<DeviceDetailInfoModel> LsCurrDetailInfo { get; set; }

        /// <summary>
        /// 停止下载设备信息
        /// </summary>
        private void StopDownDevSubInfo()
        {
            ReleaseDownDevSubInfo();
        }

        /// <summary>
        /// 释放下载反射设备信息
        /// </summary>
        private void ReleaseDownDevSubInfo()
        {
            // The handle is checked here, but unregistering the callback, stopping, closing and
            // zeroing run afterwards through the UI dispatcher, in that order.
            if (_devIpcHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _networkService.RegDevDownCBSubInfoEx(_devIpcHandle, this.GetHandle(), null);
                    _networkService.StopDevDownSubInfoEx(_devIpcHandle);
                    _networkService.CloseDevDowSubInfonEx(_devIpcHandle);
                    _devIpcHandle = 0;
                });
            }
        }

        #endregion
        string hasGetJson = string.Empty;
        private IUserLogService _appLogServiceData;
        private AppGlobalData _appGlobalData;
        private IEventAggregator _eventAggregator;
        private IJt808NetService _jt808NetService;
        /// <summary>
        /// Native sub-info download handle; zero means none is open and StartDownDevSubInfo may
        /// open one.
        /// </summary>
        private int _devIpcHandle;
        private INetworkService _networkService;
        private readonly NetApi.FUNDownDevSubInfoCBEx _funDownDevSubInfoCbEx;
    }
}
