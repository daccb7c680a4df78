/*
 * Runs an online firmware upgrade of one device from a dialog. A file is picked with OnBrouse,
 * which fills the version text and guesses the module with CheckModule. OnUpgrade checks the
 * input, builds an upgrade-file header in unmanaged memory and starts a chunked upload through
 * NetApi, reporting to UpFUNMsgCB. When the upload completes, that callback either sends a JT808
 * request over the web socket, whose progress arrives as aggregator events handled in Subscribe,
 * or opens a device-upgrade handle whose status arrives in UpgradeFUNMsgCB. The two native handles
 * are int fields where zero means "not open", and StopUpload and StopUpgrade rely on that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Input;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using System.Windows.Forms;
using KeyValue = NewClientWpf.Model.KeyValueModel;
using System.IO;
using static NewClientWpf.Apis.NetApi;
using System.Threading;

namespace NewClientWpf.Modules.Device.ViewModel.Upgrade
{
    /// <summary>
    /// View model for the upgrade dialog; it must be built with the ID of a device already present
    /// in DeviceManager.Instance.Devices.
    /// </summary>
    public class OnlineUpgradeViewModel : BaseDialogViewModel
    {
        #region 事件聚合器,文件浏览对话框

        private IEventAggregator _eventAggregator;
        private OpenFileDialog _ofd;
        /// <summary>
        /// Upload handle filled by NETCLIENT_ULOpenDevUpgradeFile(Ex); zero means no upload is
        /// open, and it is reset to zero whenever the upload is closed.
        /// </summary>
        private int _upHandle; //上传句柄（注意是int 类型）
        /// <summary>
        /// Device-upgrade handle filled by NETCLIENT_DUOpenDevUpgrade(Ex); zero means no upgrade is
        /// open.
        /// </summary>
        private int _lPromoteHanle; //升级句柄（注意是int 类型） 
        /// <summary>
        /// Filled by NETCLIENT_ULGetDestFileName after the upload completes and passed on to the
        /// device-upgrade open call.
        /// </summary>
        private int _serverID; //上传成功后返回的ServerID（接口：NETCLIENT_ULGetDestFileName） 
        /// <summary>
        /// Unmanaged copy of the header struct made in OnUpgrade; it is passed to the upload open
        /// call and again to the device-upgrade open call after the upload, so it has to stay
        /// allocated until then.
        /// </summary>
        private IntPtr pFileHandle = IntPtr.Zero;//GPSDEVUpgradeFile_S结构体指针（升级文件头）                                                
        /// <summary>
        /// The nDevType the library read from the file header, captured before OnUpgrade overwrites
        /// it; the value 112 sends the completed upload down the JT808 path.
        /// </summary>
        private int upgradeType;//升级类型
        /// <summary>
        /// Resolved at the end of the constructor and used only by SendData.
        /// </summary>
        IJt808NetService _jt808NetService = null;

        #endregion
        /// <summary>
        /// Device record found by SelVecicleID in Init; UpFUNMsgCB uses its DevID to look the
        /// device up again.
        /// </summary>
        private DeviceModel devModel;

        /// <summary>
        /// 是否可用升级按钮
        /// </summary>
        public bool _EnableUpGrade = false;
        /// <summary>
        /// False while an upload or upgrade is running so the upgrade command can't be started
        /// twice; OnBrouse and the error and success callbacks set it back to true.
        /// </summary>
        public bool EnableUpGrade
        {
            get { return _EnableUpGrade; }
            set { Set(() => EnableUpGrade, ref _EnableUpGrade, value); }
        }

        /// <summary>
        /// 选中的设备编号
        /// </summary>
        public string SelVecicleID
        {
            get;
            set;
        }

        /// <summary>
        /// 提示信息
        /// </summary>

        private string _tipMsg;
        public string TipMsg
        {
            get { return _tipMsg; }
            set { Set(() => TipMsg, ref _tipMsg, value); }
        }

        /// <summary>
        /// 固件名称
        /// </summary>
        private string _versionName;
        public string VersionName
        {
            get { return _versionName; }
            set { Set(() => VersionName, ref _versionName, value); }
        }

        /// <summary>
        /// 设备类型名称
        /// </summary>
        private string _devType;
        public string DevType
        {
            get { return _devType; }
            set { Set(() => DevType, ref _devType, value); }
        }
        /// <summary>
        /// 选取文件的路径
        /// </summary>
        private string _filePath;
        public string FilePath
        {
            get { return _filePath; }
            set { Set(() => FilePath, ref _filePath, value); }
        }

        /// <summary>
        /// 升级模块
        /// </summary>

        private KeyValue _SelectModel = new KeyValue();
        public KeyValue SelectModel
        {
            get { return _SelectModel; }
            set { Set(() => SelectModel, ref _SelectModel, value); }
        }


        /// <summary>
        /// 上传文件的百分比
        /// </summary>

        private double _upPersent;
        public double UpPersent
        {
            get { return _upPersent; }
            set { Set(() => UpPersent, ref _upPersent, value); }
        }

        /// <summary>
        /// 升级模块数据
        /// </summary>
        public List<KeyValue> UpgradeModuleDataSource { get; private set; }

        private GPSDEVUpgradeFileEx_S gpsDevUpgrade;


        /// <summary>
        /// 分包上传文件所需委托集合
        /// </summary>
        private List<FUNMsgCB> LsfUNMsgCB = new List<FUNMsgCB>();
        /// <summary>
        /// 升级所需委托集合
        /// </summary>
        private List<FUNMsgCB> LSupGradeFUNMsgCB = new List<FUNMsgCB>();
        /// <summary>
        /// True when the file name is longer than 48 UTF-8 bytes, so the Ex variants of the header
        /// and open calls were used; UpFUNMsgCB reads it to pick the matching device-upgrade open
        /// call.
        /// </summary>
        bool fileNameThan48;
        /// <summary>
        /// Lower-case hex MD5 of the chosen file, sent with the JT808 request; it is empty if the
        /// file could not be read or is empty.
        /// </summary>
        private string fileMd5 = string.Empty;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="devID"></param>
        public OnlineUpgradeViewModel(string devID)
        {
            // The ID has to be set first because Init looks the device up by it; InitIoc has to
            // run before Subscribe, which uses the event aggregator.
            this.SelVecicleID = devID;
            Init();
            InitIoc();
            InitCommand();
            InitDataSource();
            Subscribe();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
        }

        #region 命令属性

        /// <summary>
        /// 退出命令
        /// </summary>
        public ICommand ExitCommand { get; private set; }

        public ICommand BrouseCommand { get; private set; }

        /// <summary>
        /// 开始升级命令
        /// </summary>
        public ICommand UpgradeCommand { get; private set; }

        #endregion

        #region 初始化区域

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            EnableUpGrade = false;
            // If no device has this ID the result is null, and the next line reads
            // devModel.DevType right away.
            devModel =
                DeviceManager.Instance.Devices.Where(d => d.DevID.Equals(SelVecicleID)).ElementAtOrDefault(0);
            // The numeric device type becomes a display string; an unknown number gives an empty
            // string.
            DevType = GetDevType(devModel.DevType);
            _ofd = new OpenFileDialog();
            // The dialog object is kept for the life of the view model and configured again on
            // each browse.
            _ofd.Filter = ResourceHelper.FindKey("OnLineAllFile") + "(*.*)|*.*";   //"所有文件(*.*)|*.*";
        }

        /// <summary>
        /// 初始化依赖注入
        /// </summary>
        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }
        /// <summary>
        /// 命令的具体实现
        /// </summary>
        private void InitCommand()
        {
            ExitCommand = new DelegateCommand(OnExit);
            BrouseCommand = new DelegateCommand(OnBrouse);
            UpgradeCommand = new DelegateCommand(OnUpgrade);
        }

        /// <summary>
        /// 退出事件
        /// </summary>
        private void OnExit()
        {
            // Subscribe listens for this same event, so closing the window also stops a running
            // device upgrade.
            _eventAggregator.GetEvent<CloseOnlineUpgradeWindowEvent>().Publish(string.Empty);
        }

        /// <summary>
        /// 初始化升级模块
        /// </summary>
        private void InitDataSource()
        {
            UpgradeModuleDataSource = new List<KeyValue>
            {
                new KeyValue {Name = ResourceHelper.FindKey("OnlineUpgradeMainModule"), Value = ConstDef.GPS_OLF_TYPE_UPGRADE.ToString()},
                new KeyValue {Name = ResourceHelper.FindKey("OnlineUpgradeMCUModule"), Value = ConstDef.GPS_OLF_TYPE_UPGRADE_SCM.ToString()},
                new KeyValue {Name = "APK", Value = ConstDef.GPS_OLF_TYPE_UPGRADE_APK.ToString()},
                new KeyValue {Name = ResourceHelper.FindKey("OnlineUpgradeAnroid"), Value = ConstDef.GPS_OLF_TYPE_UPGRADE_ANDROID_SYSTEM.ToString()},
                new KeyValue {Name = ResourceHelper.FindKey("OnlineUpgradeAIModul"), Value = ConstDef.GPS_OLF_TYPE_UPGRADE_AIMODULE.ToString()},
            };
            // The main module is selected until CheckModule or the user picks another one.
            SelectModel = UpgradeModuleDataSource[0];
        }
        #endregion

        #region 操作区域

        /// <summary>
        /// 根据固件类型自动切換到相应的升级模块
        /// </summary>
        /// <param name="path"></param>
        private void CheckModule(string path)
        {
            // Matching ignores case and returns at the first hit, so the order matters: "aimodule"
            // names are tested before "dvr-" names, and both need a .crc extension. For example
            // "DVR-x1.CRC" selects the main module and "fw.bin" selects the MCU module; a name
            // matching no rule leaves the current selection as it is.
            string name = Path.GetFileName(path);
            string ext = Path.GetExtension(path);
            if (name.ToLower().StartsWith("aimodule") && ext.ToLower() == ".crc")
            {
                SelectModel = UpgradeModuleDataSource.Find(x => x.Value == ConstDef.GPS_OLF_TYPE_UPGRADE_AIMODULE.ToString());
                return;
            }
            if (name.ToLower().StartsWith("dvr-") && ext.ToLower() == ".crc")
            {
                SelectModel = UpgradeModuleDataSource.Find(x => x.Value == ConstDef.GPS_OLF_TYPE_UPGRADE.ToString());
                return;
            }
            if (ext.ToLower() == ".apk")
            {
                SelectModel = UpgradeModuleDataSource.Find(x => x.Value == ConstDef.GPS_OLF_TYPE_UPGRADE_APK.ToString());
                return;
            }
            if (ext.ToLower() == ".zip")
            {
                SelectModel = UpgradeModuleDataSource.Find(x => x.Value == ConstDef.GPS_OLF_TYPE_UPGRADE_ANDROID_SYSTEM.ToString());
                return;
            }
            if (ext.ToLower() == ".bin")
            {
                SelectModel = UpgradeModuleDataSource.Find(x => x.Value == ConstDef.GPS_OLF_TYPE_UPGRADE_SCM.ToString());
                return;
            }
        }
        /// <summary>
        /// Counts the acknowledged JT808 packets; OnUpgrade resets it, and each successful send
        /// result adds one.
        /// </summary>
        int sendPacks = 0;//已发送的包数
        /// <summary>
        /// 升级事件
        /// </summary>
        private void OnUpgrade()
        {
            sendPacks = 0;
            // Validation shows a popup and returns before any native call is made or any field
            // changes.
            if (string.IsNullOrEmpty(FilePath))
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                {
                    WindowType = PopupWindowType.Information,
                    Vm = new SimplePopupDialogViewModel { Title = ResourceHelper.FindKey("VideoSysTip"), Message = ResourceHelper.FindKey("OnLineFileEmpty") }
                });
                return;
            }
            // The limit is checked on the UTF-8 byte count of the name without its directory, not
            // on the number of characters; this same count later chooses between the 48-byte and
            // the Ex header.
            byte[] fileNameBytes = Encoding.UTF8.GetBytes(Path.GetFileName(FilePath));
            if (fileNameBytes.Length > 500)//最大500字节
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                {
                    WindowType = PopupWindowType.Information,
                    Vm = new SimplePopupDialogViewModel { Title = ResourceHelper.FindKey("VideoSysTip"), Message = ResourceHelper.FindKey("OnLineFileLong") }
                });
                return;
            }
            // VersionName is filled by OnBrouse, so a file has to have been picked through the
            // dialog before this point.
            if (VersionName.Length > 500)
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                {
                    WindowType = PopupWindowType.Information,
                    Vm = new SimplePopupDialogViewModel { Title = ResourceHelper.FindKey("VideoSysTip"), Message = ResourceHelper.FindKey("OnLineNumLong") }
                });
                return;
            }
            int type = 0;
            // The number parsed from Value is replaced by 1, 3, 6 or 7 for the main, MCU, APK and
            // Android entries, matched by their display name. The AI module entry keeps the number
            // from its Value.
            type = Convert.ToInt32(SelectModel.Value);
            if (SelectModel.Name == ResourceHelper.FindKey("OnlineUpgradeMainModule"))
            {
                type = 1;
            }
            else if (SelectModel.Name == ResourceHelper.FindKey("OnlineUpgradeMCUModule"))
            {
                type = 3;
            }
            else if (SelectModel.Name == "APK")
            {
                type = 6;
            }
            else if (SelectModel.Name == ResourceHelper.FindKey("OnlineUpgradeAnroid"))
            {
                type = 7;
            }
            // Progress and message are cleared and the button is disabled before the upload
            // starts; the callbacks enable the button again.
            UpPersent = 0;
            TipMsg = string.Empty;
            EnableUpGrade = false;
            // For example, a 30-byte name takes this branch with a 48-byte name field, and a
            // 60-byte name takes the Ex branch with a 128-byte field.
            if (fileNameBytes.Length <= 48)//文件名长度不超过48，调用原有方法
            {
                GPSDEVUpgradeFile_S gpsDevUpgrade = new GPSDEVUpgradeFile_S(); //升级文件头结构体
                byte[] buffer = Encoding.Default.GetBytes(Path.GetFileName(FilePath));
                byte[] SourceBuffer = new byte[48];
                // The name bytes are copied into a zero-padded 48-byte array, and that array
                // becomes the header's szVersion field.
                Array.Copy(buffer, SourceBuffer, buffer.Length);

                /*上传文件*/
                fileMd5 = GetMd5(FilePath);
                var fileInfo = new FileInfo(FilePath);
                // The delegate is kept in LsfUNMsgCB so it stays reachable by the garbage
                // collector while native code still holds its function pointer.
                FUNMsgCB fun = UpFUNMsgCB;
                LsfUNMsgCB.Add(fun);
                fileNameThan48 = false;
                // The library fills the header from the file; nDevType is saved into upgradeType
                // before it is overwritten with the selected module type, and the length is
                // replaced with the size on disk.
                NetApi.NETCLIENT_GetDevUpgradeFileInfo(FilePath, ref gpsDevUpgrade);
                upgradeType = gpsDevUpgrade.nDevType;
                gpsDevUpgrade.nFileLength = Convert.ToInt32(fileInfo.Length);
                gpsDevUpgrade.szVersion = SourceBuffer;
                gpsDevUpgrade.nDevType = type;
                // The header is copied into unmanaged memory, since the open call takes a pointer
                // and the same block is reused after the upload.
                pFileHandle = BytesToGPSDEVUpgradeFile_S(gpsDevUpgrade);
                // Open, bind to the device, register the callback, then start; the callback has to
                // be registered before the start so that no progress message is lost.
                NetApi.NETCLIENT_ULOpenDevUpgradeFile(ref _upHandle, pFileHandle, FilePath);
                NetApi.NETCLIENT_ULOpenDevParamFileSetDevIDNO(_upHandle, SelVecicleID);
                NetApi.NETCLIENT_ULSetUploadMsgCB(_upHandle, this.GetHandle(), fun);
                NetApi.NETCLIENT_ULStartUpload(_upHandle);
            }
            else
            {
                // Long names use the extended header, whose name field is 128 bytes; longer names
                // are cut to 128 bytes by the Math.Min copy.
                GPSDEVUpgradeFileEx_S gPSDEVUpgradeFileEx_S;
                gPSDEVUpgradeFileEx_S = new GPSDEVUpgradeFileEx_S();
                byte[] buffer = Encoding.Default.GetBytes(Path.GetFileName(FilePath));
                byte[] SourceBuffer = new byte[128];
                Array.Copy(buffer, SourceBuffer, Math.Min(buffer.Length, SourceBuffer.Length));
                FUNMsgCB fun = UpFUNMsgCB;
                LsfUNMsgCB.Add(fun);
                fileNameThan48 = true;

                // Here too the library's nDevType is captured before the selected type replaces
                // it.
                NetApi.NETCLIENT_GetDevUpgradeFileInfoEx(FilePath, ref gPSDEVUpgradeFileEx_S);
                upgradeType = gPSDEVUpgradeFileEx_S.nDevType;
                fileMd5 = GetMd5(FilePath);

                gPSDEVUpgradeFileEx_S.nDevType = type;
                var fileInfo = new FileInfo(FilePath);
                gPSDEVUpgradeFileEx_S.nFileLength = Convert.ToInt32(fileInfo.Length);
                gPSDEVUpgradeFileEx_S.szVersion = SourceBuffer;
                // Same marshalling as the short-name branch, but with the extended struct layout.
                pFileHandle = GetIntPtr(gPSDEVUpgradeFileEx_S);
                NetApi.NETCLIENT_ULOpenDevUpgradeFileEx(ref _upHandle, pFileHandle, FilePath);
                NetApi.NETCLIENT_ULOpenDevParamFileSetDevIDNO(_upHandle, SelVecicleID);
                NetApi.NETCLIENT_ULSetUploadMsgCB(_upHandle, this.GetHandle(), fun);

                //开始上传升级文件
                NetApi.NETCLIENT_ULStartUpload(_upHandle);
            }
        }

        /// <summary>
        /// 将升级文件头信息结构体GPSDEVUpgradeFile_S转换成指针
        /// </summary>
        /// <param name="gpsFile"></param>
        /// <returns></returns>
        private IntPtr BytesToGPSDEVUpgradeFile_S(GPSDEVUpgradeFile_S gpsFile)
        {
            // The block is allocated at the struct's marshalled size, and the returned pointer is
            // stored in pFileHandle by the caller.
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(gpsFile));
            Marshal.StructureToPtr(gpsFile, structPtr, true);
            return structPtr;
        }
        /// <summary>
        /// 将升级文件头信息结构体GPSDEVUpgradeFileEx_S转换成指针
        /// </summary>
        /// <param name="gpsFile">GPSDEVUpgradeFileEx_S</param>
        /// <returns></returns>
        private IntPtr GetIntPtr(GPSDEVUpgradeFileEx_S gpsFile)
        {
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(gpsFile));
            Marshal.StructureToPtr(gpsFile, structPtr, true);
            return structPtr;
        }
        private void SendData(string devId, string fileName, string fileMd5)
        {
            // JT808 start request: module 112 matches the upgradeType value that leads here, and
            // the MD5 lets the receiver check the file.
            DevF3UpgradeModel dcuDisk = new DevF3UpgradeModel
            {
                Cmd = "jt808UpgradeStartSendData",
                DevIdnos = devId,
                File = fileName,
                Module = 112,
                FileMd5 = fileMd5
            };

            // The response is parsed off the UI thread and shown through the dispatcher; only a
            // non-zero ErrorCode changes the message. Per-packet progress comes later through the
            // ReportDevF3 events handled in Subscribe.
            _jt808NetService.WebSocketRequest(dcuDisk, (p) =>
            {
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (result != null)
                    {
                        if (result.ErrorCode != 0)
                        {
                            TipMsg = (ResourceHelper.FindKey("OnLineFail") ?? "");
                        }
                    }
                });
            }, () =>
            {
                // The second callback only writes a debug log, so the dialog shows no message in
                // that case.
                CommonHelper.LogDebug("dev(" + devId + " Dev F3 SendData  failed...");
            }
                , 30000);
        }
        private MD5 s_md5;

        private static FileStream fileStream;

        /// <summary>
        /// The MD5 instance is created on first use and reused for later hashes.
        /// </summary>
        private MD5 MD5Obj
        {
            get { return s_md5 ?? (s_md5 = MD5.Create()); }
        }

        /// <summary>
        /// Reads the whole file into one buffer and hashes it, giving 32 lowercase hex characters
        /// (two per byte of the 16-byte hash). Any exception, or an empty file, gives an empty
        /// string instead of throwing.
        /// </summary>
        private string GetMd5(string filePath)
        {
            try
            {
                byte[] buffer;
                using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        fileStream = fs;
                        // The file is read in one Read call sized to fs.Length, so the whole file
                        // is held in memory.
                        buffer = new byte[fs.Length];
                        fs.Read(buffer, 0, (int)fs.Length);
                        fs.Close();
                    }
                    catch (Exception ex)
                    {
                        return string.Empty;
                    }
                }
                if (buffer == null || buffer.Length < 1)
                {
                    return "";
                }
                var data = MD5Obj.ComputeHash(buffer);
                var sb = new StringBuilder();
                for (int i = 0; i < data.Length; i++)
                {
                    // The "x2" format writes each byte as two lowercase hex digits, for example 10
                    // becomes "0a".
                    sb.Append(data[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// 分包上传文件回调
        /// </summary>
        /// <param name="nMsg"></param>
        /// <param name="nParam"></param>
        /// <param name="pUsr"></param>

        public void UpFUNMsgCB(int nMsg, int nParam, IntPtr pUsr)
        {
            // Called from native code, so the work is dispatched to the UI thread before any bound
            // property is changed.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                switch (nMsg)
                {
                    // On upload error the button is enabled again and the upload handle is closed,
                    // and the message shows the text for error code nParam.
                    case (int)FUNMsgCB_Error.MSGCB_UPLOADFILE_ERROR:
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            EnableUpGrade = true;
                            StopUpload();
                            TipMsg = ResourceHelper.FindKey("OnLineUpFail") + ":" + ErrorHelper.GetErrorString(nParam);
                        });
                        break;
                    // Upload finished: the handle is asked for the server ID and the stored file
                    // name, the upload is closed, and the device upgrade is started.
                    case (int)FUNMsgCB_Info.MSGCB_UPLOADFILE_COMPLETED:
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            TipMsg = ResourceHelper.FindKey("OnLineUpComplete");
                            UpPersent = 100;
                            TipMsg = ResourceHelper.FindKey("OnLineUp");
                        });
                        var model = DeviceManager.Instance.GetDevice(devModel.DevID);
                        string devId = model.RelatedDevId;
                        // The upgrade goes to the related device when one is set, otherwise to the
                        // device itself.
                        if (String.IsNullOrEmpty(devId))
                        {
                            devId = model.DevID;
                        }
                        // A 260-byte unmanaged buffer receives the ANSI file name; it is read into
                        // a string and freed right away.
                        IntPtr zSaveFileNameAfterPtr = Marshal.AllocHGlobal(260);//需分配空间，否则报托管调试助手 错误
                        NetApi.NETCLIENT_ULGetDestFileName(_upHandle, ref _serverID, zSaveFileNameAfterPtr);
                        string fileName = Marshal.PtrToStringAnsi(zSaveFileNameAfterPtr);
                        Marshal.FreeHGlobal(zSaveFileNameAfterPtr);
                        // The handle is closed and zeroed here, so a later StopUpload finds
                        // nothing to close.
                        NetApi.NETCLIENT_ULStopUpload(_upHandle);
                        NetApi.NETCLIENT_ULCloseUpload(_upHandle);
                        _upHandle = 0;
                        // Uses the nDevType the library read from the file, not the module picked
                        // in the dialog.
                        if (upgradeType == 112)
                        {
                            //使用808协议的升级流程
                            SendData(devModel.DevID, fileName, fileMd5);
                        }
                        else
                        {
                            if (!fileNameThan48)
                            {
                                // The header pointer from OnUpgrade, the server ID and the stored
                                // name are passed on; the callback delegate is kept in
                                // LSupGradeFUNMsgCB so the garbage collector keeps it while native
                                // code uses it.
                                NetApi.NETCLIENT_DUOpenDevUpgrade(ref _lPromoteHanle, devId, pFileHandle, _serverID, fileName); //设置升级文件信息 
                                FUNMsgCB fun = UpgradeFUNMsgCB;
                                LSupGradeFUNMsgCB.Add(fun);
                                NetApi.NETCLIENT_DUSetDevUpMsgCB(_lPromoteHanle, this.GetHandle(), fun);//设置升级状态流程回调 
                                NetApi.NETCLIENT_DUStartDevUpgrade(_lPromoteHanle);//开始升级
                            }
                            else
                            {
                                // The Ex open call matches the Ex header built for names over 48
                                // bytes.
                                NetApi.NETCLIENT_DUOpenDevUpgradeEx(ref _lPromoteHanle, devId, pFileHandle, _serverID, fileName);
                                FUNMsgCB fun = UpgradeFUNMsgCB;
                                LSupGradeFUNMsgCB.Add(fun);
                                NetApi.NETCLIENT_DUSetDevUpMsgCB(_lPromoteHanle, this.GetHandle(), fun);//设置升级状态流程回调 
                                NetApi.NETCLIENT_DUStartDevUpgrade(_lPromoteHanle);//开始升级
                            }
                        }
                        break;
                    // nParam is shown directly as the percent.
                    case (int)FUNMsgCB_Info.MSGCB_UPLOADFILE_PROGRESS:
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            TipMsg = ResourceHelper.FindKey("OnLineUping");
                            UpPersent = nParam;  //显示上传进度
                        });
                        break;
                    default:
                        break;
                }
            });
        }

        /// <summary>
        ///升级状态流程回调
        /// </summary>
        /// <param name="nMsg"></param>
        /// <param name="nParam"></param>
        /// <param name="pUsr"></param>
        public void UpgradeFUNMsgCB(int nMsg, int nParam, IntPtr pUsr)
        {
            // Device-upgrade status from native code, also dispatched to the UI thread before
            // touching properties.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                switch (nMsg)
                {
                    // On failure, nParam is turned into text by ErrorHelper and the upgrade handle
                    // is closed so another attempt can open a new one.
                    case (int)FUNMsgCB_Error.MSGCB_PROMOTE_DEVTOCOMPLETED_ERROR: //升级失败，返回的错误码nParam所对应的枚举类型GPSDEVUpgradeComplete_Enum                                                                                
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            TipMsg = ResourceHelper.FindKey("OnLineFail") + ":" + ErrorHelper.GetErrorString(nParam);
                            Thread.Sleep(20);
                            StopUpgrade();
                            EnableUpGrade = true;
                        });
                        break;
                    // On success the handle is closed and the bar is set to 100.
                    case (int)FUNMsgCB_Error.MSGCB_PROMOTE_DEVTOCOMPLETED_SUCCESS: //升级成功
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            EnableUpGrade = true;
                            TipMsg = ResourceHelper.FindKey("OnLineSuc");
                            Thread.Sleep(20);
                            StopUpgrade();
                            UpPersent = 100;
                            _lPromoteHanle = 0;
                        });
                        break;
                    // nParam is shown directly as the upgrade percent.
                    case (int)FUNMsgCB_Info.MSGCB_PROMOTE_DEVTOCOMPLETED_PROGRESS://升级进度
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            TipMsg = ResourceHelper.FindKey("OnLineSendingUpgradeFileToDevice"); ;
                            UpPersent = nParam;
                        });
                        break;

                    default:
                        break;
                }
            });
        }

        private void Subscribe()
        {
            // Raised by OnExit; only the device-upgrade handle is stopped here, while
            // StopOperation stops both handles.
            _eventAggregator.GetEvent<CloseOnlineUpgradeWindowEvent>().Subscribe(x =>
            {
                StopUpgrade();
            });
            // One event per JT808 packet result: a zero Result counts one more sent packet, any
            // other Result shows the failure message.
            _eventAggregator.GetEvent<ReportDevF3UpgradeStartSendResultEvent>().Subscribe(data =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (data.Result == 0)
                    {
                        sendPacks++;
                        TipMsg = ResourceHelper.FindKey("OnLineSendingUpgradeFileToDevice");
                        // Percent of packets sent, rounded to two decimals; for example 3 of 8
                        // packets gives 3 * 100 / 8 = 37.5.
                        UpPersent = Math.Round(sendPacks * 100d / data.Total, 2);
                    }
                    else
                    {
                        TipMsg = string.Format("{0}:{1}", ResourceHelper.FindKey("OnLineFail"), data.Message);
                    }
                });
            });

            // Result 1 carries progress, 0 success and 2 failure; other values are ignored.
            _eventAggregator.GetEvent<ReportDevF3UpgradeProgressResultEvent>().Subscribe(data =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (data.Result == 1)
                    {
                        // A zero Total is skipped so that no division by zero reaches the progress
                        // bar.
                        if (data.Total != 0)
                        {
                            TipMsg = ResourceHelper.FindKey("OnLineUp"); ;
                            UpPersent = Math.Round(data.SendedTotal * 100d / data.Total, 2);
                        }
                    }
                    else if (data.Result == 0)
                    {
                        TipMsg = ResourceHelper.FindKey("OnLineSuc");
                    }
                    else if (data.Result == 2)
                    {
                        TipMsg = ResourceHelper.FindKey("OnLineFail");
                    }
                });
            });
        }

        /// <summary>
        /// 停止所有操作
        /// </summary>
        public void StopOperation()
        {
            // Closes the upload first, then the device upgrade; each step does nothing if its
            // handle is already zero.
            StopUpload();
            StopUpgrade();
        }
        private void StopUpload()
        {
            // The field is zeroed before the native calls, so a second call made while the first
            // is still running sees zero and skips.
            if (_upHandle != 0)
            {
                var upHan = _upHandle;
                _upHandle = 0;
                NetApi.NETCLIENT_ULStopUpload(upHan);
                NetApi.NETCLIENT_ULCloseUpload(upHan);
            }
        }

        private void StopUpgrade()
        {
            // Same pattern as StopUpload for the device-upgrade handle.
            if (_lPromoteHanle != 0)
            {
                var loadHan = _lPromoteHanle;
                _lPromoteHanle = 0;
                NetApi.NETCLIENT_DUStopDevUgprade(loadHan);
                NetApi.NETCLIENT_DUCloseDevUpgrade(loadHan);
                _lPromoteHanle = 0;
            }
        }
        private void OnBrouse()
        {
            _ofd.RestoreDirectory = false;
            _ofd.Title = ResourceHelper.FindKey("OnLineSelAllFile");//"请选择固件文件";
            _ofd.CheckPathExists = true;
            _ofd.ValidateNames = true;
            _ofd.Multiselect = false;
            // Only a confirmed choice changes state; cancelling keeps the earlier file and
            // settings.
            if (_ofd.ShowDialog() == DialogResult.OK)
            {
                FilePath = _ofd.FileName;
                // The version is the text after the last '-' of the name without extension; for
                // example "DVR-A5-V2.3.crc" gives "V2.3", and a name without '-' is used whole.
                string fileName = Path.GetFileNameWithoutExtension(FilePath).Split('-').Last();
                VersionName = fileName;
                EnableUpGrade = true;
                // The module is guessed after the path is set; the user can still change it before
                // upgrading.
                CheckModule(FilePath);
            }
        }

        /// <summary>
        /// 获取设备类型
        /// </summary>
        /// <param name="devType"></param>
        /// <returns></returns>
        private string GetDevType(int devType)
        {
            // Maps the device's numeric type to a resource string; any number not listed gives an
            // empty string.
            var type = string.Empty;
            if (devType == 1)
            {
                //车载视频记录仪器
                type = ResourceHelper.FindKey("DevTypeMdvr");
            }
            else if (devType == 2)
            {
                //TCP的车载号台
                type = ResourceHelper.FindKey("DevTypeMobile");
            }
            else if (devType == 3)
            {
                //简单的数字硬盘录像机						
                type = ResourceHelper.FindKey("DevTypeDvr");
            }
            else if (devType == 4)
            {
                //UDP的车载号台
                type = ResourceHelper.FindKey("DevTypePad"); ;
            }
            else if (devType == 5)
            {
                //标准设备
                type = ResourceHelper.FindKey("GpsDevTypeStandard");
            }
            else if (devType == 6)
            {
                //标准设备(GPS_STANDARD_808)
                type = ResourceHelper.FindKey("GpsDevTypeStandard808");
            }
            else if (devType == 7)
            {
                //标准设备(GPS_STANDARD_1078)
                type = ResourceHelper.FindKey("GpsDevTypeStandard1078");
            }
            else if (devType == 10)
            {
                //特殊设备
                type = ResourceHelper.FindKey("GpsDevTypeSpei");
            }
            else if (devType == 11)
            {//数据交互
                type = ResourceHelper.FindKey("GpsDevTypeDataInteract");
            }
            else if (devType == 50)
            {//第三方平台
                type = ResourceHelper.FindKey("GpsDevTypeThirdPlat");
            }
            return type;
        }
        #endregion
    }
}
