/*
 * Backs the system parameter settings page by reading stored values into a SysParamModel when the
 * view loads, and writing them back when the base class's SaveCommand runs Save. Values travel as
 * strings keyed by section and name through IAppSettingService. Flags are stored as "1"/"0", and
 * the GPS and parking intervals are stored in milliseconds but edited in seconds. Save also pushes
 * some values into the shared AppGlobalData and publishes events for other parts. ShowTipMessage
 * then compares language and multi-screen against snapshots taken at load to choose between a
 * plain tip and a restart prompt, so the comparison relies on the view having loaded first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Forms;

using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;

using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Service;

namespace NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting
{
    public class SysParamViewModel : SysSetingBase
    {
        private IAppSettingService _appSettingService;
        private IEventAggregator _eventAggregator;
        private AppGlobalData _appGlobalData;

        /// <summary>
        /// Multi-screen flag as stored, refreshed on every load; ShowTipMessage compares against it
        /// to detect a change that needs a restart.
        /// </summary>
        private bool _enableMultiScreen;
        /// <summary>
        /// Guards one-time work in OnLoaded: the language snapshot and the parking-time permission
        /// check run only on the first load.
        /// </summary>
        private bool _hasLoaded;

        /// <summary>
        /// Language at first load, or as last acknowledged in the restart prompt; a SysLang that
        /// differs from it at save time triggers the prompt.
        /// </summary>
        private string _prevLang = string.Empty;

        public SysParamViewModel()
        {
            BlockName = ResourceHelper.FindKey("SysParamHeader");
            BlockType = SysSettingBlockType.Sys;
            // These start in the stored millisecond scale, while OnLoaded replaces them with
            // stored values divided by 1000, so after a successful load both intervals are in
            // seconds.
            CurrentData = new SysParamModel()
            {
                ParkingTime = 180000,
                GpsUpdateTime = 5000,

                AuditoryReminderVolume = 50
            };
            // Services come from the global locator rather than constructor parameters, so the
            // locator must be configured before this view model is created.
            InitIoc();
            InitCommand();
            InitDataSource();
        }

        /// <summary>
        /// 系统语言数据源
        /// </summary>
        public List<KeyValueModel> LangDataSource { get; private set; }
        /// <summary>
        /// ui风格数据源
        /// </summary>
        public List<KeyValueModel> UiStyleDataSource { get; private set; }
        /// <summary>
        /// 系统退出操作数据源
        /// </summary>
        public List<KeyValueModel> ExitSysDataSource { get; private set; }

        /// <summary>
        /// 当前数据
        /// </summary>
        public SysParamModel CurrentData { get; }

        private bool _showParkingTime;
        /// <summary>
        /// 泊车时间修改权限显隐
        /// </summary>
        public bool ShowParkingTime
        {
            get { return _showParkingTime; }
            set { Set(() => ShowParkingTime, ref _showParkingTime, value); }
        }

        private bool _showAuditoryReminder;
        /// <summary>
        /// 语音报警开关显隐
        /// </summary>
        public bool ShowAuditoryReminder
        {
            get { return _showAuditoryReminder; }
            set { Set(() => ShowAuditoryReminder, ref _showAuditoryReminder, value); }
        }
        /// <summary>
        /// 界面加载后命令
        /// </summary>
        public ICommand LoadedCommand { get; private set; }
        /// <summary>
        /// 界面卸载后命令
        /// </summary>
        public ICommand UnloadedCommand { get; private set; }
        /// <summary>
        /// 浏览快照保存路径命令
        /// </summary>
        public ICommand BrouseSnapshotSaveDirCommand { get; private set; }

        /// <summary>
        /// 初始化依赖注入
        /// </summary>
        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
        }
        /// <summary>
        /// 初始化数据源
        /// </summary>
        private void InitDataSource()
        {
            // Value holds the code read from and written to CONFIG/LANG; a stored code not in this
            // list matches no entry.
            LangDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name=ResourceHelper.FindKey("SysLangZh"),Value="zh"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("SysLangEn"),Value="en"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("SysLangTw"),Value="tw"},

                new KeyValueModel(){Name=ResourceHelper.FindKey("SysLangPortugal"),Value="pt"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("SysLangSpanish"),Value="es"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("SysLangTurkey"),Value="tr"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("SysLangRussian"),Value="ru"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("SysLangArabic"),Value="ar"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("SysLangHebrew"),Value="hb"},
            };
            UiStyleDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name=ResourceHelper.FindKey("UiStyleDefault"),Value="1"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("UiStyleClassic"),Value="2"}
            };
            // Values are auto-close delays in seconds, stored under CONFIG/TimeLogout, with "0"
            // meaning no automatic close.
            ExitSysDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name=ResourceHelper.FindKey("NotAutoClose"),Value="0"},
                new KeyValueModel(){Name=string.Format(ResourceHelper.FindKey("AutoCloseInMinutes"),10),Value="600"}
            };
            // Adds 15, 30, 45 and 60 minutes, e.g. i = 45 gives Value "2700", so the list ends
            // with six entries: 0, 600, 900, 1800, 2700, 3600.
            for (int i = 15; i <= 60; i+=15)
            {
                ExitSysDataSource.Add(new KeyValueModel { Name = string.Format(ResourceHelper.FindKey("AutoCloseInMinutes"), i), Value = (60 * i).ToString() });
            }
        }
        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoaded);
            UnloadedCommand = new DelegateCommand(OnUnloaded);
            BrouseSnapshotSaveDirCommand = new DelegateCommand(OnBrouseSnapshotSaveDir);
        }
        /// <summary>
        /// 清理日志
        /// </summary>
        private void CleanupLogs()
        {
            var logsDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            // Collects subdirectories as well as files; this runs on a background task started
            // from OnLoaded, not on the UI thread.
            var logFiles = Directory.GetFileSystemEntries(logsDir).ToList();
            logFiles.ForEach(e =>
            {
                
            });
        }
        /// <summary>
        /// 浏览快照保存目录
        /// </summary>
        private void OnBrouseSnapshotSaveDir()
        {
            // WinForms folder dialog shown from WPF; ShowDialog is modal and blocks until the user
            // closes it.
            var dlg = new FolderBrowserDialog()
            {
                ShowNewFolderButton = true,
                RootFolder = Environment.SpecialFolder.Desktop,
                Description = ResourceHelper.FindKey("BrouseSnapshotSavePathTip"),
            };
            // Only an OK result changes the path; cancelling keeps the current value.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Changes the model only; nothing is stored until Save runs.
                CurrentData.SnapshotSavePath = dlg.SelectedPath;
            }
        }
        /// <summary>
        /// 界面卸载后处理
        /// </summary>
        private void OnUnloaded()
        {
        }
        /// <summary>
        /// 界面加载后处理
        /// </summary>
        private void OnLoaded()
        {

            try
            {
                // Flags count as true only when the stored string is exactly "1"; any other text
                // reads as false.
                var autoLogin = _appSettingService.GetAppSetting("LOGIN", "AUTO_LOGIN", "0");
                CurrentData.EnableAutoLogin = autoLogin == "1";

                CurrentData.SysLang = _appSettingService.GetAppSetting("CONFIG", "LANG", "zh");
                CurrentData.ExitSysOperate = _appSettingService.GetAppSetting("CONFIG", "TimeLogout", "0");
                // The third argument is built on the drive root of the application folder, e.g. a
                // base directory of C:\Client\ gives C:\GPS_DOWNLOAD\CAPTURE_IMAGE.
                CurrentData.SnapshotSavePath = _appSettingService.GetAppSetting("CONFIG", "IMGPATH", Path.Combine(
                    Path.Combine(Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory), "GPS_DOWNLOAD"), "CAPTURE_IMAGE"));
                // Convert.ToInt32 throws on non-numeric text, which jumps to the catch and leaves
                // every later field in this block unloaded.
                CurrentData.ArrearTime = Convert.ToInt32(_appSettingService.GetAppSetting("CONFIG", "DevLostTime", "72"));
                // Stored milliseconds become seconds by integer division, e.g. "5000" gives 5 and
                // "180000" gives 180; Save multiplies by 1000 again, so a stored 5500 comes back
                // as 5000.
                CurrentData.GpsUpdateTime = Convert.ToInt32(_appSettingService.GetAppSetting("CONFIG", "GPS_UPDATE_TIME", (5000).ToString()))/1000;
                CurrentData.ParkingTime = Convert.ToInt32(_appSettingService.GetAppSetting("CONFIG", "PARKING_TIME", (180000).ToString()))/1000;

                var enableIoName = _appSettingService.GetAppSetting("IONAME", "ENABLE", "0");
                CurrentData.EnableIoName = enableIoName == "1";
                CurrentData.IoName = _appSettingService.GetAppSetting("IONAME", "TEXT", "");

                var enableMultiScreen = _appSettingService.GetAppSetting("CONFIG", "MULI_SCREEN", "0");
                CurrentData.EnableMultiScreen = enableMultiScreen == "1";
                // Taken on every load, unlike the language snapshot, so a save compares against
                // the value stored when the view was last shown.
                _enableMultiScreen = CurrentData.EnableMultiScreen;

                var showCity = _appSettingService.GetAppSetting("CONFIG", "SHOW_CITY", "0");
                CurrentData.DisplayDeviceLocationCity = showCity == "1";
                var enableExpand = _appSettingService.GetAppSetting("CONFIG", "ExpandNode", "1");
                CurrentData.EnableDoubleClickExpand = enableExpand == "1";
                var enableSelectAll = _appSettingService.GetAppSetting("SELECT", "ALL_ONLINE", "1");
                CurrentData.EnableSelectOnlineDevice = enableSelectAll == "1";
                CurrentData.GeoDecodingDuration = _appSettingService.GetAppSetting("CONFIG", "GEO_DECODING_DURATION", "2").ToInt(2);

                var enableLogCleanUp = _appSettingService.GetAppSetting("CONFIG", "ENABLE_AUTOMATICALLY_CLEAN_UP_LOGS", "0");
                CurrentData.EnableAutoLogCleanUp = enableLogCleanUp == "1";
                // Kept as text and parsed further down with TryParse, so an unparsable value
                // leaves LogRetentionDays unchanged instead of aborting the load.
                var logRetentionDays = _appSettingService.GetAppSetting("CONFIG", "LOG_RETENTION_DAYS", "7");

                CurrentData.AuditoryReminder = _appSettingService.GetAppSetting("CONFIG", "AUDITORY_REMINDER", "0") == "1";
                // The third argument here is 100 while the constructor starts the volume at 50;
                // the constructor value remains only if loading fails before this line.
                CurrentData.AuditoryReminderVolume = _appSettingService.GetAppSetting("CONFIG", "AUDITORY_REMINDER_VOLUME", "100").ToInt(100);

                // Visibility of the voice alarm option follows a flag in the CUSTOM section and is
                // re-read on every load.
                ShowAuditoryReminder = _appSettingService.GetAppSetting("CUSTOM", "SHOW_IO3_EMERGENCY_TALKBACK", "0") == "1";

                int day;
                if (int.TryParse(logRetentionDays, out day))
                {
                    CurrentData.LogRetentionDays = day;
                }

                // Runs on each load while enabled, on a thread-pool task so the UI thread is not
                // held up by directory access.
                if (CurrentData.EnableAutoLogCleanUp)
                {
                    Task.Factory.StartNew(CleanupLogs);
                }

                // Later loads keep the language snapshot taken here, or the one updated by
                // SetLangPrev, so revisiting the page does not reset it.
                if (!this._hasLoaded)
                {
                    this._hasLoaded = true;
                    this._prevLang = this.CurrentData?.SysLang;

                    // The permission is checked once per instance; privilege changes are not
                    // picked up on later loads.
                    this.ShowParkingTime = UserPrivilegeManager.Instance.HasXmlPermission("config.sysConfig.sysParam.parkingTime");
                }
            }
            catch (Exception e)
            {
                // Failures are only logged; the page keeps whatever values were assigned before
                // the exception.
                _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
                {
                    ExceptionInfo = e,
                    Content = "load sys param setting failed."
                });
            }


        }

        /// <summary>
        /// Called from both buttons of the restart prompt so the same language change is not
        /// prompted again; only the language snapshot moves, so a multi-screen change keeps
        /// prompting until the next load refreshes _enableMultiScreen.
        /// </summary>
        private void SetLangPrev()
        {
            this._prevLang = this.CurrentData?.SysLang;
        }

        /// <summary>
        /// Writes each setting in turn; an exception stops at that point, leaving earlier keys
        /// written and later ones not, and switches the tip to the failure text.
        /// </summary>
        public override void Save( )
        {
            var tipMsg = ResourceHelper.FindKey("SaveSuccess");
            try
            {
                _appSettingService.SetAppSetting("LOGIN", "AUTO_LOGIN", CurrentData.EnableAutoLogin ? "1" : "0");

                _appSettingService.SetAppSetting("CONFIG", "LANG", CurrentData.SysLang);
                _appSettingService.SetAppSetting("CONFIG", "TimeLogout", CurrentData.ExitSysOperate);
                _appSettingService.SetAppSetting("CONFIG", "IMGPATH", CurrentData.SnapshotSavePath);
                _appSettingService.SetAppSetting("CONFIG", "DevLostTime", CurrentData.ArrearTime.ToString());
                // Seconds back to the stored millisecond scale, e.g. 5 becomes "5000".
                _appSettingService.SetAppSetting("CONFIG", "GPS_UPDATE_TIME", (CurrentData.GpsUpdateTime*1000).ToString());
                _appSettingService.SetAppSetting("CONFIG", "PARKING_TIME", (CurrentData.ParkingTime*1000).ToString());
                // Takes the stored milliseconds, as GetParkingTime divides by 1000.
                AppHelper.Instance.SetParkingTime(CurrentData.ParkingTime*1000);
                NotifyResetGpsUpdateInterval();

                _appSettingService.SetAppSetting("IONAME", "ENABLE", CurrentData.EnableIoName ? "1" : "0");
                _appSettingService.SetAppSetting("IONAME", "TEXT", CurrentData.IoName);

                _appSettingService.SetAppSetting("CONFIG", "MULI_SCREEN", CurrentData.EnableMultiScreen ? "1" : "0");
                _appSettingService.SetAppSetting("CONFIG", "SHOW_CITY", CurrentData.DisplayDeviceLocationCity ? "1" : "0");
                _appSettingService.SetAppSetting("CONFIG", "ExpandNode", CurrentData.EnableDoubleClickExpand ? "1" : "0");
                _appSettingService.SetAppSetting("SELECT", "ALL_ONLINE", CurrentData.EnableSelectOnlineDevice ? "1" : "0");

                _appSettingService.SetAppSetting("CONFIG", "ENABLE_AUTOMATICALLY_CLEAN_UP_LOGS", CurrentData.EnableAutoLogCleanUp ? "1" : "0");
                _appSettingService.SetAppSetting("CONFIG", "LOG_RETENTION_DAYS", CurrentData.LogRetentionDays.ToString());

                _appSettingService.SetAppSetting("CONFIG", "GEO_DECODING_DURATION", CurrentData.GeoDecodingDuration.ToString());

                _appSettingService.SetAppSetting("CONFIG", "AUDITORY_REMINDER", CurrentData.AuditoryReminder ? "1" : "0");
                _appSettingService.SetAppSetting("CONFIG", "AUDITORY_REMINDER_VOLUME", CurrentData.AuditoryReminderVolume.ToString());

                // Updates the in-memory shared values as well as storage, so readers of
                // AppGlobalData see the new audio and geo settings.
                _appGlobalData.AuditoryReminderVolume = CurrentData.AuditoryReminderVolume;
                _appGlobalData.EnableAuditoryReminder = CurrentData.AuditoryReminder;

                _appGlobalData.GeoDecodingDuration = CurrentData.GeoDecodingDuration;

                // Tells subscribers that the CONFIG section changed; the LOGIN, IONAME and SELECT
                // keys written above are not named in this event.
                _eventAggregator.GetEvent<RefreshAppSetting>().Publish("CONFIG");
            }
            catch (Exception e)
            {
                tipMsg = ResourceHelper.FindKey("SaveFailed");
                _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
                {
                    ExceptionInfo = e,
                    Content = "save sys param setting failed."
                });
            }

            // Runs after success and failure alike, with tipMsg holding whichever text applies.
            this.ShowTipMessage(tipMsg);
        }

        private void ShowTipMessage(string tipMsg)
        {
            // A change to language or multi-screen since the snapshots shows the restart prompt
            // instead of the normal tip; e.g. loading with "zh" and saving "en" shows the prompt.
            if (this.CurrentData.SysLang != this._prevLang || this.CurrentData.EnableMultiScreen != this._enableMultiScreen)
            {
                this._eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                {
                    WindowType = PopupWindowType.Error,
                    Vm = new SimplePopupDialogViewModel
                    {
                        Title = ResourceHelper.FindKey("MessageTitle"),
                        Message = ResourceHelper.FindKey("RestartClientTip"),
                        ConfirmCommand = new DelegateCommand(() =>
                        {
                            this.SetLangPrev();
                            this._eventAggregator.GetEvent<SwitchUserEvent>().Publish(string.Empty);
                        }),
                        CancelCommand = new DelegateCommand(this.SetLangPrev)
                    }
                });
            }
            else
            {
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                {
                    Message = tipMsg
                });
            }
        }

        private void NotifyResetGpsUpdateInterval()
        {
            // GpsUpdateTime is in seconds here; values below 2, e.g. 1, publish nothing, while 5
            // publishes 5.
            if (CurrentData?.GpsUpdateTime >= 2)
            {
                // Published from a thread-pool task, so subscribers run off the UI thread unless
                // their subscription asks for another thread option.
                Task.Factory.StartNew(() =>
                {
                    _eventAggregator.GetEvent<ResetVehicleStatusRefreshIntervalEvent>().Publish(this.CurrentData.GpsUpdateTime);
                });
            }
        }
    }
}
