using System.Collections.Generic;

namespace NewClientWpf.Model
{
    /// <summary>
    /// The state the whole client shares, one instance in the container: the signed-in account and
    /// session, the servers it talks to, the application version and the settings read at start.
    /// </summary>
    public class AppGlobalData
    {
        public string Account { get; set; }
        public string CurrentLoginUser { get; set; }
        public string Password { get; set; }
        public int UserId { get; set; }
        public int AId { get; set; }
        /// <summary>0 means administrator.</summary>
        public int IsAdmin { get; set; }
        public string Session { get; set; }
        public string LoginSvr { get; set; }
        public ushort LoginPort { get; set; }
        public string UserSvr { get; set; }
        public ushort UserSvrPort { get; set; }
        public string WebSvr { get; set; }
        public int WebPort { get; set; }
        public bool WebSvrEnableSsl { get; set; }
        public bool EnableHttps { get; set; }
        public bool UseSSL { get; set; }
        public string WebsocketIp { get; set; }
        public int WebsocketPort { get; set; }
        public string MediaSvr { get; set; }
        public ushort MediaSvrPort { get; set; }
        public string AppHostIp { get; set; }
        public int AppVersion { get; set; }
        public string LocalAddr { get; set; }
        public string MacAddr { get; set; }
        public string PcLoginUsrName { get; set; }
        public int MainWindowHandle { get; set; }
        /// <summary>Processes the client started, ended with it.</summary>
        public List<int> AttachedProcessIds { get; set; } = new List<int>();
        public string Lang { get; set; }
        public int UiTheme { get; set; }
        public int MapType { get; set; }
        public bool AutoLogin { get; set; }
        public int OnlineCount { get; set; }
        public int TotalCount { get; set; }
        public uint MainBufferSize { get; set; }
        public uint SubBufferSize { get; set; }
        public int SupportDownloadMp4VideoFile { get; set; }
        public bool SupportUserPreference { get; set; }
        public bool MotionDetectionSupportPolygon { get; set; }
        /// <summary>Days.</summary>
        public int MaxSearchTimeInterval { get; set; }
        public double MaxValidSpeed { get; set; }
        /// <summary>Minutes.</summary>
        public int GeoDecodingDuration { get; set; }
        public int DrawTrackInSegments { get; set; }
        public string TrackColor { get; set; }
        public int TrackOpacity { get; set; }
        public int TrackWeight { get; set; }
        public bool ShowObdHistoryDataInTrackMonitor { get; set; }
        public bool EnableSelriZaGpsSearch { get; set; }
        public bool EnableSetCoveredArea { get; set; }
        public bool EnableStatisticOfflineNoRecording { get; set; }
        public bool EnableCriticalAlarmVideoWindow { get; set; }
        public string ActiveSafeAlarmScreen { get; set; }
        public bool EnableLinkNotice { get; set; }
        public bool EnableIo3EmergencyTalkBack { get; set; }
        public bool EnableAuditoryReminder { get; set; }
        public int AuditoryReminderVolume { get; set; }
    }
}
