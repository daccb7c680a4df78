/*
 * Drives a window for uploading one upgrade file to the server through the native NetApi upload
 * functions. OnBrowseFile fills the path, display name, file type and a version number parsed from
 * the file name. OnUploadFile then checks these values and packs them into one of two fixed-size
 * structures: the 809-style structure when IsJtUpgrade is set, otherwise the MD5 structure. It
 * opens a native handle, registers OnFunMsgCb and starts the transfer. The callback reports
 * progress, then releases the handle on completion or failure. The handle and the _isUploading
 * flag decide which commands are enabled, so both must be reset when a transfer ends.
 */
using MIVOMEX.API.LibnetClient;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using System.IO;
using Prism.Events;
using CommonServiceLocator;
using MIVOMEX.Service.Interface;
using MIVOMEX.Entity;
using MIVOMEX.DevUpgrade.Utilities;
using System.Text;
using MIVOMEX.DevUpgrade.Events;
using MIVOMEX.DevUpgrade.Model;
using MIVOMEX.Framework.Model;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Manager;
using MIVOMEX.Framework.Utilities;
using System.Collections.Generic;
using System.Linq;
using MIVOMEX.Framework.Extension;


namespace MIVOMEX.DevUpgrade.ViewModel
{

    /// <summary>
    /// Properties raise change notifications through the base class Set helper, except FileType,
    /// which raises its own so that it can also update IsJtUpgrade.
    /// </summary>
    public class UploadFileViewModel : ObservableBase
    {

        private readonly IEventAggregator _eventAggregator;
        private readonly AppDataContext _appDataContext;
        private readonly IUserLogService _userLogService;

        /// <summary>
        /// Native upload handle. It is non-zero from the open call in OnUploadFile until
        /// ReleaseUploadFile resets it, and the Upload command is disabled while it is non-zero.
        /// </summary>
        IntPtr _uploadFileHandle = IntPtr.Zero;
        private bool isJtUpgradeCfg = false;//是否显示新升级文件类型选择框 809或以上版本才能用
        //文件路径
        private string filepath;

        //用户需要重新适应大小
        public Action<bool> OnResizeWin;

        /// <summary>
        /// Services are resolved through the service locator rather than passed in as arguments.
        /// </summary>
        public UploadFileViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appDataContext = ServiceLocator.Current.GetInstance<AppDataContext>();
            _userLogService = ServiceLocator.Current.GetInstance<IUserLogService>();
            // isJtUpgradeCfg has to be set before InitDataSource runs, because that method adds
            // the five extra file types (24–28) only when the flag is true.
            if (_appDataContext.AppVersion >= 8230104)
            {
                if (UserPrivilegeManager.Instance.HasXmlPermission("config.JtUpgrade"))
                {
                    isJtUpgradeCfg = true;
                }
            }
            // This permission only controls whether the option is shown; SupportDirectionalCard
            // itself starts false.
            ShowSupportDirectionalCard = UserPrivilegeManager.Instance.HasXmlPermission("config.supportVPDNCard");
            FileType = 2;//默认选择主程序单板                                                                    
            // The FileType assignment above runs while OnResizeWin is still null, so no resize
            // callback fires for the initial value.
            InitDataSource();
            InitCommand();
        }

        /// <summary>
        /// The Value strings are the numeric FileType codes as text. Each entry pairs a localized
        /// label with the code sent in nFileType.
        /// </summary>
        public List<KeyValueModel> FileTypeDataSource { get; set; }


        /// <summary>
        /// 文档类型
        /// </summary>
        public int FileType
        {
            get => _fileType;
            // Nothing happens when the value is the same as the current one. Otherwise FileType is
            // notified first, then IsJtUpgrade is recomputed, and the view is told whether the
            // extra 809 fields should be visible.
            set
            {
                if (_fileType != value)
                {
                    _fileType = value;
                    //809以上版本，选中终端程序、ADAS、DSM、BSD、TPMS时使用新升级方式
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(FileType)));
                    // IsJtUpgrade is true only when the permission and version gate passed and the
                    // code is one of 24–28. For example, selecting 25 without that gate gives
                    // false.
                    if (isJtUpgradeCfg && (value == 24 || value == 25 || value == 26 || value == 27 || value == 28))
                    {
                        IsJtUpgrade = true;
                    }
                    else
                    {
                        IsJtUpgrade = false;
                    }
                    OnResizeWin?.Invoke(IsJtUpgrade);
                }
            }
        }
        private int _fileType;

        /// <summary>
        /// 版本号
        /// </summary>
        public string VersionNum
        {
            get => _versionNum;
            set => Set(() => VersionNum, ref _versionNum, value);
        }

        private string _versionNum;

        /// <summary>
        /// 显示的错误信息
        /// </summary>
        public string ErrorMsg
        {
            get => _ErrorMsg;
            set => Set(() => ErrorMsg, ref _ErrorMsg, value);

        }
        private string _ErrorMsg;

        /// <summary>
        /// 版本名称
        /// </summary>
        public string VersionName
        {
            get => _versionName;
            set => Set(() => VersionName, ref _versionName, value);
        }
        private string _versionName;

        /// <summary>
        /// 需要的全路径
        /// </summary>
        public string FilePath
        {
            get => _filePath;
            set => Set(() => FilePath, ref _filePath, value);
        }

        private string _filePath;

        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName
        {
            get =>
                _fileName;
            set => Set(() => FileName, ref _fileName, value);
        }

        private string _fileName;

        /// <summary>
        /// 上传进度
        /// </summary>
        public int UploadProgress
        {
            get => _uploadProgress;
            set => Set(() => UploadProgress, ref _uploadProgress, value);
        }

        private int _uploadProgress;

        /// <summary>
        /// 支持方向卡和VPDN卡
        /// </summary>
        public bool SupportDirectionalCard
        {
            get => _supportDirectionalCard;
            set => Set(() => SupportDirectionalCard, ref _supportDirectionalCard, value);
        }
        private bool _supportDirectionalCard;

        /// <summary>
        /// 显示支持方向卡和VPDN卡
        /// </summary>
        public bool ShowSupportDirectionalCard
        {
            get => _showSupportDirectionalCard;
            set => Set(() => ShowSupportDirectionalCard, ref _showSupportDirectionalCard, value);
        }

        private bool _showSupportDirectionalCard;


        /// <summary>
        /// 809及以上版本才支持
        /// </summary>
        public bool IsJtUpgrade
        {
            get => _isJtUpgrade;
            set => Set(() => IsJtUpgrade, ref _isJtUpgrade, value);
        }

        private bool _isJtUpgrade;
        private string _Url;
        private string _dailName;
        private string _dailUserName;
        private string _dailPassword;

        /// <summary>
        /// Set in OnUploadFile after the transfer starts and cleared from the callback; while it is
        /// true, the Cancel command is disabled.
        /// </summary>
        private bool _isUploading = false;

        /// <summary>
        /// 子服务器IP
        /// </summary>
        public string Url
        {
            get => _Url;
            set => Set(() => Url, ref _Url, value);
        }

        /// <summary>
        /// 拨号接入点
        /// </summary>
        public string DailName
        {
            get => _dailName;
            set => Set(() => DailName, ref _dailName, value);
        }

        /// <summary>
        /// 拨号用户名
        /// </summary>
        public string DailUserName
        {
            get => _dailUserName;
            set => Set(() => DailUserName, ref _dailUserName, value);
        }

        /// <summary>
        /// 拨号密码
        /// </summary>
        public string DailPassword
        {
            get => _dailPassword;
            set => Set(() => DailPassword, ref _dailPassword, value);
        }

        private string _addr;
        private ushort _tcpPort;
        private ushort _udpPort;
        private string _producerId;
        private string _romVersion;
        private string _softVersion;
        private ushort _timeOutMin;

        /// <summary>
        /// 服务器地址IP
        /// </summary>
        public string Addr
        {
            get => _addr;
            set => Set(() => Addr, ref _addr, value);
        }
        /// <summary>
        /// 服务器端口TCP
        /// </summary>
        public ushort TcpPort
        {
            get => _tcpPort;
            set => Set(() => TcpPort, ref _tcpPort, value);
        }

        /// <summary>
        /// 服务器端口UDP
        /// </summary>
        public ushort UdpPort
        {
            get => _udpPort;
            set => Set(() => UdpPort, ref _udpPort, value);
        }

        /// <summary>
        /// 制造商ID
        /// </summary>
        public string ProducerId
        {
            get => _producerId;
            set => Set(() => ProducerId, ref _producerId, value);
        }

        /// <summary>
        /// 厂商版本号
        /// </summary>
        public string RomVersion
        {
            get => _romVersion;
            set => Set(() => RomVersion, ref _romVersion, value);
        }

        /// <summary>
        /// 固件版本号
        /// </summary>
        public string SoftVersion
        {
            get => _softVersion;
            set => Set(() => SoftVersion, ref _softVersion, value);
        }

        /// <summary>
        /// 连接超时
        /// </summary>
        public ushort TimeOutMin
        {
            get => _timeOutMin;
            set => Set(() => TimeOutMin, ref _timeOutMin, value);
        }

        private void InitCommand()
        {
            BrowseFileCommand = new DelegateCommand(OnBrowseFile);
            // The command enable checks read fields rather than properties, so each change to
            // _uploadFileHandle or _isUploading is followed by a RaiseCanExecuteChanged call.
            UploadFileCommand = new DelegateCommand(OnUploadFile, () => _uploadFileHandle == IntPtr.Zero);
            CancelCommand = new DelegateCommand(OnCancel, () => !_isUploading);
        }

        /// <summary>
        /// 初始化数据源
        /// </summary>
        private void InitDataSource()
        {
            // These six entries are always present. Codes 17, 18 and 24–28 are appended only when
            // the related permission is held.
            FileTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel() {Name = ResourceHelper.FindKey("OffUpMasterMode"), Value = "2"},
                new KeyValueModel() {Name = ResourceHelper.FindKey("OffUpMasterSingle"), Value = "4"},
                new KeyValueModel() {Name = "APK", Value = "7"},
                new KeyValueModel() {Name = ResourceHelper.FindKey("OnlineUpgradeAIModuleFile"), Value = "200"},
                new KeyValueModel() {Name = ResourceHelper.FindKey("OnlineUpgradeAnroid"), Value = "8"},
                new KeyValueModel() {Name = ResourceHelper.FindKey("OnlineUpgradeMapFile"), Value = "10"}
            };

            if (UserPrivilegeManager.Instance.HasXmlPermission("config.jk6aYunNan"))
            {
                FileTypeDataSource.Add(new KeyValueModel(){ Name = ResourceHelper.FindKey("OnlineUpgradeStandByPicFile"), Value = "17"});
                FileTypeDataSource.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("OnlineUpgradeVoiceAlgorithmFile"), Value = "18" });
            }
            if (isJtUpgradeCfg)
            {
                FileTypeDataSource.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Terminal"), Value = "24" });
                FileTypeDataSource.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Adas"), Value = "25" });
                FileTypeDataSource.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Dsm"), Value = "26" });
                FileTypeDataSource.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Bsd"), Value = "27" });
                FileTypeDataSource.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Tpms"), Value = "28" });
            }
        }
        #region ICommand

        public ICommand BrowseFileCommand { get; private set; }

        public DelegateCommand UploadFileCommand { get; private set; }

        public DelegateCommand CancelCommand { get; private set; }
        #endregion

        private void ShowTip(string message)
        {
            ErrorMsg = message;
        }

        private void ReleaseUploadFile()
        {
            // The zero check lets this run more than once without stopping or closing the same
            // handle twice.
            if (_uploadFileHandle != IntPtr.Zero)
            {
                // Stop and close are queued on the UI thread. The handle is zeroed inside that
                // same work item, so the Upload command turns back on only after the handle is
                // closed.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    NetApi.NETCLIENT_ULStopUpload(_uploadFileHandle);
                    NetApi.NETCLIENT_ULCloseUpload(_uploadFileHandle);
                    _uploadFileHandle = IntPtr.Zero;
                    UploadFileCommand.RaiseCanExecuteChanged();
                });
            }
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        private void OnBrowseFile()
        {
            // Only one file may be selected, and it must have one of the listed upgrade
            // extensions.
            var openFileDlg = new OpenFileDialog
            {
                Filter =
                    ResourceHelper.FindKey("OffListFile") +
                    "(*.zip;*.crc;*.bin;*.apk;)|*.zip;*.crc;*.bin;*.apk;",
                Title = ResourceHelper.FindKey("OffUpSelUpFile"),
                CheckPathExists = true,
                ValidateNames = true,
                Multiselect = false
            };
            var show = openFileDlg.ShowDialog();
            // ShowDialog returns a nullable bool, and a cancelled dialog leaves every field
            // unchanged.
            if (show.HasValue && show.Value)
            {
                FilePath = openFileDlg.FileName;
                FileName = Path.GetFileName(FilePath);
                VersionName = openFileDlg.SafeFileName;
                // Assigning FileType here runs its setter, so IsJtUpgrade and the window size
                // follow the type that was detected from the file.
                FileType = CommonHelper.AutoDetectUpgradeFileType(openFileDlg.FileName);
                // The private copy is what the 809 branch of OnUploadFile uses to read the file
                // length and MD5.
                filepath = FilePath;
                //兼容老的方式去解析有以下规律的文件名称.
                //进行文件名称对应的版本号解析
                //如果是对讲机主程序 C01+TH7-DAIMA-00-20320.crc ==== 20320
                //视觉主程序 VVTK8297+JS-JTY-02-20540.crc  ===20540

                if (FileType == 200)
                {
                    // The name without its extension is split on underscores, and the version is
                    // taken from the last two parts.
                    var loc = (Path.GetFileNameWithoutExtension(openFileDlg.FileName))?.Split('_');
                    if (loc.Length > 1)
                    {
                        var ver1 = loc[loc.Length - 2];
                        var ver2 = loc[loc.Length - 1];
                        // For example, "AI_T12345_01" gives ver1 "T12345", which starts with T and
                        // has more than five characters, so VersionNum becomes "T12345_01". For
                        // "AI_X_T123456", ver2 matches instead, giving "T123456". If neither part
                        // matches, VersionNum keeps its previous value.
                        if (ver1.StartsWith("T") && ver1.Length > 5)
                        {
                            VersionNum = ver1 + "_" + ver2;
                        }
                        else if (ver2.StartsWith("T") && ver2.Length > 5)
                        {
                            VersionNum = ver2;
                        }
                    }
                }
                else
                {
                    // For other types, the text after the last hyphen is used. For example,
                    // "ABC-02-20540" gives "20540", and a name without hyphens gives the whole
                    // name.
                    var filename = Path.GetFileNameWithoutExtension(openFileDlg.FileName);
                    VersionNum = filename?.Split('-').LastOrDefault();
                }
            }
        }


        /// <summary>
        /// 上传文件
        /// </summary>
        private void OnUploadFile()
        {
            // The checks run in order and stop at the first one that fails. Each failure shows a
            // localized message and leaves no native handle open.
            ErrorMsg = string.Empty;

            if (VersionNum.IsNullOrEmpty())
            {
                ShowTip(ResourceHelper.FindKey("OffUpNumEmpty"));
                return;
            }

            if (FilePath.IsNullOrEmpty())
            {
                ShowTip(ResourceHelper.FindKey("OffUpFileEmpty"));
                return;
            }

            UploadProgress = 0;

            // Code page 936 is used to measure the file name. It must fit in the 64-byte
            // szFileName array it is copied into, because Array.Copy cannot write past that array.
            var encoding = Encoding.GetEncoding(936);
            var fileName = Path.GetFileName(FilePath);
            //获取为byte数组
            var buffer = encoding.GetBytes(fileName);
            if (buffer.Length > 64)
            {
                ShowTip(ResourceHelper.FindKey("OffUpVisionLongLessThan64"));
                return;
            }
            //版本名称：
            //GBK 二字节, UTF-8 三字节
            var szParam = VersionName + "," + VersionNum;
            // The combined "name,version" text is first cut to 115 characters. UTF-8 can use
            // several bytes per character, so the byte count is checked again. For example, 115
            // ASCII characters give 115 bytes and pass, while 60 three-byte characters give 180
            // bytes and are rejected.
            if (szParam.Length > 116)
            {
                szParam = szParam.Substring(0, 115);
            }
            var buffer2 = Encoding.UTF8.GetBytes(szParam);
            if (buffer2.Length > 116)
            {
                ShowTip(ResourceHelper.FindKey("OffUpVisionLongLessThan52"));
                return;
            }

            if (IsJtUpgrade)
            {
                //809版本平台升级程序接口
                GPSFile2SvrJTDev_S jtFileInfo = new GPSFile2SvrJTDev_S();

                // Byte arrays in the structure are created at fixed sizes, and GetBytes pads or
                // truncates strings to those sizes before the structure is marshalled through
                // GetStructPtr.
                jtFileInfo.szFileName = new byte[64];
                jtFileInfo.nDevType = 0;

                Array.Copy(buffer, jtFileInfo.szFileName, buffer.Length);
                CommonHelper.ByteArrayFormat(jtFileInfo.szFileName);

                jtFileInfo.szAddr = GetBytes(64, Addr);
                // The length is cast to int, so the value stored in nFileLength depends on the
                // file fitting in that range.
                jtFileInfo.nFileLength = (int)new FileInfo(filepath).Length;
                jtFileInfo.szMd5 = GetBytes(40, CommonHelper.GetFileMd5(filepath));
                jtFileInfo.nFileType = FileType;

                jtFileInfo.szDailName = GetBytes(64, DailName);
                jtFileInfo.szDailPassword = GetBytes(64, DailPassword);
                jtFileInfo.szDailUserName = GetBytes(64, DailUserName);

                jtFileInfo.szModel = 0;
                jtFileInfo.usTcpPort = TcpPort;
                jtFileInfo.usUdpPort = UdpPort;
                // szUrl and cReserved are sent zero-filled, and the Url property is not copied
                // into this structure.
                jtFileInfo.szUrl = new byte[128];
                jtFileInfo.szProducerId = GetBytes(5, ProducerId);
                jtFileInfo.szRomVersion = GetBytes(64, RomVersion);
                jtFileInfo.szSoftVersion = GetBytes(64, SoftVersion);
                jtFileInfo.usTimeOutMin = TimeOutMin;

                jtFileInfo.cReserved = new byte[56];
                // This branch copies szParam through GetBytes, which truncates it to 116 bytes.
                // The MD5 branch below copies buffer2 instead, which was already checked against
                // that limit.
                jtFileInfo.szParam = GetBytes(116, szParam);
                if (SupportDirectionalCard)
                {
                    jtFileInfo.nDevSubType = 100;//方向卡
                }
                var ptr = CommonHelper.GetStructPtr(jtFileInfo);
                // Opening the handle makes it non-zero, so refreshing the command disables Upload
                // until ReleaseUploadFile runs.
                NetApi.NETCLIENT_ULOpenFile2SvrJTDev(ref _uploadFileHandle);
                UploadFileCommand.RaiseCanExecuteChanged();
                // The device ID is attached before the file info is set. The return codes from
                // these calls are assigned to retVal only.
                var retVal = NetApi.NETCLIENT_ULOpenDevParamFileSetDevIDNO(_uploadFileHandle, _appDataContext.DevId);
                //调用网络接口.
                retVal = NetApi.NETCLIENT_ULSetFileInfoJTDevW(_uploadFileHandle, FilePath, ptr);
            }
            else
            {
                GPSFile2SvrMD5Ex_S md5FileInfo = new GPSFile2SvrMD5Ex_S();

                md5FileInfo.szFileName = new byte[64];
                Array.Copy(buffer, md5FileInfo.szFileName, buffer.Length);
                CommonHelper.ByteArrayFormat(md5FileInfo.szFileName);
                md5FileInfo.nFileType = FileType;
                // In this branch the MD5 field is sent zero-filled, and only the file name, type,
                // sub-type and param are filled in.
                md5FileInfo.szMd5 = new byte[40];
                md5FileInfo.szParam = new byte[116];
                if (SupportDirectionalCard)
                {
                    md5FileInfo.nDevSubType = 100;//方向卡
                }
                Array.Copy(buffer2, md5FileInfo.szParam, buffer2.Length);

                var ptr = CommonHelper.GetStructPtr(md5FileInfo);
                NetApi.NETCLIENT_ULOpenFile2SvrMD5Ex(ref _uploadFileHandle);
                var retVal = NetApi.NETCLIENT_ULOpenDevParamFileSetDevIDNO(_uploadFileHandle, _appDataContext.DevId);
                UploadFileCommand.RaiseCanExecuteChanged();
                retVal = NetApi.NETCLIENT_ULSetFileInfoMD5ExW(_uploadFileHandle, FilePath, ptr);
            }
            // The delegate is created once and kept in a field. Because the field keeps it
            // referenced, the garbage collector does not collect it while the native code holds
            // the callback.
            if (ndFUNMsgCBHandle == null)
                ndFUNMsgCBHandle = OnFunMsgCb;
            // The callback is registered before StartUpload, so progress messages from the start
            // of the transfer reach OnFunMsgCb.
            NetApi.NETCLIENT_ULSetUploadMsgCB(_uploadFileHandle, this.GetHandle(), ndFUNMsgCBHandle);
            //开始上传
            NetApi.NETCLIENT_ULStartUpload(_uploadFileHandle);
            _isUploading = true;
            CancelCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Returns null for a null or empty string. Otherwise it returns a zero-padded UTF-8 buffer
        /// of exactly length bytes. For example, length 5 with "ABCDEFG" gives "ABCDE" with no
        /// terminating zero, and "AB" gives 'A', 'B' and three zero bytes.
        /// </summary>
        private byte[] GetBytes(int length, string msg)
        {
            if (string.IsNullOrEmpty(msg)) return null;
            var ret = new byte[length];
            var msgbytes = Encoding.UTF8.GetBytes(msg);
            Array.Copy(msgbytes, ret, Math.Min(msgbytes.Length, length));
            return ret;
        }

        /// <summary>
        /// 取消页面
        /// </summary>
        private void OnCancel()
        {
            // Closes the window by publishing the close event with an empty payload.
            _eventAggregator.GetEvent<CloseUploadUpgradeFileWindowEvent>().Publish(string.Empty);
        }

        /// <summary>
        /// Field that keeps the callback delegate referenced for as long as this view model exists.
        /// </summary>
        NetApi.FUNMsgCB ndFUNMsgCBHandle = null;
        /// <summary>
        /// 文件上传回调
        /// </summary>
        /// <param name="nMsg"></param>
        /// <param name="nParam"></param>
        /// <param name="pUsr"></param>
        private void OnFunMsgCb(int nMsg, int nParam, IntPtr pUsr)
        {
            // The native side calls this with a message code. 3 carries progress in nParam, 2
            // means the transfer finished, and 1 means it failed, with nParam holding the error
            // code. Any other code is ignored.
            switch (nMsg)
            {
                case 3:
                    // nParam is assigned as the progress value on the UI thread, because the
                    // callback may arrive on another thread.
                    DispatcherHelper.CheckBeginInvokeOnUI(() => UploadProgress = nParam);
                    break;
                // On completion the handle is released first, then the flags and progress are
                // updated on the UI thread. Finally the window-close and file-list-refresh events
                // are published, so the list can show the new file.
                case 2:
                    //文件传输完成要释放，否则会导致TD.dll崩溃
                    ReleaseUploadFile();
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        _isUploading = false;
                        CancelCommand.RaiseCanExecuteChanged();
                        UploadProgress = 100;
                    });
                    ShowTip(ResourceHelper.FindKey("OnLineUpComplete"));
                    _eventAggregator.GetEvent<CloseUploadUpgradeFileWindowEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<RefreshUpgradeFileListEvent>().Publish(string.Empty);
                    break;
                // On failure the uploading flag is cleared and progress returns to 0, which
                // enables Cancel again. Releasing the handle re-enables Upload, so the user can
                // try again.
                case 1:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        _isUploading = false;
                        CancelCommand.RaiseCanExecuteChanged();
                        UploadProgress = 0;
                    });
                    // The message combines the localized failure text with the text that
                    // ErrorHelper returns for nParam.
                    ReleaseUploadFile();
                    //登出中心completeupload 会失败，反过来中心发来的停止传输解除硬锁就会失败，通过判断错误码是|= 10000(中心) 就不提示失败，否则正常提示
                    ShowTip(ResourceHelper.FindKey("OnLineUpFail") + ":" + ErrorHelper.GetErrorString(nParam, 10000));
                    break;
                default:
                    break;
            }
        }
    }
}
