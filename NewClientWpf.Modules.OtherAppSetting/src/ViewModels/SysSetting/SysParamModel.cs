using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting
{
    /// <summary>
    /// The values of the system parameter page, each named after the app.ini entry it is kept in.
    /// </summary>
    public class SysParamModel : ObservableBase
    {
        private bool _enableAutoLogin;
        private string _sysLang;
        private string _exitSysOperate;
        private string _snapshotSavePath;
        private int _arrearTime;
        private int _gpsUpdateTime;
        private int _parkingTime;
        private bool _enableIoName;
        private string _ioName;
        private bool _enableMultiScreen;
        private bool _displayDeviceLocationCity;
        private bool _enableDoubleClickExpand;
        private bool _enableSelectOnlineDevice;
        private int _geoDecodingDuration;
        private bool _enableAutoLogCleanUp;
        private int _logRetentionDays;
        private bool _auditoryReminder;
        private int _auditoryReminderVolume;

        /// <summary>
        /// Sign in automatically at start (LOGIN/AUTO_LOGIN).
        /// </summary>
        public bool EnableAutoLogin
        {
            get { return _enableAutoLogin; }
            set { Set(() => EnableAutoLogin, ref _enableAutoLogin, value); }
        }

        /// <summary>
        /// Language code of CONFIG/LANG, e.g. "en".
        /// </summary>
        public string SysLang
        {
            get { return _sysLang; }
            set { Set(() => SysLang, ref _sysLang, value); }
        }

        /// <summary>
        /// Seconds without use before the client closes (CONFIG/TimeLogout), "0" never.
        /// </summary>
        public string ExitSysOperate
        {
            get { return _exitSysOperate; }
            set { Set(() => ExitSysOperate, ref _exitSysOperate, value); }
        }

        /// <summary>
        /// Folder of the snapshots (CONFIG/IMGPATH).
        /// </summary>
        public string SnapshotSavePath
        {
            get { return _snapshotSavePath; }
            set { Set(() => SnapshotSavePath, ref _snapshotSavePath, value); }
        }

        /// <summary>
        /// Hours after which an offline vehicle counts as lost (CONFIG/DevLostTime).
        /// </summary>
        public int ArrearTime
        {
            get { return _arrearTime; }
            set { Set(() => ArrearTime, ref _arrearTime, value); }
        }

        /// <summary>
        /// GPS refresh in seconds; stored in milliseconds.
        /// </summary>
        public int GpsUpdateTime
        {
            get { return _gpsUpdateTime; }
            set { Set(() => GpsUpdateTime, ref _gpsUpdateTime, value); }
        }

        /// <summary>
        /// Parking time in seconds; stored in milliseconds.
        /// </summary>
        public int ParkingTime
        {
            get { return _parkingTime; }
            set { Set(() => ParkingTime, ref _parkingTime, value); }
        }

        /// <summary>
        /// IONAME/ENABLE.
        /// </summary>
        public bool EnableIoName
        {
            get { return _enableIoName; }
            set { Set(() => EnableIoName, ref _enableIoName, value); }
        }

        /// <summary>
        /// IONAME/TEXT.
        /// </summary>
        public string IoName
        {
            get { return _ioName; }
            set { Set(() => IoName, ref _ioName, value); }
        }

        /// <summary>
        /// CONFIG/MULI_SCREEN.
        /// </summary>
        public bool EnableMultiScreen
        {
            get { return _enableMultiScreen; }
            set { Set(() => EnableMultiScreen, ref _enableMultiScreen, value); }
        }

        /// <summary>
        /// CONFIG/SHOW_CITY.
        /// </summary>
        public bool DisplayDeviceLocationCity
        {
            get { return _displayDeviceLocationCity; }
            set { Set(() => DisplayDeviceLocationCity, ref _displayDeviceLocationCity, value); }
        }

        /// <summary>
        /// CONFIG/ExpandNode.
        /// </summary>
        public bool EnableDoubleClickExpand
        {
            get { return _enableDoubleClickExpand; }
            set { Set(() => EnableDoubleClickExpand, ref _enableDoubleClickExpand, value); }
        }

        /// <summary>
        /// SELECT/ALL_ONLINE.
        /// </summary>
        public bool EnableSelectOnlineDevice
        {
            get { return _enableSelectOnlineDevice; }
            set { Set(() => EnableSelectOnlineDevice, ref _enableSelectOnlineDevice, value); }
        }

        /// <summary>
        /// CONFIG/GEO_DECODING_DURATION.
        /// </summary>
        public int GeoDecodingDuration
        {
            get { return _geoDecodingDuration; }
            set { Set(() => GeoDecodingDuration, ref _geoDecodingDuration, value); }
        }

        /// <summary>
        /// CONFIG/ENABLE_AUTOMATICALLY_CLEAN_UP_LOGS.
        /// </summary>
        public bool EnableAutoLogCleanUp
        {
            get { return _enableAutoLogCleanUp; }
            set { Set(() => EnableAutoLogCleanUp, ref _enableAutoLogCleanUp, value); }
        }

        /// <summary>
        /// CONFIG/LOG_RETENTION_DAYS.
        /// </summary>
        public int LogRetentionDays
        {
            get { return _logRetentionDays; }
            set { Set(() => LogRetentionDays, ref _logRetentionDays, value); }
        }

        /// <summary>
        /// CONFIG/AUDITORY_REMINDER.
        /// </summary>
        public bool AuditoryReminder
        {
            get { return _auditoryReminder; }
            set { Set(() => AuditoryReminder, ref _auditoryReminder, value); }
        }

        /// <summary>
        /// CONFIG/AUDITORY_REMINDER_VOLUME.
        /// </summary>
        public int AuditoryReminderVolume
        {
            get { return _auditoryReminderVolume; }
            set { Set(() => AuditoryReminderVolume, ref _auditoryReminderVolume, value); }
        }
    }
}
