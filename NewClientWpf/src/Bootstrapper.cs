/*
 * Builds the application's MEF composition through Prism: the catalog holds this assembly plus
 * every assembly found under "DirectoryModules", and FuncModuleAttribute metadata from those same
 * assemblies is collected into a FuncModuleManager. Services passed to the constructor and several
 * newly created ones are registered as exported values, and the Shell window is resolved from the
 * container. The public Load* and Show methods read section/key/default values from the settings
 * service into AppGlobalData, thread cultures and application resources. Show and
 * LoadLocalSettings resolve AppGlobalData through ServiceLocator, and Show uses Shell, so both
 * need the bootstrapper to have run first.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Properties;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Mef;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using log4net;
using DataFlow = System.Data;
using LogManager = log4net.LogManager;

namespace NewClientWpf
{
    public class Bootstrapper : MefBootstrapper
    {
        /// <summary>
        /// These four come from the caller rather than from MEF; RegisterBootstrapperProvidedTypes
        /// exports the same instances so parts that import them share them.
        /// </summary>
        private readonly ILog _logger;
        private readonly IAppSettingService _appSettingService;
        private readonly ILangService _langService;
        private readonly Infrastructure.Interfaces.IFontService _fontService;

        //业务功能模块管理类
        private readonly FuncModuleManager _funcModuleManager = new FuncModuleManager();

        public Bootstrapper(ILangService langService, IAppSettingService appSettingService,
            Infrastructure.Interfaces.IFontService fontService, ILog logger)
        {
            _langService = langService;
            _appSettingService = appSettingService;
            _fontService = fontService;
            _logger = logger;

            // UserHelper gets the settings service here, before any container exists.
            UserHelper.Instance.SetAppService(_appSettingService);
        }
        #region Override
        /// <summary>
        /// 重写父类方法
        /// </summary>
        protected override void ConfigureAggregateCatalog()
        {
            // Parts declared in the executable itself, including Shell, become discoverable only
            // through this catalog.
            base.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(Bootstrapper).Assembly));  // 添加当前程序集

            // DirectoryCatalog scans this folder for *.dll files and keeps the paths it loaded in
            // LoadedFiles.
            var directoryCatalog = new DirectoryCatalog("DirectoryModules");   // 指定从哪个子目录下加载模块
            base.AggregateCatalog.Catalogs.Add(directoryCatalog);   // 添加当前目录模块

            // Module menu metadata is read from exactly the files this catalog scanned.
            LoadFuncModules(directoryCatalog);
        }
        protected override void ConfigureContainer()
        {
            // Base ConfigureContainer is not called; container registration happens only through
            // RegisterBootstrapperProvidedTypes.
            RegisterBootstrapperProvidedTypes();
        }
        /// <summary>
        /// Bootstrapper默认加载的第一个主窗口
        /// </summary>
        protected override DependencyObject CreateShell()
        {
            // Shell must be an exported part for this to resolve; the base class stores the result
            // in Shell, which Show later casts to a Window.
            return ServiceLocator.Current.GetInstance<Shell>();
        }

        #endregion Override
        /// <summary>
        /// 重写Bootstrapper加载Mef容器前注入部分业务服务接口供调用
        /// </summary>
        protected override void RegisterBootstrapperProvidedTypes()
        {
            // Base call comes first so Prism's own bootstrapper values stay registered alongside
            // the ones below.
            base.RegisterBootstrapperProvidedTypes();

            // Without a type argument the contract is the expression's static type, so
            // _fontService is exported as IFontService and _langService as ILangService. Each
            // value is one instance shared by all importers.
            Container.ComposeExportedValue(_funcModuleManager);
            Container.ComposeExportedValue(_fontService);
            Container.ComposeExportedValue(_langService);

            Container.ComposeExportedValue(_appSettingService);

            // The type argument makes the interface the contract, so importers must ask for the
            // interface, not the concrete class.
            Container.ComposeExportedValue<INetworkService>(new NetworkService());
            Container.ComposeExportedValue<IVehicleSettingService>(new VehicleSettingService());
            Container.ComposeExportedValue<IRecCtrlService>(new RecCtrlService());
            Container.ComposeExportedValue<IMediaNetService>(new MediaNetService());
            Container.ComposeExportedValue<IJt808NetService>(new Jt808NetService());
            Container.ComposeExportedValue<IUserLogService>(new UserLogService());
            // These two are exported under their concrete types; Show and LoadLocalSettings fetch
            // this AppGlobalData instance.
            Container.ComposeExportedValue(new TalkBackNetService());
            Container.ComposeExportedValue(new AppGlobalData());
            Container.ComposeExportedValue(_logger);
        }
        /// <summary>
        /// 系统弹出登陆界面
        /// </summary>
        public void Show()
        {
            // UiTheme is assigned only when the stored value parses as an integer; otherwise it
            // keeps its current value.
            string theme = _appSettingService.GetAppSetting("UI", "THEME", ThemeType.Classic.ToString());

            AppGlobalData global = ServiceLocator.Current.GetInstance<AppGlobalData>();
            if (Int32.TryParse(theme, out int iTheme))
            {
                global.UiTheme = iTheme;
            }
            // An empty stored language is logged and replaced by "zh" before being mapped to a
            // resource key.
            string lang = _appSettingService.GetAppSetting("CONFIG", "LANG", "zh");
            if (string.IsNullOrEmpty(lang))
            {
                _logger.Debug(Resources.LanguageSettingNotFound);
                lang = "zh";
            }
            global.Lang = CommonHelper.GetLangResourceKey(lang);
            global.DrawTrackInSegments = _appSettingService.GetAppSetting("TRACK", "TRACK_IN_SEGMENTS", 0.ToString()).ToInt(0);

            global.TrackColor = _appSettingService.GetAppSetting("TRACK", "TRACK_COLOR", "00FF00");
            // Weight and opacity are assigned only on a successful parse, so a value such as "abc"
            // leaves the current one in place.
            if (Int32.TryParse(_appSettingService.GetAppSetting("TRACK", "TRACK_WEIGHT", 3.ToString()), out int iWidth))
            {
                global.TrackWeight = iWidth;
            }
            if (Int32.TryParse(_appSettingService.GetAppSetting("TRACK", "TRACK_OPACITY", 200.ToString()), out int iOpacity))
            {
                global.TrackOpacity = iOpacity;
            }
            string mapType = _appSettingService.GetAppSetting("MAP", "MAPTYPE", 3.ToString());
            global.MapType = mapType.ToInt(3);
            // These flags are true only for the exact string "1"; "true" or "01" gives false.
            global.EnableLinkNotice = _appSettingService.GetAppSetting("ALARM", "ENABLE_LINK_NOTICE", 0.ToString()) == "1";
            global.ActiveSafeAlarmScreen = _appSettingService.GetAppSetting("ALARM", "ACTIVESAFE_ALARM_SCREEN", "");
            global.EnableCriticalAlarmVideoWindow = _appSettingService.GetAppSetting("ALARM", "ENABLE_CRITICAL_ALARM_VIDEO_WINDOW", 0.ToString()) == "1";
            global.EnableSetCoveredArea = _appSettingService.GetAppSetting("CUSTOM", "ENABLE_SET_COVERED_AREA", 0.ToString()) == "1";
            global.ShowObdHistoryDataInTrackMonitor = _appSettingService.GetAppSetting("CUSTOM", "SHOW_OBD_HISTORY_DATA_IN_TRACK", 0.ToString()) == "1";

            // The cast throws if Shell is not a Window; the window is shown only after every
            // setting above is stored.
            Application.Current.MainWindow = (Window)Shell;
            Application.Current.MainWindow?.Show();
        }
        /// <summary>
        /// 加载字体
        /// </summary>
        public bool LoadCurrentFont()
        {
            try
            {
                // Settings key is the current UI culture name (for example "zh-CN"), so the font
                // follows whatever culture LoadLangResource set. Fallback order: stored value, the
                // language's default font, then "Microsoft Yahei" if still empty.
                var defaultLangFontName = FontHelper.GetDefaultLanguageFont(Thread.CurrentThread.CurrentUICulture.ToString());
                var fontName = _appSettingService.GetAppSetting("FONT CONFIG", Thread.CurrentThread.CurrentUICulture.ToString(), defaultLangFontName);
                if (string.IsNullOrEmpty(fontName))
                {
                    fontName = "Microsoft Yahei";
                }
                _fontService.Load(fontName);
            }
            catch (Exception ex)
            {
                // Any failure is only logged; the method returns true either way, so callers
                // cannot detect a failed font load from the result.
                _logger?.Debug(ex.Message);
            }
            return true;
        }

        /// <summary>
        /// 加载多语言资源
        /// </summary>
        public bool LoadLangResource()
        {
            // Same empty-value fallback to "zh" as in Show.
            var suppportLang = _appSettingService.GetAppSetting("CONFIG", "LANG", "zh");
            if (string.IsNullOrEmpty(suppportLang))
            {
                _logger.Debug(Resources.LanguageSettingNotFound);
                suppportLang = "zh";
            }
            var resourceKey = CommonHelper.GetLangResourceKey(suppportLang);
            //加载多语言失败,仍恢复为默认英文
            if (!_langService.Load(resourceKey))
            {
                _logger.Debug(suppportLang + " " + Resources.LanguageResourceNotFound);
                // resourceKey is switched so the cultures set below match the English resources
                // actually loaded; false is returned only when both loads fail.
                resourceKey = "en-US";
                //default using English
                if (!_langService.Load("en-US"))
                {
                    _logger.Debug($"English {Resources.LanguageResourceNotFound}");
                    return false;
                }
            }
            // CultureInfo throws for an unknown name; the catch swallows it, leaving the calling
            // thread's cultures unchanged while still returning true.
            try
            {
                // System's default erro information
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(resourceKey);
                Thread.CurrentThread.CurrentCulture = new CultureInfo(resourceKey);
            }
            catch
            {

            }
            return true;
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        public bool LoadResources()
        {
            //用户皮肤资源
            if (!Int32.TryParse(_appSettingService.GetAppSetting("UI", "THEME", ThemeType.Classic.ToString()), out int themeType))
            {
                // A THEME value that does not parse as an integer stops resource loading with
                // false.
                return false;
            }
            try
            {
                // An empty URL means no theme maps to this number, so nothing is merged and false
                // is returned.
                var xamlResource = ThemeHelper.GetThemeXamlUrlByType(themeType);
                if (string.IsNullOrEmpty(xamlResource))
                {
                    return false;
                }
                // The dictionary is kept on UserHelper and appended to the merged dictionaries;
                // each call adds another copy, and WPF lookups prefer later merged dictionaries.
                UserHelper.Instance.CurrentThemeResource = Application.LoadComponent(new Uri(xamlResource, UriKind.Relative)) as ResourceDictionary;
                Application.Current.Resources.MergedDictionaries.Add(UserHelper.Instance.CurrentThemeResource);

                return true;
            }
            catch (Exception ex)
            {
                _logger.Debug("LoadResources failed,error message: " + ex.Message);
            }

            return false;
        }
        /// <summary>
        /// 加载本地设置
        /// </summary>
        public void LoadLocalSettings()
        {
            AppGlobalData global = ServiceLocator.Current.GetInstance<AppGlobalData>();

            // Auto login is enabled only for the exact string "1".
            string isAutoLogin = _appSettingService.GetAppSetting("LOGIN", "AUTO_LOGIN", "0");

            global.AutoLogin = string.Equals(isAutoLogin, "1");

            // Video buffer sizes are read as unsigned values with defaults of 2 and 5.
            global.SubBufferSize = _appSettingService.GetAppSetting("VIDEO", "SubBufferSize", "2").ToUint(2);
            global.MainBufferSize = _appSettingService.GetAppSetting("VIDEO", "MainBufferSize", "5").ToUint(5);

            var maxSearchTimeRange = _appSettingService.GetAppSetting("ALARM", "MAX_SEARCH_TIME_INTERVAL", "30");
            global.MaxSearchTimeInterval = maxSearchTimeRange.ToInt(30);

            var geoDecodingDuration = _appSettingService.GetAppSetting("CONFIG", "GEO_DECODING_DURATION", "2");
            global.GeoDecodingDuration = geoDecodingDuration.ToInt(2);
            // MAC, IP and user name come from the machine, not from settings, and are captured
            // once at this call.
            global.MacAddr = LocalHostHelper.GetMacAddr();
            global.LocalAddr = LocalHostHelper.GetLocalIp();
            global.PcLoginUsrName = Environment.UserName;
            global.MotionDetectionSupportPolygon = _appSettingService.GetAppSetting("CUSTOM", "MOTION_DETECTIOND_SUPPORT_POLYGON", "0") == "1";
            global.SupportUserPreference = _appSettingService.GetAppSetting("CUSTOM", "SUPPORT_USER_PREFERENCE", "0") == "1";
            global.SupportDownloadMp4VideoFile = _appSettingService.GetAppSetting("CUSTOM", "SUPPORT_DOWNLOAD_MP4_FILE", "1").ToInt(1);
            global.MaxValidSpeed = _appSettingService.GetAppSetting("CUSTOM", "MAX_VALID_SPEED", 500.ToString()).ToDouble();

            global.EnableStatisticOfflineNoRecording = _appSettingService.GetAppSetting("CUSTOM", "ENABLE_STATISTIC_OFFLINE_NO_RECORDING", "0") == "1";

            global.EnableIo3EmergencyTalkBack = _appSettingService.GetAppSetting("CUSTOM", "SHOW_IO3_EMERGENCY_TALKBACK", "0") == "1";
            global.EnableAuditoryReminder = _appSettingService.GetAppSetting("CONFIG", "AUDITORY_REMINDER", "0") == "1";
            global.AuditoryReminderVolume = _appSettingService.GetAppSetting("CONFIG", "AUDITORY_REMINDER_VOLUME", "100").ToInt(100);

            global.EnableSelriZaGpsSearch = _appSettingService.GetAppSetting("CUSTOM", "ENABLE_SEARCH_GPS_FILE", "0") == "1";

            // Alarm shield settings are loaded by the helper itself, not stored in AppGlobalData
            // here.
            AlarmShieldHelper.ReadAlarmShieldSetting();
        }

        /// <summary>
        /// 加载子系统功能模块
        /// </summary>
        private void LoadFuncModules(DirectoryCatalog catalog)
        {
            // Flag is read once before the loop; when it is "1" modules named "HKTaxiModule" are
            // kept, otherwise they are filtered out.
            bool hasHKTaxi = _appSettingService.GetAppSetting("CONFIG", "ShowHKTaxi", "0") == "1";

            // Each file MEF loaded is loaded again by path to read its assembly attributes; the
            // per-file try/catch lets one bad file fail without stopping the rest.
            catalog.LoadedFiles.ToList().ForEach(assemblyFilePath =>
            {
                try
                {
                    Assembly asm = Assembly.LoadFile(assemblyFilePath);
                    // Assemblies with no custom attributes at all are skipped before reflection
                    // over FuncModuleAttribute.
                    if (!asm.CustomAttributes.Any())
                    {
                        return;
                    }
                    //获取程序集自定义特性
                    var funcModules = asm.GetCustomAttributes<FuncModuleAttribute>();
                    // Both branches build identical FuncModule objects; the only difference is the
                    // HKTaxiModule filter. Description falls back to the attribute text when the
                    // resource key is missing, and icons are chosen by module index. The query is
                    // lazy and runs inside AddRange, so exceptions from these helpers are caught
                    // below.
                    IEnumerable<FuncModule> modules = hasHKTaxi == true ? funcModules.Select(m => new FuncModule()
                    {
                        Level = m.Level,
                        ModuleUiNameKey = m.ModuleUiNameKey,
                        ModuleDesc = ResourceHelper.FindKey(m.ModuleUiNameKey) ?? m.ModuleDesc,
                        ModuleName = m.ModuleName,
                        ModuleType = m.ModuleType,
                        MouseOverIconUri = ThemeHelper.GetModuleMouseOverIcon(m.Index),
                        CheckedIconUri = ThemeHelper.GetModuleCheckedIcon(m.Index),
                        NormalIconUri = ThemeHelper.GetModuleNormalIcon(m.Index),
                        IsSelected = m.IsSelected,
                        ModuleIndex = m.Index,
                        PermissionCode = m.PermissionCode,
                        XmlCode = m.XmlCode,
                    }) : funcModules.Where(md => md.ModuleName != "HKTaxiModule").Select(m => new FuncModule()
                    {
                        Level = m.Level,
                        ModuleUiNameKey = m.ModuleUiNameKey,
                        ModuleDesc = ResourceHelper.FindKey(m.ModuleUiNameKey) ?? m.ModuleDesc,
                        ModuleName = m.ModuleName,
                        ModuleType = m.ModuleType,
                        MouseOverIconUri = ThemeHelper.GetModuleMouseOverIcon(m.Index),
                        CheckedIconUri = ThemeHelper.GetModuleCheckedIcon(m.Index),
                        NormalIconUri = ThemeHelper.GetModuleNormalIcon(m.Index),
                        IsSelected = m.IsSelected,
                        ModuleIndex = m.Index,
                        PermissionCode = m.PermissionCode,
                        XmlCode = m.XmlCode,
                    });

                    // Modules are appended in file order with no duplicate check across
                    // assemblies.
                    _funcModuleManager.FuncModules.AddRange(modules);
                }
                catch (Exception ex)
                {
                    _logger?.Error(ex.Message);
                }
            });
        }
    }
}
