/*
 * Runs the login dialog and the startup that follows a successful login. OnLogin checks the
 * entered server and user, then starts Login on a worker thread. Native callbacks carry the chain
 * forward: LoginCallback stores ids and the session, DownUserInfoCallback collects the map config
 * and privileges and opens the app-info download, and DowAppInfoCallback parses server
 * capabilities and the extra-info records. DoWebSocketLogin and DoLoginSuccess then start media,
 * recording, the websocket login and vehicle loading, and finally close the dialog. Results pass
 * between steps through AppGlobalData and UserHelper.Instance.CurrentUser, and the user list is
 * persisted by SaveUsersToLocal.
 */
using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.CommonView;
using NewClientWpf.Data;
using NewClientWpf.DTO;
using NewClientWpf.Events;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DriveInfo = System.IO.DriveInfo;

namespace NewClientWpf.ViewModel
{
    [Export]
    public class LogInViewModel : BaseDialogViewModel
    {
        #region Fields

        /// <summary>
        /// The four native callback delegates are held in static fields so they stay referenced
        /// while the native library may still call them. InitCallbacks binds them to this
        /// instance's methods, so a later instance rebinds all four.
        /// </summary>
        private static NetApi.FUNLoginMsgCBEx _logInCallback;
        private static NetApi.FUNDownUserInfoCB _downUserInfoCallback;
        private static NetApi.FUNDownAppInfoCB _downAppInfoCallback;
        private static NetApi.FUNDownJsonCB _userPreferenceJsonCb;
        /// <summary>
        /// Handle of the app-info download opened in DownUserInfoCallback. Zero means no download
        /// is open, and StopDownAppInfo checks for that before closing.
        /// </summary>
        private int _appHandle;
        /// <summary>
        /// Raw pointer to the app-info buffer received in DowAppInfoCallback. GetAppInfoExtInfos
        /// walks past the GPSAppInfo_S struct at this address to read the extra-info records that
        /// follow it.
        /// </summary>
        private IntPtr _appInfoDataPtr = IntPtr.Zero;
        /// <summary>
        /// Handle of the user preference JSON download. ReleaseUserPreference closes it and resets
        /// it to zero.
        /// </summary>
        private int _userPreferenceJsonHandle;
        private GPSAppInfo_S _appInfo;
        /// <summary>
        /// Set once NetInit first returns 0, so later logins skip initialization.
        /// </summary>
        private bool _netInitialized;
        /// <summary>
        /// False until the first successful LoginCallback. After that, a success code is treated as
        /// a reconnect, and failure code 2 is also logged as a disconnect. OnCancelLogin clears it.
        /// </summary>
        private bool _hasLogined;
        private string _loadingTip;
        private bool _showLoginUi;
        /// <summary>
        /// Set from the config.normalLogin permission. When it is false, the server, port and
        /// websocket address come from the selected ServerInfo, and OnSelectUser ignores users of
        /// other servers.
        /// </summary>
        private bool isNormalLogin;
        /// <summary>
        /// The websocket endpoint as ip:port text. DoWebSocketLogin builds it, and the websocket
        /// failure messages append it.
        /// </summary>
        private string webSocketIpPort = string.Empty;

        private int webPort;
        private bool webUseHttps;
        /// <summary>
        /// nUserType with privilege, and nUserTypeEx with privilegeEx, are filled from the two
        /// privilege structs in DownUserInfoCallback. DowAppInfoCallback then picks one pair by
        /// server version.
        /// </summary>
        private int nUserType;
        private int nUserTypeEx;
        private string _loginLogoPath;
        private string privilegeEx = string.Empty;
        private string privilege = string.Empty;
        private bool _showCancel;
        private ObservableCollection<UserModel> _Users;
        private ObservableCollection<UserModel> _CurrServerUsers;
        private ObservableCollection<ServerInfo> _ServerInfoData;
        private ServerInfo _CurrServer;
        private UserModel _CurrentData;

        private IAppSettingService _appSettingService;
        private IEventAggregator _eventAggregator;
        private INetworkService _networkService;
        private IMediaNetService _mediaNetService;
        private IJt808NetService _jt808NetService;
        private IUserLogService _userLogService;
        private AppGlobalData _appGlobalData;
        /// <summary>
        /// Snapshot of Users taken by LoadLocalUsers. SaveUsersToLocal re-adds any entry missing
        /// from Users, so both delete methods remove from this list too, or the user would come
        /// back on the next save.
        /// </summary>
        public List<UserModel> lsUser = new List<UserModel>();
        /// <summary>
        /// Signalled when the first websocket web login completes or fails, and when the websocket
        /// fails to initialize.
        /// </summary>
        private readonly AutoResetEvent _webLoginAutoResetEvent = new AutoResetEvent(false);

        #endregion Fields

        #region ctor

        [ImportingConstructor]
        public LogInViewModel(IEventAggregator eventAggregator,
            IAppSettingService appSettingService, INetworkService networkService,
            IMediaNetService mediaNetService, IJt808NetService jt808NetService, AppGlobalData appGlobalData)
        {
            // Defaults are created before the services are stored, so the bindings and
            // CurrentData_PropertyChanged never see null collections or models.
            ShowLoginUi = true;
            ShowCancel = true;
            CurrentData = new UserModel();
            CurrServer = new ServerInfo();
            TempData = new LoginSettingModel();
            Users = new ObservableCollection<UserModel>();
            CurrServerUsers = new ObservableCollection<UserModel>();
            ServerInfoData = new ObservableCollection<ServerInfo>();
            HistoryServerIpDataSource = new List<KeyValueModel>();

            // Keeps TempData's ServerIp and LogInPort in step with edits made to this CurrentData
            // object.
            CurrentData.PropertyChanged += CurrentData_PropertyChanged;
            _appGlobalData = appGlobalData;
            // Services must be stored before Subscribe and GetLoginLogo run, because both use
            // _eventAggregator.
            InitIoc(eventAggregator, appSettingService, networkService, mediaNetService, jt808NetService);
            InitCallbacks();
            InitCommand();
            Subscribe();
            GetLoginLogo();
            // The RecordUseSDL setting selects the AVShowLib mode. Exactly "1" passes 1; any other
            // value, including a missing one, passes 0.
            var appSetting =
                new AppSettingService().GetAppSettingByKey("RecordUseSDL");
            if (appSetting == "1")
            {
                AVShowLib.AVSHOW_InitializeEx(1);
            }
            else
            {
                AVShowLib.AVSHOW_InitializeEx(0);
            }

            // Read last. The flag decides which source OnLogin, DoWebSocketLogin and OnSelectUser
            // use for server and websocket addresses.
            isNormalLogin = UserPrivilegeManager.Instance.HasXmlPermission("config.normalLogin");
        }

        #endregion ctor

        #region Properties

        public string LoadingTip
        {
            get => _loadingTip;
            set => Set(() => LoadingTip, ref _loadingTip, value);
        }

        public bool ShowLoginUi
        {
            get => _showLoginUi;
            set => Set(() => ShowLoginUi, ref _showLoginUi, value);
        }

        public string LoginLogoPath
        {
            get => _loginLogoPath;
            set => Set(() => LoginLogoPath, ref _loginLogoPath, value);
        }

        public bool ShowCancel
        {
            get => _showCancel;
            set => Set(() => ShowCancel, ref _showCancel, value);
        }

        public ObservableCollection<UserModel> Users
        {
            get => _Users;
            set => Set(() => Users, ref _Users, value);
        }

        public ObservableCollection<UserModel> CurrServerUsers
        {
            get => _CurrServerUsers;
            set => Set(() => CurrServerUsers, ref _CurrServerUsers, value);
        }

        public ObservableCollection<ServerInfo> ServerInfoData
        {
            get => _ServerInfoData;
            set => Set(() => ServerInfoData, ref _ServerInfoData, value);
        }

        public ServerInfo CurrServer
        {
            get => _CurrServer;
            set
            {
                // Selecting a server rebuilds CurrServerUsers from the Users whose ServerIp
                // matches and replaces CurrentData with a fresh UserModel, then copies the first
                // match into it. A null server, or one with an empty IPCompany, leaves the list
                // empty and CurrentData blank.
                if (CurrServerUsers == null) CurrServerUsers = new ObservableCollection<UserModel>();
                CurrServerUsers.Clear();
                CurrentData = new UserModel();
                if (value != null && !string.IsNullOrEmpty(value.IPCompany))
                {
                    foreach (var user in Users)
                        if (user.ServerIp == value.ServerIp)
                            CurrServerUsers.Add(user);
                    if (CurrServerUsers.Count > 0) CurrentData.MemberClone(CurrServerUsers[0]);
                }

                // The backing field is set only after the user list is rebuilt, so bindings see
                // the new server together with its users.
                Set(() => CurrServer, ref _CurrServer, value);
            }
        }

        public List<KeyValueModel> HistoryServerIpDataSource { get; }

        public UserModel CurrentData
        {
            get => _CurrentData;
            set => Set(() => CurrentData, ref _CurrentData, value);
        }

        public LoginSettingModel TempData { get; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Removes this exact instance from both lists, then saves without adding CurrentData back.
        /// </summary>
        public void DeleteServerUser(UserModel user)
        {
            if (Users.Contains(user)) Users.Remove(user);
            if (lsUser.Contains(user)) lsUser.Remove(user);
            SaveUsersToLocal(false);
        }

        /// <summary>
        /// Acts only when the user is in the current server's list. It then removes every entry
        /// with the same name and server from Users and lsUser, and clears CurrentData when the
        /// name matches. It saves without re-adding the current user.
        /// </summary>
        public void DeleteUser(UserModel user)
        {
            if (CurrServerUsers.Contains(user))
            {
                CurrServerUsers.Remove(user);
                for (var i = Users.Count - 1; i >= 0; i--)
                    if (Users[i].UserName == user.UserName && Users[i].ServerIp == user.ServerIp)
                        Users.RemoveAt(i);
                lsUser.RemoveAll(u => u.UserName == user.UserName && u.ServerIp == user.ServerIp);
                if (CurrentData.UserName == user.UserName) CurrentData = new UserModel();
                SaveUsersToLocal(false);
            }
        }
        /// <summary>
        /// Must run before Login or any download registers these delegates with the native side.
        /// </summary>
        private void InitCallbacks()
        {
            _logInCallback = LoginCallback;
            _downUserInfoCallback = DownUserInfoCallback;
            _downAppInfoCallback = DowAppInfoCallback;
            _userPreferenceJsonCb = OnUserPreferenceJsonCb;
        }

        /// <summary>
        /// IUserLogService is resolved from the service locator rather than passed in.
        /// DowAppInfoCallback writes the login log entry through it.
        /// </summary>
        private void InitIoc(IEventAggregator eventAggregator, IAppSettingService appSettingService,
            INetworkService networkService, IMediaNetService mediaNetService,
            IJt808NetService jt808NetService)
        {
            _appSettingService = appSettingService;
            _networkService = networkService;
            _eventAggregator = eventAggregator;
            _mediaNetService = mediaNetService;
            _jt808NetService = jt808NetService;
            _userLogService = ServiceLocator.Current.GetInstance<IUserLogService>();
        }

        /// <summary>
        /// RecordInit publishes RecordInitEvents after recording is initialized, and each
        /// publication reapplies the disk and recording settings through SetConfig.
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<RecordInitEvents>().Subscribe((data) =>
            {
                SetConfig();
            });
        }

        /// <summary>
        /// Chooses the login background and title. A LOGINLOGOPATH from app.ini is used only if
        /// that file exists; otherwise the Default folder image is used. The localized title is
        /// replaced by a non-empty NAME from logo.ini, and LEFTRIGHT sets the logo layout. A
        /// non-numeric LEFTRIGHT throws in Convert.ToInt32 and is logged after Title has already
        /// been set.
        /// </summary>
        private void GetLoginLogo()
        {
            try
            {
                var appIniFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini");
                var customLogoPath = IniFileHelper.ReadIniData("CONFIG", "LOGINLOGOPATH", null, appIniFile);
                LoginLogoPath = !string.IsNullOrEmpty(customLogoPath) && File.Exists(customLogoPath)
                    ? customLogoPath
                    : GetDefaultLoginBackground();

                Title = "LoginLogoTitle".FindKey();
                var logoIniFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logo.ini");
                if (File.Exists(logoIniFile))
                {
                    var title = IniFileHelper.ReadIniData("NAME", "NAME", string.Empty, logoIniFile);
                    if (!string.IsNullOrEmpty(title))
                    {
                        Title = title;
                    }

                    var logoLayout = IniFileHelper.ReadIniData("LOGO", "LEFTRIGHT", "0", logoIniFile);
                    UserHelper.Instance.ClientLogoLayout = Convert.ToInt32(logoLayout);
                }
            }
            catch (Exception ex)
            {
                _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
                {
                    ExceptionInfo = ex,
                    Content = "read login logo path failed.",
                });
            }
        }


        /// <summary>
        /// 设置客户端logo逻辑（替换复制最新的logo）
        /// </summary>
        private void SetLogo()
        {
            // Downloads logo.ini and logo.png from the web server, then refreshes the login logo.
            // downLoadIni records whether the ini step finished. If an exception comes before that
            // point, a local logo.ini is deleted so GetLoginLogo falls back to the defaults.
            var logoIniFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logo.ini");
            bool downLoadIni = false;
            try
            {
                var appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
                // With UseSSL the protocol becomes https, and the process-wide ServicePointManager
                // is switched to TLS 1.2 with Expect100Continue.
                var protocol = (!appGlobalData.UseSSL ? "http:" : "https:");
                if (appGlobalData.UseSSL)
                {
                    System.Net.ServicePointManager.Expect100Continue = true;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                }

                // CurrentUser.ServerIp is preferred; if it is empty, the typed server IP is used.
                // A web port of 0 falls back to 8080.
                var svrIp = UserHelper.Instance.CurrentUser.ServerIp;
                var remotePort = _appGlobalData.WebPort;

                var wc = new System.Net.WebClient
                {
                    Credentials = System.Net.CredentialCache.DefaultCredentials,
                    CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore)
                };
                if (string.IsNullOrEmpty(svrIp))
                {
                    svrIp = this.CurrentData.ServerIp;
                }
                if (remotePort == 0)
                {
                    remotePort = 8080;
                }

                System.Net.IPAddress tp;
                var val = string.Empty;
                // Only a literal IP address gets the port appended. With UseSSL false and WebPort
                // 0, an IP server gives http:, two slashes, the IP and :8080, while a host name
                // gives the protocol and host with no port.
                if (System.Net.IPAddress.TryParse(svrIp, out tp))
                {
                    val = $"{protocol}//{svrIp}:{remotePort}";
                }
                else
                {
                    val = $"{protocol}//{svrIp}";
                }

                UserHelper.Instance.ClientLogoTitleUrl = $"{val}/product/cmsv6/install/logo.ini";
                CommonHelper.Info("ClientLogoTitleUrl:" + UserHelper.Instance.ClientLogoTitleUrl);//获取客户端标题
                var initBuf = wc.DownloadData(UserHelper.Instance.ClientLogoTitleUrl);
                var initStr = System.Text.Encoding.Default.GetString(initBuf);
                // The ini is written only when the downloaded text is not blank and contains no "=
                // " sequence. Both the decoding and the file write use the system default code
                // page.
                if (!string.IsNullOrEmpty(initStr.Trim()) && !initStr.Trim().Contains("= "))
                {
                    var fs = new FileStream(logoIniFile, FileMode.Create);
                    var bf = System.Text.Encoding.Default.GetBytes(initStr);
                    fs.Write(bf, 0, bf.Length);
                    fs.Flush();
                    fs.Close();
                }

                downLoadIni = true;

                var logoUrl = $"{val}/product/cmsv6/install/logo.png";
                CommonHelper.Info("logoUrl:" + logoUrl);//获取客户端logo
                var logoBuf = wc.DownloadData(logoUrl);

                // A non-empty logo.png publishes its URL so subscribers can refresh the client
                // logo.
                if (logoBuf.Length > 0)
                {
                    UserHelper.Instance.ClientLogoUrl = logoUrl;
                    _eventAggregator.GetEvent<RefreshClientLogoEvent>().Publish(logoUrl);
                }
            }
            catch (Exception ex)
            {
                if (File.Exists(logoIniFile) && !downLoadIni)
                {
                    File.Delete(logoIniFile);
                }
                CommonHelper.Info($"SetLogo:{ex.Message}");
            }
            finally
            {
                // Runs whether or not the download succeeded, so the title and layout reflect any
                // new logo.ini.
                GetLoginLogo();
            }
        }

        /// <summary>
        /// Returns an empty string when the Default folder is missing or empty. Otherwise it
        /// returns the first file whose name without extension is defaultlogin, ignoring case, or
        /// null when none matches.
        /// </summary>
        private string GetDefaultLoginBackground()
        {
            var logoPath = string.Empty;
            var defFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default");
            if (!Directory.Exists(defFolder))
            {
                return logoPath;
            }

            var files = Directory.GetFiles(defFolder);
            if (!files.Any())
            {
                return logoPath;
            }

            var defAlarmPath =
                files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).ToLower() == "defaultlogin");

            return defAlarmPath;
        }

        /// <summary>
        /// Handles app-info download messages. ntype 1 carries the GPSAppInfo_S data; 2 reports
        /// failure, stops the download and re-enables the form with an error; 3 only logs.
        /// </summary>
        private void DowAppInfoCallback(int ntype, nint pdata, nint pusr)
        {
            CommonHelper.LogDebug($"down app info callback,ntype({ntype})...");
            if (1 == ntype)
            {
                this._appInfoDataPtr = pdata;
                _appInfo = pdata.IntPtrToStruct<GPSAppInfo_S>();
                AppHelper.Instance.SetAppInfo(_appInfo);
                // Servers at version 8240725 or later use the extended privilege pair read from
                // UserPrivilege_SEx; older servers use the plain pair. DownUserInfoCallback
                // subtype 1 collects both pairs before this download is opened.
                if (AppHelper.Instance.GetSvrVersion() >= 8240725)
                {
                    UserPrivilegeManager.Instance.LoadUserPrivileges(nUserTypeEx, privilegeEx);
                }
                else
                {
                    UserPrivilegeManager.Instance.LoadUserPrivileges(nUserType, privilege);
                }

                // User operation logging is switched on only when the concrete UserLogService is
                // in use and the app version is at least 8220714. The login entry is written
                // either way.
                if (_userLogService is UserLogService userLogService)
                {
                    userLogService.SupportUsrLog = _appInfo.nAppVersion >= 8220714;
                }

                _userLogService.WriteLog(1, 1, string.Empty, _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                    string.Empty, _appGlobalData.PcLoginUsrName);
                StopDownAppInfo();
                // From app version 8220425 on, bit 0 of ucFlags turns HTTPS on, and a non-empty
                // szHost replaces the typed server IP as the app host. For example, ucFlags 3
                // gives EnableHttps true and ucFlags 2 gives false.
                if (_appInfo.nAppVersion >= 8220425)
                {
                    _appGlobalData.EnableHttps = (_appInfo.ucFlags & 1) == 0x1;
                    _appGlobalData.AppHostIp = string.IsNullOrEmpty(_appInfo.szHost)
                        ? this.CurrentData.ServerIp
                        : _appInfo.szHost;
                    CommonHelper.Info($"enable https : {_appGlobalData.EnableHttps}");
                    webUseHttps = _appGlobalData.EnableHttps;
                    webPort = _appInfo.nWebPort;
                }
                // AppVersion and WebPort are stored for every version. SetCurrentUser receives the
                // web port in two of its parameters.
                _appGlobalData.AppVersion = _appInfo.nAppVersion;
                _appGlobalData.WebPort = _appInfo.nWebPort;
                CommonHelper.Info($"web port :{_appInfo.nWebPort}");
                UserHelper.Instance.SetCurrentUser(this.CurrentData.ServerIp, _appInfo.nWebPort,
                    this.CurrentData.LogInPort,
                    _appInfo.nWebPort, this.CurrentData.UserName, this.CurrentData.UserPwd);

                //从远程服务器获取演示屏蔽车辆信息
                if (UserPrivilegeManager.Instance.HasXmlPermission("config.enableServerAlarmShield") &&
                    _appGlobalData.AppVersion >= 8220507)
                {
                    AlarmShieldHelper.StartGetAlarmShieldCfg();
                    //读取远程服务器的报警屏蔽设置并保存至本地
                    AlarmShieldHelper.ReadUserAlarmShieldSettingFromServer();
                }

                // The extra records must be parsed before the websocket login, because they set
                // WebsocketIp, WebsocketPort and UseSSL. User preferences load first when the
                // version is at least 8230426 and the server supports them. Their callback then
                // calls DoWebSocketLogin.
                GetAppInfoExtInfos();
                if (_appInfo.nAppVersion >= 8230426 && _appGlobalData.SupportUserPreference)
                {
                    LoadUserPreferencesConfig();
                }
                else
                {
                    DoWebSocketLogin();
                }
            }
            else if (2 == ntype)
            {
                StopDownAppInfo();
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    ErrorMsg = "LoginDownAppInfoFailed".FindKey();
                });
            }
            else if (3 == ntype)
            {
                CommonHelper.LogDebug("app info load success...");
            }
        }

        /// <summary>
        /// Starts the post-login work. The logo download and the media server lookup run on worker
        /// threads, while DoLoginSuccess continues with the account and ids captured in
        /// LoginCallback.
        /// </summary>
        private void DoWebSocketLogin()
        {
            Task.Factory.StartNew(SetLogo);
            var websocketIp = _appGlobalData.WebsocketIp;
            var websocketPort = _appGlobalData.WebsocketPort;

            // Without the normal-login permission, the websocket address comes from the ServerInfo
            // that OnLogin copied into CurrentData, overriding the values parsed from extra info.
            // The chosen pair is written back to AppGlobalData.
            if (!isNormalLogin)
            {
                websocketIp = this.CurrentData.WebSocketIp;
                websocketPort = this.CurrentData.WebSocketPort;
            }
            this.webSocketIpPort = websocketIp + ":" + websocketPort;
            Task.Factory.StartNew(GetMediaServerInfo);

            _appGlobalData.WebsocketIp = websocketIp;
            _appGlobalData.WebsocketPort = websocketPort;
            int useSsl = _appGlobalData.UseSSL ? 1 : 0;

            this.DoLoginSuccess(UserHelper.Instance.CurrentUser.Account, websocketIp, websocketPort, useSsl,
                UserHelper.Instance.CurrentUser.Aid, UserHelper.Instance.CurrentUser.UserId,
                UserHelper.Instance.CurrentUser.IsAdmin);
        }

        /// <summary>
        /// Starts from port 6617, the typed server IP and the configured SSL flag. It walks the
        /// extra-info records when USE_DEFAULT_WEBSOCKET_SETTING is not Yes, the version is above
        /// MjpSupportLoginSvr and at least one record exists. Otherwise it takes
        /// DEFAULT_WEBSOCKET_PORT and DEFAULT_SERVER_IP from settings. Either way, the result ends
        /// up in WebsocketIp, WebsocketPort and UseSSL.
        /// </summary>
        private unsafe void GetAppInfoExtInfos()
        {
            var websocketPort = 6617;
            var serverIp = this.CurrentData.ServerIp;
            var useSsl = AppHelper.Instance.GetSslConfig();
            // A non-numeric setting leaves bUseDefaultWebsocket false, so the records are used.
            var useDefaultWebSocket = _appSettingService.GetAppSetting("LOGIN", "USE_DEFAULT_WEBSOCKET_SETTING", ((int)EnumBool.No).ToString()).Trim();
            var bUseDefaultWebsocket = false;
            int tmpValue;
            if (int.TryParse(useDefaultWebSocket, out tmpValue))
            {
                bUseDefaultWebsocket = (EnumBool)tmpValue == EnumBool.Yes;
            }
            UserHelper.Instance.AppVersion = _appInfo.nAppVersion;
            _appGlobalData.AppVersion = _appInfo.nAppVersion;
            CommonHelper.Info($"app version({_appInfo.nAppVersion}),extra info count({_appInfo.ucExtraInfoCount})");
            if (!bUseDefaultWebsocket && _appInfo.nAppVersion > Convert.ToInt32(AppVersionCode.MjpSupportLoginSvr) &&
                _appInfo.ucExtraInfoCount > 0)
            {
                UserHelper.Instance.SupportSixteenChn =
                    _appInfo.nAppVersion > Convert.ToInt32(AppVersionCode.SupportHoffmanBoard);
                // The records follow the GPSAppInfo_S struct in the native buffer. Each is a
                // fixed-size header followed by ucDataLen payload bytes, so with a 4-byte header
                // and ucDataLen 20, the next header starts 24 bytes later.
                var size = Marshal.SizeOf<GPSAppInfoExtraInfoHeader_S>();
                var appInfoSize = Marshal.SizeOf<GPSAppInfo_S>();
                var p = (byte*)_appInfoDataPtr.ToPointer();
                p += appInfoSize;
                for (var i = 0; i < _appInfo.ucExtraInfoCount; i++)
                {
                    // The header bytes are copied into unmanaged memory so IntPtrToStruct can
                    // convert them. That memory is freed right after conversion.
                    var m = new byte[size];
                    for (var j = 0; j < size; j++)
                    {
                        m[j] = p[j];
                    }

                    var mI = Marshal.AllocHGlobal(size);
                    Marshal.Copy(m, 0, mI, size);
                    var s = mI.IntPtrToStruct<GPSAppInfoExtraInfoHeader_S>();
                    Marshal.FreeHGlobal(mI);

                    CommonHelper.Info($"ucType is: {s.ucType},ucDataLen is:{s.ucDataLen}");
                    // ucType picks the handler: 1 websocket config, 2 GetLoginSvrInfo, 3
                    // GetAddrSvrInfo, 4 GetNewUserSysInfo, 6 GetWebServerInfo, and 5 a text
                    // message shown after a delay. Other types are skipped.
                    if (s.ucType == 1)
                    {
                        useSsl = GetWebsocketExtraInfo(s, p, useSsl, size, ref serverIp, ref websocketPort);
                    }
                    else if (s.ucType == 2)
                    {
                        this.GetLoginSvrInfo(s, p, size);
                    }
                    else if (s.ucType == 3)
                    {
                        this.GetAddrSvrInfo(s, p, size);
                    }
                    else if (s.ucType == 4)
                    {
                        this.GetNewUserSysInfo(s, p, size);
                    }
                    else if (s.ucType == 6)
                    {
                        this.GetWebServerInfo(s, p, size);
                    }
                    else if (s.ucType == 5)
                    {
                        var outTimeMsg = this.GetExtraInfo(p, s.ucDataLen, size);
                        if (!string.IsNullOrEmpty(outTimeMsg))
                        {
                            this.ShowOutTimeMsg(outTimeMsg);
                        }
                    }

                    // The pointer advances past the header and payload for every record, including
                    // unknown types, so later records stay aligned.
                    p += size + s.ucDataLen;
                }
            }
            else
            {
                // If DEFAULT_WEBSOCKET_PORT is not an integer, TryParse leaves the port at 0. The
                // server IP defaults to 127.0.0.1.
                int.TryParse(_appSettingService.GetAppSetting("LOGIN", "DEFAULT_WEBSOCKET_PORT", websocketPort.ToString()).Trim(), out websocketPort);
                serverIp = _appSettingService.GetAppSetting("LOGIN", "DEFAULT_SERVER_IP", "127.0.0.1").Trim();
            }
            _appGlobalData.WebsocketIp = serverIp;
            _appGlobalData.WebsocketPort = websocketPort;
            // useSsl must be exactly 1 to enable SSL.
            _appGlobalData.UseSSL = (useSsl == 1);
        }

        /// <summary>
        /// Waits 10 seconds on a worker thread before publishing the warning popup, so login
        /// carries on meanwhile.
        /// </summary>
        private void ShowOutTimeMsg(string msg)
        {
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(10000);
                var dialog = new SimplePopupDialogViewModel
                {
                    Title = "WarningTitle".FindKey() ?? "",
                    Message = msg,
                    IsAlarm = false,
                    ShowViewBtn = false,
                    AutoClosed = false,
                    YesOrNo = false
                };
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                {
                    Vm = dialog,
                    WindowType = PopupWindowType.Message
                });
            });
        }

        /// <summary>
        /// The payload format is ssl,ip,port. For "1,host,6620" it returns 1 and sets serverIp to
        /// host and the port to 6620. A non-numeric port gives 6617, and a non-numeric ssl field
        /// gives 0 because TryParse writes its out value. Any field count other than three leaves
        /// the inputs unchanged.
        /// </summary>
        private unsafe int GetWebsocketExtraInfo(GPSAppInfoExtraInfoHeader_S srcData, byte* p, int useSsl, int size,
            ref string serverIp, ref int websocketPort)
        {
            if (srcData.ucDataLen > 0)
            {
                var strInfo = GetExtraInfo(p, srcData.ucDataLen, size);
                CommonHelper.Info("get app extraInfo:type(websocket cfg),info(" + strInfo + ")");
                //拆分成webSocketSsl,webSocketIp,webSocketPort三个字符串,格式：webSocketSsl,webSocketIp,webSocketPort
                var splits = strInfo.Split(new[] { ',' });
                if (splits.Length == 3)
                {
                    int.TryParse(splits[0], out useSsl);
                    serverIp = splits[1];
                    if (!int.TryParse(splits[2], out websocketPort))
                    {
                        websocketPort = 6617;
                    }
                }
            }

            return useSsl;
        }

        /// <summary>
        /// Uses the same ssl,ip,port layout. An empty ip falls back to the typed server IP, and the
        /// port is stored in both CurrentUser and AppGlobalData only if it parses as a ushort. For
        /// "0,,6605" the login server is the typed IP on port 6605, with LoginSvrUseSsl 0.
        /// </summary>
        private unsafe void GetLoginSvrInfo(GPSAppInfoExtraInfoHeader_S srcData, byte* p, int size)
        {
            if (srcData.ucDataLen > 0)
            {
                var strInfo = GetExtraInfo(p, srcData.ucDataLen, size);
                if (string.IsNullOrEmpty(strInfo))
                {
                    return;
                }
                CommonHelper.Info("get app extraInfo:type(login server cfg),info(" + strInfo + ")");
                var splits = strInfo.Split(new[] { ',' });
                if (splits.Length == 3)
                {
                    int iValue;
                    if (int.TryParse(splits[0], out iValue))
                    {
                        UserHelper.Instance.CurrentUser.LoginSvrUseSsl = iValue;
                    }

                    UserHelper.Instance.CurrentUser.LoginSvrIp = !string.IsNullOrEmpty(splits[1])
                        ? splits[1]
                        : this.CurrentData.ServerIp;
                    this._appGlobalData.LoginSvr = !string.IsNullOrEmpty(splits[1])
                        ? splits[1]
                        : this.CurrentData.ServerIp;
                    ushort port;
                    if (ushort.TryParse(splits[2], out port))
                    {
                        UserHelper.Instance.CurrentUser.LoginPort = port;
                        this._appGlobalData.LoginPort = port;
                    }
                }
            }
        }

        /// <summary>
        /// Any integer payload, including 0, marks the address server as present. Any other text
        /// leaves the flag unchanged.
        /// </summary>
        private unsafe void GetAddrSvrInfo(GPSAppInfoExtraInfoHeader_S srcData, byte* p, int size)
        {
            if (srcData.ucDataLen > 0)
            {
                var strInfo = GetExtraInfo(p, srcData.ucDataLen, size);
                CommonHelper.Info("get app extraInfo:type(addr server cfg),info(" + strInfo + ")");
                int iValue;
                if (int.TryParse(strInfo, out iValue))
                {
                    UserHelper.Instance.CurrentUser.IsAddrSvrExist = true;
                }
            }
        }

        /// <summary>
        /// A payload of 1 sets IsNewUsrSys true, and any other integer sets it false. Non-numeric
        /// text leaves it untouched.
        /// </summary>
        private unsafe void GetNewUserSysInfo(GPSAppInfoExtraInfoHeader_S srcData, byte* p, int size)
        {
            if (srcData.ucDataLen > 0)
            {
                var strInfo = GetExtraInfo(p, srcData.ucDataLen, size);
                CommonHelper.Info("get app extraInfo:type(new user system),info(" + strInfo + ")");
                int iValue;
                if (int.TryParse(strInfo, out iValue))
                {
                    UserHelper.Instance.CurrentUser.IsNewUsrSys = (iValue == 1);
                }
            }
        }

        /// <summary>
        /// Sets WebSvrEnableSsl when the first field is an integer, and sets WebSvr to the second
        /// field, or to the typed IP when that field is empty.
        /// </summary>
        private unsafe void GetWebServerInfo(GPSAppInfoExtraInfoHeader_S srcData, byte* p, int size)
        {
            if (srcData.ucDataLen > 0)
            {
                var strInfo = GetExtraInfo(p, srcData.ucDataLen, size);
                if (string.IsNullOrEmpty(strInfo))
                {
                    return;
                }
                CommonHelper.Info("get app extraInfo:type(web server info),info(" + strInfo + ")");
                var splits = strInfo.Split(new[] { ',' });
                if (splits.Length == 3)
                {
                    int iValue;
                    if (int.TryParse(splits[0], out iValue))
                    {
                        _appGlobalData.WebSvrEnableSsl = (iValue == 1);
                    }
                    _appGlobalData.WebSvr = !string.IsNullOrEmpty(splits[1])
                        ? splits[1]
                        : this.CurrentData.ServerIp;
                    ushort port;
                    ushort.TryParse(splits[2], out port);
                }
            }
        }

        /// <summary>
        /// Reads len payload bytes starting size bytes after p, just past the header, and converts
        /// them with CommonHelper.GetStringFromBytes.
        /// </summary>
        private unsafe string GetExtraInfo(byte* p, int len, int size)
        {
            var extraBuf = new byte[len];
            for (var k = 0; k < len; k++)
            {
                extraBuf[k] = (p + size)[k];
            }

            return CommonHelper.GetStringFromBytes(extraBuf);
        }

        /// <summary>
        /// Matches CurrentData by name and server. An existing entry is overwritten from it; a new
        /// one is added only when addCurrent is true. Entries in lsUser that are missing from Users
        /// are re-added, and exceptions are logged.
        /// </summary>
        private void SaveUsersToLocal(bool addCurrent = true)
        {
            try
            {
                var existUser = Users.FirstOrDefault(u =>
                    u.UserName == CurrentData.UserName && u.ServerIp == CurrentData.ServerIp);
                if (existUser == null)
                {
                    //if present user does't exit in the user list,add it.
                    if (addCurrent) Users.Add(CurrentData);
                }
                else if (existUser != null)
                {
                    //update current user.if present user exit in the user list and password has changed.
                    existUser.MemberClone(CurrentData);
                }

                foreach (var _model in lsUser)
                    if (!Users.Contains(_model))
                        Users.Add(_model);

                // Users with RememberPwd false are saved as clones with an empty password, so the
                // in-memory objects keep theirs. For users A (remembered) and B (not), A is saved
                // as is and B as a clone with UserPwd empty. All remembered users come first in
                // the saved list.
                var serializeUsers = new List<UserModel>();

                serializeUsers.AddRange(Users.Where(u => u.RememberPwd));
                foreach (var user in Users.Where(usr => !usr.RememberPwd))
                {
                    var model = new UserModel();
                    model.MemberClone(user);
                    model.UserPwd = string.Empty;
                    serializeUsers.Add(model);
                }

                UserHelper.Instance.SaveUsers(serializeUsers);
            }
            catch (Exception exp)
            {
                AddClientLog("save user failed...", exp);
            }
        }

        /// <summary>
        /// Handle 0 means nothing is open. Stopping and closing are queued to the UI thread, so
        /// _appHandle is cleared only when that queued work runs.
        /// </summary>
        private void StopDownAppInfo()
        {
            if (_appHandle == 0)
            {
                return;
            }

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                _networkService.StopAppInfo(_appHandle);
                _networkService.CloseAppInfo(_appHandle);
                _appHandle = 0;
            });
        }

        /// <summary>
        /// Type 1 delivers data: subtype 2 is the map config and subtype 1 the privileges. Type 2
        /// is failure. Type 3 ends the user-info download and opens the app-info download, whose
        /// callback continues the login.
        /// </summary>
        private void DownUserInfoCallback(int nType, int nSubType, nint pData, nint pUsr)
        {
            CommonHelper.LogDebug($"down user info callback,nType({nType}),nSubType({nSubType})......");
            switch (nType)
            {
                case 1:
                    if (nSubType == 2)
                    {
                        var mapConfig = UserMapConfigDto
                            .ConvertDto(pData.IntPtrToStruct<UserMapConfig_S>());
                        UserHelper.Instance.SetUserMapConfig(mapConfig);
                    }
                    else if (nSubType == 1)
                    {
                        try
                        {
                            CommonHelper.Info("Get UserPrivilege_SEx");
                            // The same pointer is read as both UserPrivilege_SEx and
                            // UserPrivilege_S. A failure on the extended struct is logged, and the
                            // plain pair is still read. Zero characters are stripped from each
                            // privilege string.
                            var userRight = pData.IntPtrToStruct<UserPrivilege_SEx>();

                            privilegeEx = System.Text.Encoding.Default.GetString(userRight.szPrivilege).Replace("\0", "");
                            nUserTypeEx = userRight.nUserType;
                        }
                        catch (Exception ex)
                        {
                            CommonHelper.Info("UserPrivilege_SEx Exception: " + ex.Message);
                        }
                        var userRight2 = pData.IntPtrToStruct<UserPrivilege_S>();
                        privilege = System.Text.Encoding.Default.GetString(userRight2.szPrivilege).Replace("\0", "");
                        nUserType = userRight2.nUserType;
                    }
                    break;

                case 2:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        IsBusy = false;
                        ErrorMsg = "LoginDownUserInfoFailed".FindKey();
                    });
                    break;

                case 3:
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { LoadingTip = "LoadingAppInfo".FindKey(); });
                    // Opens the download (filling _appHandle by reference), starts it, then
                    // registers the callback with this view model's handle.
                    _networkService.OpenAppInfo(ref _appHandle);
                    _networkService.StartAppInfo(_appHandle);
                    _networkService.RegAppInfoCB(_appHandle, this.GetHandle(), _downAppInfoCallback);
                    break;
            }
        }

        /// <summary>
        /// Mirrors edits to ServerIp and LogInPort into TempData, so the settings panel opens with
        /// the current values.
        /// </summary>
        private void CurrentData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ServerIp")
            {
                TempData.ServerIp = CurrentData.ServerIp;
            }
            else if (e.PropertyName == "LogInPort")
            {
                TempData.LogInPort = CurrentData.LogInPort.ToString();
            }
        }

        /// <summary>
        /// SettingCommand opens the settings panel with TempData copied from CurrentData.
        /// ConfirmCommand writes it back only if ParamrterCheckPassed accepts it, and CancelCommand
        /// simply returns to the login panel.
        /// </summary>
        private void InitCommand()
        {
            LoginCommand = new DelegateCommand(OnLogin);
            CancelLoginCommand = new DelegateCommand(OnCancelLogin);
            CloseLoginCommand = new DelegateCommand<string>(b => { _eventAggregator.GetEvent<CloseLoginEvent>().Publish(b); });
            MinCommand = new DelegateCommand(() =>
            {
                _eventAggregator.GetEvent<MinLoginEvent>().Publish(string.Empty);
            });
            SelectUserChangedCommand = new DelegateCommand<UserModel>(OnSelectUser);

            ConfirmCommand = new DelegateCommand(() =>
            {
                if (!ParamrterCheckPassed(TempData))
                {
                    return;
                }

                ShowLoginUi = true;
                CurrentData.ServerIp = TempData.ServerIp;
                // TempData holds the port as text. Convert.ToInt32 relies on the validation above
                // having passed.
                CurrentData.LogInPort = Convert.ToInt32(TempData.LogInPort);
            });
            CancelCommand = new DelegateCommand(() =>
            {
                ErrorMsg = string.Empty;
                ShowLoginUi = true;
            });

            SettingCommand = new DelegateCommand(() =>
            {
                ShowLoginUi = false;
                TempData.ServerIp = CurrentData.ServerIp;
                TempData.LogInPort = CurrentData.LogInPort.ToString();
            });
            // After the modal server dialog closes, the server list is reloaded and its first
            // entry selected. Selecting it rebuilds the user list through the CurrServer setter.
            SettingServerCommand = new DelegateCommand(() =>
            {
                var view = new ServerManagerView();
                var vm = new ServerManagerViewModel
                {
                    Title = "ServerManager".FindKey()
                };
                view.DataContext = vm;
                view.ShowDialog();
                ServerInfoData.Clear();
                UserHelper.Instance.LoadServerInfo(ServerInfoData);
                if (ServerInfoData.Count > 0)
                {
                    CurrServer = ServerInfoData[0];
                }
            });
        }

        /// <summary>
        /// Runs on the UI thread. It copies the selected server's addresses when normal login is
        /// off, validates, shows the busy state and hands Login to a worker thread.
        /// </summary>
        private void OnLogin()
        {
            ErrorMsg = string.Empty;
            if (!isNormalLogin) {
                CurrentData.ServerIp = CurrServer.ServerIp;
                CurrentData.LogInPort = CurrServer.LoginPort;
                CurrentData.WebSocketIp = CurrServer.WebSocketIp;
                CurrentData.WebSocketPort = CurrServer.WebSocketPort;
            }
            if (!ParamrterCheckPassed(CurrentData))
            {
                return;
            }

            IsBusy = true;
            LoadingTip = "IsLogin".FindKey();

            Task.Factory.StartNew(Login);
        }

        /// <summary>
        /// Unregisters the login message callback and logs out on a worker thread. Clearing
        /// _hasLogined makes the next success run the full first-login path, and device downloads
        /// are stopped.
        /// </summary>
        private void OnCancelLogin()
        {
            IsBusy = false;

            Task.Factory.StartNew(() =>
            {
                _networkService.RegNewLoginMsg(IntPtr.Zero, null);
                _networkService.LogoutDirSvr();
            });
            this._hasLogined = false;

            DeviceManager.Instance.StopDownDevices();
        }

        /// <summary>
        /// ENCRYPT_TYPE defaults to MD5 and is applied before every login. NetInit is retried on
        /// each attempt until it first returns 0.
        /// </summary>
        private void Login()
        {
            ShowCancel = true;
            var cryptType = _appSettingService.GetAppSetting("CUSTOM", "ENCRYPT_TYPE", EncryptType.MD5.ToString())
                .ToInt(EncryptType.MD5);
            if (_netInitialized)
            {
                NetApi.NETCLIENT_SetPasswordType(cryptType);
                _networkService.Login(CurrentData.ServerIp,
                    (ushort)CurrentData.LogInPort,
                    CurrentData.UserName, CurrentData.UserPwd, 1,
                    _logInCallback);
            }
            else
            {
                if (_networkService.NetInit() == 0)
                {
                    _netInitialized = true;
                    NetApi.NETCLIENT_SetPasswordType(cryptType);
                    _networkService.Login(CurrentData.ServerIp, (ushort)CurrentData.LogInPort,
                        CurrentData.UserName,
                        CurrentData.UserPwd, 1, _logInCallback);
                }
                else
                {
                    // This runs on a worker thread, so the busy state and error go through the
                    // dispatcher.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        IsBusy = false;
                        ErrorMsg = "NetworkInitFailed".FindKey();
                    });
                }
            }
        }

        /// <summary>
        /// Code 0 means success; any other value goes to DealWithLoginError. On success the user
        /// list is saved on the UI thread.
        /// </summary>
        private void LoginCallback(int nMsg, nint pData, int len, nint pUser)
        {
            CommonHelper.Info($"login callback: nMsg({nMsg})");
            if (nMsg == 0)
            {
                // DEFAULT_USER and DEFAULT_SERVER are read by LoadDefaultUser on the next start to
                // preselect this login.
                _appSettingService.SetAppSetting("LOGIN", "DEFAULT_USER", CurrentData.UserName);
                _appSettingService.SetAppSetting("LOGIN", "DEFAULT_SERVER", CurrentData.ServerIp);
                DispatcherHelper.CheckBeginInvokeOnUI(() => { SaveUsersToLocal(); });

                // A success after an earlier login is a reconnect. Only the session is refreshed
                // and handed to PositionManager; the rest of the startup does not run again.
                if (_hasLogined)
                {
                    _eventAggregator.GetEvent<AddSysLogToMonitorEvent>()
                        .Publish(new EventLogModel()
                        {
                            EventTime = DateTime.Now,
                            EventContent = "ServerConnectionRecovered".FindKey()
                        });
                    GetSession();
                    PositionManager.Instance.SetAddrSession(_appGlobalData.Session);
                }
                else
                {
                    _eventAggregator.GetEvent<AddSysLogToMonitorEvent>()
                        .Publish(new EventLogModel()
                        {
                            EventTime = DateTime.Now,
                            EventContent = "LoginSuccess".FindKey()
                        });
                    _hasLogined = true;

                    // Ids, the admin flag, the session, the account and the directory server are
                    // read from the native client here. Later steps such as DoWebSocketLogin and
                    // GetMediaServerInfo read them back from AppGlobalData and CurrentUser.
                    UserHelper.Instance.CurrentUser.UserId = NetApi.NETCLIENT_GetUserId();
                    UserHelper.Instance.CurrentUser.Aid = NetApi.NETCLIENT_GetAdminId();
                    UserHelper.Instance.CurrentUser.IsAdmin = NetApi.NETCLIENT_IsAdmin();
                    _appGlobalData.AId = UserHelper.Instance.CurrentUser.Aid;
                    _appGlobalData.IsAdmin = UserHelper.Instance.CurrentUser.IsAdmin;
                    _appGlobalData.UserId = UserHelper.Instance.CurrentUser.UserId;
                    _appGlobalData.CurrentLoginUser = CurrentData.UserName;
                    _appGlobalData.Password = CurrentData.UserPwd;

                    GetSession();
                    GetAccountName();
                    GetUserServerInfo();

                    // Hiding Cancel and starting the user-info download happen on the UI thread.
                    // The download's callback continues the chain.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        ShowCancel = false;

                        LoadUserMapConfigInfo();
                    });
                }
            }
            else
            {
                // DealWithLoginError sets UI-bound properties on the thread that delivered this
                // callback.
                DealWithLoginError(nMsg, pData);
            }
        }

        /// <summary>
        /// Needs the session, LoginSvr and LoginPort set by earlier steps. On return 0 it stores
        /// ClientIP1, or ClientIP2 when the first is empty, together with the client port. Any
        /// other result leaves MediaSvr unchanged.
        /// </summary>
        private void GetMediaServerInfo()
        {
            var gpsMediaSvr = new MediaNetLIB.GPSServerAddr_S();
            var ret = MediaNetLIB.NETMEDIA_GetServerAddress(_appGlobalData.Session,
                _appGlobalData.LoginSvr, _appGlobalData.LoginPort,
                24, 25,
                (int)GpsNetType.NETTYPE_TCP_PRIVATE, ref gpsMediaSvr);
            if (ret == 0)
            {
                _appGlobalData.MediaSvr = !gpsMediaSvr.Addr.szClientIP1.IsNullOrEmpty()
                    ? gpsMediaSvr.Addr.szClientIP1
                    : gpsMediaSvr.Addr.szClientIP2;
                _appGlobalData.MediaSvrPort = gpsMediaSvr.Addr.usClientPort;
            }
        }

        /// <summary>
        /// Uses a 64-byte unmanaged buffer that is freed in finally. The account is stored only
        /// when the native call returns 0.
        /// </summary>
        private void GetAccountName()
        {
            var accountname = Marshal.AllocHGlobal(64);
            try
            {
                var ret = NetApi.NETCLIENT_GetAccountName(accountname, 64);
                if (ret == 0)
                {
                    var account = accountname.IntPtrToString(64);
                    UserHelper.Instance.CurrentUser.Account = account;
                    _appGlobalData.Account = account;
                }
            }
            finally
            {
                Marshal.FreeHGlobal(accountname);
            }
        }

        /// <summary>
        /// Follows the same 64-byte pattern. On success the session is stored in CurrentUser and
        /// AppGlobalData, where the media and position lookups read it. Only a fixed text is
        /// logged, never the session itself.
        /// </summary>
        private void GetSession()
        {
            var session = Marshal.AllocHGlobal(64);
            try
            {
                if (NetApi.NETCLIENT_GetSession(session, 64) == 0)
                {
                    UserHelper.Instance.CurrentUser.Session = session.IntPtrToString(64);
                    _appGlobalData.Session = UserHelper.Instance.CurrentUser.Session;
                    CommonHelper.Info("CurrentUser.Session: obtained");
                }
                else
                {
                    CommonHelper.Info("GetSession: Fail");
                }
            }
            finally
            {
                Marshal.FreeHGlobal(session);
            }
        }

        /// <summary>
        /// Buffers of 80, 64 and 2 bytes receive the IP, session and port, and the 2 port bytes are
        /// read as a ushort. All three buffers are freed even if the call throws.
        /// </summary>
        private void GetUserServerInfo()
        {
            var ip = Marshal.AllocHGlobal(80);
            var session = Marshal.AllocHGlobal(64);
            var wPort = Marshal.AllocHGlobal(2);
            try
            {
                if (NetApi.NETCLIENT_GetDirSvr(ip, 80, wPort, session, 64) == 0)
                {
                    _appGlobalData.UserSvr = ip.IntPtrToString(80);
                    _appGlobalData.UserSvrPort = wPort.IntPtrToStruct<ushort>();
                }
            }
            finally
            {
                Marshal.FreeHGlobal(ip);
                Marshal.FreeHGlobal(wPort);
                Marshal.FreeHGlobal(session);
            }
        }

        /// <summary>
        /// Runs on a worker thread in this order: player init, RecordInit, server version, then the
        /// websocket step. Its afterAction loads vehicles, publishes VehicleLoadedFinishedEvent,
        /// and closes the login dialog with "1" on the UI thread. The message cache load is queued
        /// after DoWebsocketInit returns.
        /// </summary>
        private void DoLoginSuccess(string account, string serverIp, int port, int useSsl, int aid, int clientId,
            int isAdmin)
        {
            CommonHelper.Info($"do login success,account:{account},serverIp:{serverIp},port:{port}");
            Task.Factory.StartNew(() =>
            {
                CommonHelper.LogDebug(" invoke AV_PLAYER_Init");
                _mediaNetService.AV_PLAYER_Init();
                RecordInit();
                UserHelper.Instance.SetSvrVersion(_networkService.GetSvrVersion());
                DispatcherHelper.CheckBeginInvokeOnUI(() => { LoadingTip = "LoadingDevices".FindKey(); });
                // afterAction may run on this thread or on a websocket callback thread, so its UI
                // work goes through the dispatcher.
                this.DoWebsocketInit(account, serverIp, port, useSsl, aid, clientId, isAdmin, () =>
                  {
                      //load vehicles
                      this.LoadVehicles(async () =>
                      {
                          // Alarm actions load on another task only after vehicle loading reports
                          // success, because they map device ids from the loaded list.
                          await Task.Run(LoadAlarmActions);
                      });
                      _eventAggregator.GetEvent<VehicleLoadedFinishedEvent>()
                          .Publish(string.Empty);
                      DispatcherHelper.CheckBeginInvokeOnUI(() =>
                      {
                          IsBusy = false;
                          _eventAggregator.GetEvent<CloseLoginEvent>().Publish("1");
                      });
                  });

                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    MessageCacheHelper.Instance.LoadCache();
                });
            });
        }

        /// <summary>
        /// Builds an nID-to-DevID map, keeping the first DevID when an id repeats, so the older
        /// per-user alarm action files can be mapped. It then loads the current and default
        /// actions. Exceptions are logged with their stack trace.
        /// </summary>
        private void LoadAlarmActions()
        {
            try
            {
                AlarmActionHelper.Instance.InitAlarmActionDir();
                var devs = new Dictionary<int, string>();
                DeviceManager.Instance.GetAllDevice()
                    .ForEach(v =>
                    {
                        if (!devs.ContainsKey(v.nID))
                        {
                            devs.Add(v.nID, v.DevID);
                        }
                    });
                // The older files live under the roaming application data folder, in a folder
                // named by user name and server IP joined with an underscore.
                var path = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "cmsv6",
                UserHelper.Instance.CurrentUser.UserName + "_" + UserHelper.Instance.CurrentUser.ServerIp,
                "AlarmAction");
                //Load old client alarm action file
                AlarmActionHelper.Instance.LoadOldClientAlarmActionFile(path, devs);
                //Loading alarm action
                AlarmActionHelper.Instance.LoadAlarmAction();
                AlarmActionHelper.Instance.LoadDefaultAlarmAction();
            }
            catch (Exception ex)
            {
                CommonHelper.Info("init alarm action failed." + "error message:" + ex.Message + ",stack trace:" +
                                  ex.StackTrace);
            }
        }

        /// <summary>
        /// The websocket is used only when the IsJtServer setting is "1" and an account name was
        /// obtained. Otherwise afterAction runs at once, and WebSocketInitializedEvent reports
        /// false.
        /// </summary>
        private void DoWebsocketInit(string account, string serverIp, int port, int useSsl, int aid, int clientId,
            int isAdmin, Action afterAction)
        {
            CommonHelper.Info($"clientid,aid,isadmin({clientId},{aid},{isAdmin})");
            var isJtServer = _appSettingService.GetAppSettingByKey("IsJtServer");
            // The setting is compared with the text "1"; empty or any other value means no
            // websocket.
            var isJt = !string.IsNullOrEmpty(isJtServer) && isJtServer == 1.ToString();
            if (!string.IsNullOrEmpty(account) && isJt)
            {
                InitWebsocket(account, serverIp, port, useSsl, aid, clientId, isAdmin, afterAction);
            }
            else
            {
                afterAction?.Invoke();
                _eventAggregator.GetEvent<WebSocketInitializedEvent>().Publish(false);
            }
        }

        /// <summary>
        /// Registers three callbacks: connected (with a reconnect flag), relogin and failure.
        /// isFirstInitialize lets the failure callback run afterAction only when nothing has been
        /// reported before; after any connect it is false.
        /// </summary>
        private void InitWebsocket(string account, string webSocketIp, int webSocketPort, int useSsl, int aid, int clientId,
            int isAdmin, Action afterAction)
        {
            CommonHelper.Info($"websocket({webSocketIp}:{webSocketPort}) initializing...");
            LoginRequestModel pp = new LoginRequestModel
            {
                Account = account
            };
            // The webLogin request carries the account, aid, client id and admin flag as strings.
            // The same object is reused for every relogin.
            pp.Cmd = "webLogin";
            pp.Aid = aid.ToString();
            pp.ClientId = clientId.ToString();
            pp.IsAdmin = isAdmin.ToString();

            var isFirstInitialize = true;
            // Only a non-zero return is handled here, by running afterAction at once. Every other
            // outcome comes through the three callbacks.
            var result = _jt808NetService.WebSocketInitialize(webSocketIp, webSocketPort, useSsl == 1, reconnect =>
            {
                if (isFirstInitialize)
                {
                    isFirstInitialize = false;
                }
                WebsocketInitializeSucceed(pp, afterAction, reconnect);
            }, () =>
            {
                WebsocketRelogin(pp);
            }, () =>
            {
                WebsocketInitializeFailed();
                if (isFirstInitialize)
                {
                    isFirstInitialize = false;
                    afterAction?.Invoke();
                }
            });
            if (result != 0)
            {
                afterAction();
                CommonHelper.Info($"websocket({webSocketIp}:{webSocketPort}) initialize failed.");
            }
        }

        /// <summary>
        /// After a reconnect the webLogin request is sent again. On ErrorCode 0 the reconnect
        /// events are published, and the status changes DeviceManager returns are sent as
        /// RefreshVehicleOnlineInfoEvent entries marked StateChanged.
        /// </summary>
        private void WebsocketRelogin(LoginRequestModel pp)
        {
            CommonHelper.Info("websocket is reconnecting...");
            _jt808NetService.WebSocketRequest(pp, p =>
            {
                var response = p.DeserializeJsonToObject<LoginResponseModel>();
                if (response.ErrorCode == 0)
                {
                    _eventAggregator.GetEvent<WebSocketInitializedEvent>().Publish(true);
                    _eventAggregator.GetEvent<WebsocketReconnectedEvent>().Publish(true);
                    CommonHelper.Info("reconnect success.");
                    var vOnlineParams = DeviceManager.Instance.UpdateDevOnOfflineStatus(response.DevOnOrOfflineModels)
                        .Select(d => new VehicleOnlineParam { DevId = d.DevID, Online = d.IOnline == 1, StateChanged = true }).ToList();
                    _eventAggregator.GetEvent<RefreshVehicleOnlineInfoEvent>()
                        .Publish(vOnlineParams);
                }
                else
                {
                    CommonHelper.Info("reconnect failed because of " +
                                      ErrorHelper.GetErrorString(response.ErrorCode, 10000));
                }
            }, () =>
            {
                CommonHelper.Info("reconnect failed.");
            }, 30000u);
        }

        /// <summary>
        /// Publishes that the socket is up, then sends webLogin. On success, keywords load first,
        /// and only their callback marks the web login and caches online states. On a first
        /// connection it also loads the driver and passenger libraries and runs afterAction. On a
        /// non-zero code, afterAction still runs for a first connection so startup continues.
        /// </summary>
        private void WebsocketInitializeSucceed(LoginRequestModel pp, Action afterAction, bool reconnect)
        {
            _eventAggregator.GetEvent<WebSocketInitializedEvent>().Publish(true);
            _jt808NetService.WebSocketRequest(pp, p =>
            {
                LoginResponseModel response = p.DeserializeJsonToObject<LoginResponseModel>();
                if (response.ErrorCode == 0)
                {
                    KeywordLibManager.Instance.LoadKeywords(() =>
                    {
                        DeviceManager.WebsocketHasLogin = true;
                        CommonHelper.Info($"first weblogin success." );
                        AppHelper.LoadJt = true;
                        _eventAggregator.GetEvent<WebSocketInitializedEvent>().Publish(true);
                        if (response?.DevOnOrOfflineModels != null)
                        {
                            DeviceManager.Instance.SetDevOnOrOfflineModelsCache(response.DevOnOrOfflineModels);
                        }
                        // When reconnect is true, the driver libraries and afterAction are
                        // skipped, because they already ran on the first connection.
                        if (!reconnect)
                        {
                            DriverManager.Instance.LoadDriverInfoLib(() =>
                            {
                                DriverManager.Instance.LoadPassengerInfoLib(null);
                            });
                            afterAction?.Invoke();
                        }
                    });
                }
                else
                {
                    if (!reconnect)
                    {
                        afterAction?.Invoke();
                    }
                    DoWebsocketLoginFailed(response.ErrorCode);
                }
                // Both login outcomes, and the request failure below, signal
                // _webLoginAutoResetEvent.
                _webLoginAutoResetEvent.Set();
            }, () =>
            {
                CommonHelper.Info($"first weblogin failed.");
                _webLoginAutoResetEvent.Set();
            }, 30000u);
        }

        /// <summary>
        /// Code 302 is ignored silently. Other codes add a monitor log entry with
        /// GetErrorString(errCode, 10000), and code 412 also adds the connect-failed text with
        /// webSocketIpPort as both a log entry and a tip.
        /// </summary>
        private void DoWebsocketLoginFailed(int errCode)
        {
            if (errCode == 302)
            {
                return;
            }
            _eventAggregator?.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel()
            {
                EventTime = DateTime.Now,
                EventContent = ErrorHelper.GetErrorString(errCode, 10000)
            });

            if (errCode == 412)
            {
                _eventAggregator?.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel()
                {
                    EventTime = DateTime.Now,
                    EventContent = "Jt808WebsocketConnectFailed".FindKey() + " " + this.webSocketIpPort
                });
                _eventAggregator?.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                {
                    Message = "Jt808WebsocketConnectFailed".FindKey() + " " + this.webSocketIpPort
                });
            }
        }

        /// <summary>
        /// Signals the reset event, reports false through WebSocketInitializedEvent, and shows the
        /// failure as a log entry and a tip that include webSocketIpPort.
        /// </summary>
        private void WebsocketInitializeFailed()
        {
            _webLoginAutoResetEvent.Set();
            _eventAggregator.GetEvent<WebSocketInitializedEvent>().Publish(false);
            _eventAggregator?.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel()
            {
                EventTime = DateTime.Now,
                EventContent = "Jt808WebsocketConnectFailed".FindKey() + " " + this.webSocketIpPort
            });
            _eventAggregator?.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = "Jt808WebsocketConnectFailed".FindKey() + " " + this.webSocketIpPort
            });
        }

        /// <summary>
        /// On success the given callback runs before on-duty drivers load. On failure the busy
        /// state clears and LoginLoadDeviceFailed is shown.
        /// </summary>
        private void LoadVehicles(Action callbackAfterLoadVehicles)
        {
            DeviceManager.Instance.StartDownJsonDevices(() =>
            {
                callbackAfterLoadVehicles?.Invoke();
                DriverManager.Instance.LoadOnDutyDriver(null);
            }, () =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    ErrorMsg = "LoginLoadDeviceFailed".FindKey();
                });
            });
        }

        /// <summary>
        /// Starts the user-info download, whose callback continues into app-info loading.
        /// </summary>
        private void LoadUserMapConfigInfo()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => { LoadingTip = "LoadingUserMapInfo".FindKey(); });
            _networkService.DownloadUserInfo(_downUserInfoCallback);
        }

        /// <summary>
        /// Recording is uninitialized, then initialized against the per-user folder (user name and
        /// server IP) under the config directory. When diskmgr.ini is missing, OnSaveDefConfig
        /// writes defaults first; if the file still does not exist, recording starts with empty
        /// directories.
        /// </summary>
        private void RecordInit()
        {
            RecCtrlApiLib.RECCTRL_UnInitialize();
            var rootDir = CurrentData.UserName + "_" + CurrentData.ServerIp;
            var diskDir = Path.Combine("\\" + ConfigHelper.ConfigDirName, rootDir + "\\diskmgr\\");
            var diskFile = "diskmgr.ini";
            var diskPath = Path.Combine(ConfigHelper.ConfigDirPath + diskDir, diskFile);

            var recDir = Path.Combine("\\" + ConfigHelper.ConfigDirName, rootDir + "\\");

            if (!File.Exists(diskPath))
            {
                OnSaveDefConfig();
            }

            if (File.Exists(diskPath))
            {
                RecCtrlApiLib.RECCTRL_Initialize(MediaNetLIB.NETMEDIA_GetDecHandle(0), recDir, false, null, false);
                var driveLst = DriveInfo.GetDrives().ToList().Where(disk => disk.DriveType != DriveType.CDRom)
                    .ToList();
                // For each non-CD drive marked 1 under DISKCONFIG, that letter becomes DefRecDisk
                // when none is set. When one is already set, it is replaced only if this drive's
                // free bytes are below ReserveSpace*1024*1024; ReserveSpace 1024, for example,
                // gives 1073741824 bytes. A drive not found gives null free space and no change.
                foreach (var disk in driveLst)
                {
                    if (IniFileHelper.ReadIniData("DISKCONFIG", disk.Name.Split(':')?.FirstOrDefault() ?? "", "0",
                            diskPath) == "1")
                    {
                        var defRecDisk = disk.Name.Split(':')[0];
                        if (!String.IsNullOrEmpty(ConfigHelper.DefRecDisk))
                        {
                            var totalFreeSpace = driveLst.Find(x => x.Name == defRecDisk + ":\\")?.TotalFreeSpace;
                            var spaceConfig = ConfigHelper.ReserveSpace * 1024 * 1024; //转为 已兆为单位
                            if (totalFreeSpace < spaceConfig && totalFreeSpace != null)
                            {
                                ConfigHelper.DefRecDisk = defRecDisk;
                            }
                        }
                        else
                        {
                            ConfigHelper.DefRecDisk = defRecDisk;
                        }
                    }
                }
            }
            else
            {
                RecCtrlApiLib.RECCTRL_Initialize(MediaNetLIB.NETMEDIA_GetDecHandle(0), "", false, "", false);
            }

            // The talk-back lookup runs after recording init and before the settings event is
            // published.
            GetTalkBackServer();
            // The user's disk and recording settings are applied once recording is initialized.
            _eventAggregator.GetEvent<RecordInitEvents>().Publish(string.Empty);
        }

        /// <summary>
        /// Queries the same 24 and 25 server type pair as GetMediaServerInfo, using CurrentUser's
        /// session, IP and login port. The port is stored whatever the call returns, and the server
        /// is the first non-empty value among ClientIP1, ClientIP2 and LanIP.
        /// </summary>
        private static void GetTalkBackServer()
        {
            //增加获取对讲服务器信息
            MediaNetLIB.GPSServerAddr_S tServerAddr = new MediaNetLIB.GPSServerAddr_S();
            MediaNetLIB.NETMEDIA_GetServerAddress(UserHelper.Instance.CurrentUser.Session,
                UserHelper.Instance.CurrentUser.ServerIp, UserHelper.Instance.CurrentUser.LoginPort, 24, 25, (int)GpsNetType.NETTYPE_TCP_PRIVATE, ref tServerAddr);
            UserHelper.Instance.CurrentUser.TalkBackPort = tServerAddr.Addr.usClientPort;
            CommonHelper.Info("TalkBack szClientIP1:" + tServerAddr.Addr.szClientIP1 + " szClientIP2:" + tServerAddr.Addr.szClientIP2 + $" szLanIP:{tServerAddr.Addr.szLanIP} port:{tServerAddr.Addr.usClientPort}");
            if (!string.IsNullOrEmpty(tServerAddr.Addr.szClientIP1))
            {
                UserHelper.Instance.CurrentUser.TalkBackServer = tServerAddr.Addr.szClientIP1;
                return;
            }

            if (!string.IsNullOrEmpty(tServerAddr.Addr.szClientIP2))
            {
                UserHelper.Instance.CurrentUser.TalkBackServer = tServerAddr.Addr.szClientIP2;
                return;
            }

            if (!string.IsNullOrEmpty(tServerAddr.Addr.szLanIP))
            {
                UserHelper.Instance.CurrentUser.TalkBackServer = tServerAddr.Addr.szLanIP;
            }
        }

        /// <summary>
        /// Writes default diskmgr.ini and recctrl.ini settings for this user and server. Any
        /// exception is swallowed.
        /// </summary>
        private void OnSaveDefConfig()
        {
            try
            {
                var rootDir = CurrentData.UserName + "_" + CurrentData.ServerIp;
                var parentDir = Path.Combine(ConfigHelper.ConfigDirPath,
                    ConfigHelper.ConfigDirName, rootDir);
                var diskDir = Path.Combine(parentDir, "diskmgr");
                if (!Directory.Exists(diskDir))
                {
                    Directory.CreateDirectory(diskDir);
                }

                var diskPath = Path.Combine(diskDir, "diskmgr.ini");
                if (!File.Exists(diskPath)) File.Create(diskPath).Close();

                var driveNameLst =
                    DriveInfo.GetDrives().ToList().Where(disk => disk.DriveType != DriveType.CDRom).ToList();
                // With one non-CD drive, that drive is enabled. With several, only the second in
                // DriveInfo.GetDrives order is enabled: drives C, D and E give D 1 and C and E 0,
                // both for the letter key and for DISKTYPE_.
                foreach (var drivesInfo in driveNameLst)
                    if (driveNameLst.Count == 1)
                    {
                        IniFileHelper.WriteIniData("DISKCONFIG",
                            drivesInfo.Name.Split(':')?.FirstOrDefault() ?? "",
                            "1", diskPath);
                        IniFileHelper.WriteIniData("DISKCONFIG",
                            "DISKTYPE_" + drivesInfo.Name.Split(':')?.FirstOrDefault() ?? "",
                            "1", diskPath);
                    }
                    else if (driveNameLst.Count > 1)
                    {
                        if (drivesInfo == driveNameLst[1])
                        {
                            IniFileHelper.WriteIniData("DISKCONFIG",
                                drivesInfo.Name.Split(':')?.FirstOrDefault() ?? "",
                                "1", diskPath);
                            IniFileHelper.WriteIniData("DISKCONFIG",
                                "DISKTYPE_" + drivesInfo.Name.Split(':')?.FirstOrDefault() ?? "",
                                "1", diskPath);
                        }
                        else
                        {
                            IniFileHelper.WriteIniData("DISKCONFIG",
                                drivesInfo.Name.Split(':')?.FirstOrDefault() ?? "",
                                "0", diskPath);
                            IniFileHelper.WriteIniData("DISKCONFIG",
                                "DISKTYPE_" + drivesInfo.Name.Split(':')?.FirstOrDefault() ?? "",
                                "0", diskPath);
                        }
                    }

                // LEFTSIZE defaults to 1024 and AUTODEL to 1. SPLITTIME 15 is written only when
                // recctrl.ini does not exist yet.
                IniFileHelper.WriteIniData("DISKCONFIG", "LEFTSIZE", "1024",
                    diskPath);
                IniFileHelper.WriteIniData("DISKCONFIG", "AUTODEL", "1", diskPath);

                var recConfigPath = Path.Combine(Path.Combine(parentDir, "recctrl"));
                if (!Directory.Exists(recConfigPath))
                {
                    Directory.CreateDirectory(recConfigPath);
                }

                var recCfgFilePath = Path.Combine(recConfigPath, "recctrl.ini");
                if (!File.Exists(recCfgFilePath))
                    IniFileHelper.WriteIniData("RECCONFIG", "SPLITTIME",
                        "15", recCfgFilePath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the saved settings to the disk manager. LEFTSIZE sets the reserved space
        /// (default 1024), AUTODEL "1" or anything else sets the no-space behavior to 1 or 0, and
        /// DISKTYPE_ flags set write permission per drive. A non-numeric LEFTSIZE throws and is
        /// logged.
        /// </summary>
        private void SetConfig()
        {
            try
            {
                var rootDir = UserHelper.Instance.CurrentUser.UserName + "_" +
                              UserHelper.Instance.CurrentUser.ServerIp;
                var parentDir = Path.Combine(ConfigHelper.ConfigDirPath,
                    ConfigHelper.ConfigDirName, rootDir);
                var diskDir = Path.Combine(parentDir, "diskmgr");
                if (!Directory.Exists(diskDir))
                {
                    Directory.CreateDirectory(diskDir);
                }

                var diskPath = Path.Combine(diskDir, "diskmgr.ini");
                RecCtrlApiLib.DISKMGR_SetReservedSpace(Convert.ToInt32(IniFileHelper.ReadIniData("DISKCONFIG", "LEFTSIZE",
                    "1024",
                    diskPath)));
                var _autodel = IniFileHelper.ReadIniData("DISKCONFIG", "AUTODEL", "1",
                    diskPath);
                if (_autodel == "1")
                {
                    RecCtrlApiLib.DISKMGR_SetDiskNoSpaceOperateType(1);
                }
                else
                {
                    RecCtrlApiLib.DISKMGR_SetDiskNoSpaceOperateType(0);
                }

                var driveLst = DriveInfo.GetDrives().ToList().Where(disk => disk.DriveType != DriveType.CDRom)
                    .ToList();
                var isNeedChoose = false;
                foreach (var disk in driveLst)
                {
                    // A drive name such as C:\ split at the colon gives the letter C, used both in
                    // the DISKTYPE_ key and as the char passed to DISKMGR_SetDiskWrite.
                    var diskName = disk.Name.Split(':').FirstOrDefault();
                    if (IniFileHelper.ReadIniData("DISKCONFIG", "DISKTYPE_" + diskName, "0",
                            diskPath) == "1")
                    {
                        isNeedChoose = true;
                        RecCtrlApiLib.DISKMGR_SetDiskWrite(Convert.ToChar(diskName), true);
                    }
                    else
                    {
                        RecCtrlApiLib.DISKMGR_SetDiskWrite(Convert.ToChar(diskName), false);
                    }
                }

                // With no drive flagged, the same fallback as OnSaveDefConfig applies: the only
                // drive, or the second drive when there are several.
                if (!isNeedChoose)
                {
                    if (driveLst.Count == 1)
                    {
                        RecCtrlApiLib.DISKMGR_SetDiskWrite(
                            Convert.ToChar(driveLst[0].Name.Split(':').FirstOrDefault()), true);
                    }
                    else if (driveLst.Count > 1)
                    {
                        RecCtrlApiLib.DISKMGR_SetDiskWrite(
                            Convert.ToChar(driveLst[1].Name.Split(':').FirstOrDefault()), true);
                    }
                }

                var recconfigpath = Path.Combine(Path.Combine(parentDir, "recctrl"));
                var recFilepath = Path.Combine(recconfigpath, "recctrl.ini");
                var splitTime = IniFileHelper.ReadIniData("RECCONFIG", "SPLITTIME",
                    "15", recFilepath);
                // An empty SPLITTIME is passed as 0; a missing key reads as 15.
                RecCtrlApiLib.RECCTRL_SetRecSplitTime(Convert.ToInt32(splitTime == "" ? "0" : splitTime));
            }
            catch (Exception ex)
            {
                _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
                {
                    ExceptionInfo = ex,
                    Content = "save other setting failed."
                });
            }
        }

        /// <summary>
        /// Clears the busy state for every code, including 16, then maps the code to a message.
        /// Codes 11, 12, 13 and unknown codes show LoginFailed. Code 2 also logs a disconnect when
        /// a login succeeded before.
        /// </summary>
        private void DealWithLoginError(int nMsg, nint dataPtr)
        {
            IsBusy = false;
            switch (nMsg)
            {
                case 1:
                    ErrorMsg = "GpsLoginFailed".FindKey();
                    break;

                case 2:
                    ErrorMsg = "LoginFailed".FindKey();
                    if (_hasLogined)
                    {
                        _eventAggregator.GetEvent<AddSysLogToMonitorEvent>()
                            .Publish(new EventLogModel()
                            {
                                EventTime = DateTime.Now,
                                EventContent = "DisconnectFromServer".FindKey()
                            });
                    }

                    break;

                case 3:
                    ErrorMsg = "GpsLoginNameError".FindKey();
                    break;

                case 4:
                    ErrorMsg = "GpsLoginPwdError".FindKey();
                    break;

                case 5:
                    ErrorMsg = "GpsLoginFullError".FindKey();
                    break;

                case 6:
                    ErrorMsg = "GpsLoginVerError".FindKey();
                    break;

                case 7:
                // Codes 7 and 18 raise a KickUser popup. Confirming it logs out of the directory
                // server, then publishes ClosingShellEvent and CloseShellEvent in that order.
                case 18:
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                    {
                        Vm = new SimplePopupDialogViewModel
                        {
                            Title = "UserInfoTipTitle".FindKey(),
                            Message = "ExitClientUserChange".FindKey(),
                            ConfirmCommand = new DelegateCommand(() =>
                            {
                                _networkService.LogoutDirSvr();
                                _eventAggregator.GetEvent<ClosingShellEvent>().Publish(true);
                                _eventAggregator.GetEvent<CloseShellEvent>().Publish(true);
                            })
                        },
                        WindowType = PopupWindowType.KickUser
                    });
                    break;

                case 8:
                    ErrorMsg = "GpsLoginUsrDeleteError".FindKey();
                    break;

                case 9:
                    ErrorMsg = "GpsLoginUsrExpiredError".FindKey();
                    break;

                case 10:
                    ErrorMsg = "GpsLoginServerEmpty".FindKey();
                    break;

                case 11:
                    ErrorMsg = "LoginFailed".FindKey();
                    break;

                case 12:
                    ErrorMsg = "LoginFailed".FindKey();
                    break;

                case 13:
                    ErrorMsg = "LoginFailed".FindKey();
                    break;

                case 14:
                    ErrorMsg = "GpsLoginUsrNoRightError".FindKey();
                    break;

                case 15:
                    ErrorMsg = "GpsClientVersionLow".FindKey();
                    break;

                case 16:
                    // Code 16 is a storage warning and sets no error message. WarningRatio is
                    // shown in tenths of a percent, so 850 prints 85.0%.
                    var info = dataPtr.IntPtrToStruct<StorageSpaceWarningReq>();
                    string msg = $"{"ServerStorageAlarm".FindKey()}: " +
                                 $"{"ServerStorageAlarm_Name".FindKey()} ({info.SzServerName})," +
                                 $"{"ServerStorageAlarm_DiskName".FindKey()} ({info.Disk})," +
                                 $"{"ServerStorageAlarm_DiskTotalSpace".FindKey()} ({info.TotalMb}MB)," +
                                 $"{"ServerStorageAlarm_AvaliableSpace".FindKey()} ({info.FreeMb}MB)," +
                                 $"{"ServerStorageAlarm_Threshold".FindKey()} ({info.WarningRatio * 0.1:f1}%)";
                    _eventAggregator.GetEvent<AddSysLogToMonitorEvent>()
                        .Publish(new EventLogModel()
                        {
                            EventTime = DateTime.Now,
                            EventContent = msg
                        });
                    break;

                default:
                    ErrorMsg = "LoginFailed".FindKey();
                    break;
            }
        }

        /// <summary>
        /// Ignores null and, without normal login, users of another server. The fields are copied
        /// at once; a queued UI action then repeats the name and runs LoginCommand when
        /// SwitchUserMode is not "1", AUTO_LOGIN is "1" and the user has AutoLogin set.
        /// </summary>
        private void OnSelectUser(UserModel model)
        {
            if (model == null)
            {
                return;
            }

            if (!isNormalLogin && CurrServer != null && CurrServer.ServerIp != model.ServerIp)
            {
                return;
            }
            if (CurrentData == null)
            {
                CurrentData = new UserModel();
            }

            //开启新的线程用于自动登录，因为数据绑定不能实时刷新保存密码复选框选中事件，故采用此方式
            CurrentData.UserName = model.UserName;
            CurrentData.UserPwd = model.UserPwd;
            CurrentData.ServerIp = model.ServerIp;
            CurrentData.LogInPort = model.LogInPort;
            CurrentData.RememberPwd = model.RememberPwd;
            CurrentData.AutoLogin = model.AutoLogin;
            CurrentData.WebPort = model.WebPort;
            CurrentData.UserType = model.UserType;
            Task.Factory.StartNew(() =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    CurrentData.UserName = model.UserName;
                    if (_appSettingService.GetAppSetting("LOGIN", "SwitchUserMode", "0") != "1"
                        && IsAppAllowAutoLogin()
                        && model.AutoLogin)
                    {
                        LoginCommand.Execute(null);
                    }
                });
            });
        }

        private bool IsAppAllowAutoLogin()
        {
            return _appSettingService.GetAppSetting("LOGIN", "AUTO_LOGIN", "0") == "1";
        }

        /// <summary>
        /// Order matters: the server IP and port settings go in first, LoadLocalUsers fills Users,
        /// and only then can LoadDefaultUser select the default. A non-numeric LoginPort keeps the
        /// current port.
        /// </summary>
        public override void OnLoaded()
        {
            CurrentData.ServerIp = _appSettingService?.GetAppSettingByKey("ServerIP");
            if (int.TryParse(_appSettingService?.GetAppSettingByKey("LoginPort"), out int loginPort))
            {
                CurrentData.LogInPort = loginPort;
            }
            LoadLocalUsers();
            LoadDefaultUser();
        }

        /// <summary>
        /// Picks the first user matching DEFAULT_USER, and also DEFAULT_SERVER when that is set.
        /// Selecting the user may trigger auto-login.
        /// </summary>
        private void LoadDefaultUser()
        {
            if (null == Users || !Users.Any())
            {
                return;
            }

            var defaultUser = _appSettingService.GetAppSetting("LOGIN", "DEFAULT_USER", "");
            var defaultServer = _appSettingService.GetAppSetting("LOGIN", "DEFAULT_SERVER", "");

            if (!string.IsNullOrEmpty(defaultUser))
            {
                // With no saved server, a user name that exists on several servers resolves to its
                // first entry in Users.
                var users = string.IsNullOrEmpty(defaultServer)
                    ? Users.Where(usr => usr.UserName == defaultUser).ToList()
                    : Users.Where(usr => usr.UserName == defaultUser && usr.ServerIp == defaultServer).ToList();
                if (users.Any())
                {
                    SelectUserChangedCommand.Execute(users.First());
                }
            }
        }

        /// <summary>
        /// Loads saved users and servers, adds the distinct server IPs sorted by IP to the history
        /// list, and keeps a snapshot in lsUser. Failures are logged.
        /// </summary>
        public void LoadLocalUsers()
        {
            try
            {
                UserHelper.Instance.LoadUsers(Users);
                HistoryServerIpDataSource.AddRange(
                                   Users.OrderBy(u => u.ServerIp).Select(usr => usr.ServerIp).Distinct()
                                       .Select(d => new KeyValueModel { Name = d, Value = d }));
                ServerInfoData.Clear();
                UserHelper.Instance.LoadServerInfo(ServerInfoData);
                // lsUser becomes a separate list, so later additions to Users do not appear in it.
                lsUser = Users.ToList();
            }
            catch (Exception ex)
            {
                AddClientLog("load users failed.", ex);
            }
        }

        private void AddClientLog(string message, Exception ex)
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
            {
                Content = message,
                ExceptionInfo = ex
            });
        }

        /// <summary>
        /// Opens a JSON download for the preference config, registers the callback, sends a request
        /// whose CfgType is an empty array ({"CfgType":[]}), and starts it. A failed start releases
        /// the handle; a non-zero open result skips everything else.
        /// </summary>
        private void LoadUserPreferencesConfig()
        {
            CommonHelper.Info("load user preferences configuration");
            if (_networkService.NETCLIENT_JsonOpenDown(ref this._userPreferenceJsonHandle, 6, CmdConst.JT_DOWN_CFG_USER_PREFERENCE, 0x7D) == 0)
            {
                this._networkService.NETCLIENT_JsonRegDownExCB(this._userPreferenceJsonHandle, this.GetHandle(), _userPreferenceJsonCb);
                string input = JsonConvert.SerializeObject(JObject.FromObject(new { CfgType = new string[0] }));
                this._networkService.NETCLIENT_JsonSetDownReq(this._userPreferenceJsonHandle, input, input.Length);
                if (this._networkService.NETCLIENT_JsonStartDown(this._userPreferenceJsonHandle) != 0)
                {
                    this.ReleaseUserPreference();
                }
            }
        }

        /// <summary>
        /// Data messages set the speed unit in settings, in AppHelper and through an event. Failure
        /// or type 3 releases the download and continues the login with DoWebSocketLogin.
        /// </summary>
        private void OnUserPreferenceJsonCb(int nType, nint pData, int nDataLen, nint pUsr)
        {
            CommonHelper.Info($"load user preferences msgType:{nType}");
            if ((int)EnumJtDownType.JtDownData == nType)
            {
                string userPreferenceJson = CommonHelper.GetStringFromBytes(CommonHelper.ReadBytesFromPtr(pData, nDataLen));
                CommonHelper.Info("user preference config: " + userPreferenceJson);
                //user preference
                JObject jObject = JsonConvert.DeserializeObject<JObject>(userPreferenceJson);
                // SPEED_UNITS is read as text and converted to int, falling back to
                // Jt808SpeedUnit.Kmph when it is missing or not numeric.
                var speedUnit = jObject.GetToken<string>("$.SPEED_UNITS").ToInt((int)Jt808SpeedUnit.Kmph);
                //app setting
                this._appSettingService.SetAppSetting("MAP", "SPEEDUNIT", speedUnit.ToString());
                //runtime aggregation
                AppHelper.Instance.SetSpeedUnit(speedUnit);
                //ui message
                _eventAggregator.GetEvent<SpeedUnitChangedFromWebEvent>().Publish(speedUnit);
            }
            else
            {
                if ((int)EnumJtDownType.JtDownFailed == nType)
                {
                    ReleaseUserPreference();
                    DoWebSocketLogin();
                }
                else if (3 == nType)
                {
                    CommonHelper.Info("load user preferences success");
                    ReleaseUserPreference();
                    DoWebSocketLogin();
                }
            }
        }

        /// <summary>
        /// Handle 0 means no download is open. Unregistering, stopping and closing are queued to
        /// the UI thread, which then resets the handle.
        /// </summary>
        private void ReleaseUserPreference()
        {
            if (this._userPreferenceJsonHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(delegate
                {
                    this._networkService.NETCLIENT_JsonRegDownCB(_userPreferenceJsonHandle, this.GetHandle(), null);
                    this._networkService.NETCLIENT_JsonStopDown(this._userPreferenceJsonHandle);
                    this._networkService.NETCLIENT_JsonCloseDown(this._userPreferenceJsonHandle);
                    this._userPreferenceJsonHandle = 0;
                });
            }
        }
        #endregion Public Methods

        #region Commands

        /// <summary>
        /// All commands are created once in InitCommand. LoadDefaultUser and OnSelectUser also run
        /// SelectUserChangedCommand and LoginCommand from code.
        /// </summary>
        public ICommand LoginCommand { get; private set; }
        public ICommand CancelLoginCommand { get; private set; }
        public ICommand CloseLoginCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand SettingCommand { get; private set; }
        public ICommand SettingServerCommand { get; private set; }
        public ICommand SelectUserChangedCommand { get; private set; }
        public ICommand MinCommand { get; private set; }

        #endregion Commands
    }
}
