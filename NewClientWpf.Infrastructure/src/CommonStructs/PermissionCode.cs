/*
 * Permission codes held as digit strings and grouped into regions by client module. Because they
 * are strings, "0614" or "614 " would not equal "614" under ordinary string equality. As const
 * fields, the values are compiled into every assembly that references them, so changing one means
 * rebuilding those assemblies too.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class PermissionCode
    {
        #region SettingsModule
        public const string ClientSetting = "585";
        public const string AlarmLink = "661";
        public const string AlarmShield = "662";
        public const string SysParamSet = "663";
        public const string RecordSet = "664";
        public const string LogoSet = "665";
        #endregion

        #region AlarmModule
        /// <summary>
        /// The analysis codes are three digits from 700 to 707, with 704 unused. The detail codes
        /// below are four digits and do not begin with their analysis code, e.g. Adas "701" and
        /// AdasDetail "5401".
        /// </summary>
        public const string AlarmAnalyse = "700"; //报警分析
        public const string Adas = "701"; //高级驾驶辅助报警分析
        public const string Dsm = "702"; //驾驶员行为分析
        public const string FaceRecognition = "703"; //人脸识别
        public const string Bsd = "705";//盲点监测报警分析
        public const string Io = "706";//IO 报警分析
        public const string FierceDrive = "707";//激烈驾驶
        public const string AdasDetail = "5401";//高级驾驶辅助报警明细
        public const string DsmDetail = "5501";//驾驶员行为明细
        public const string BsdDetail = "8501";//盲区检测报警明细
        public const string FaceDetail = "4801";//人脸识别报警明细
        public const string FierceDriveDetail = "8701";//激烈驾驶报警明细
        public const string IoDetail = "8801";//IO报警明细
        #endregion

        #region TrackModule
        public const string MyMap = "611";
        /// <summary>
        /// AddFence "6142" and DelFence "6144" both start with "614", which is also the value of
        /// devParamDlg_devInfo. Exact equality tells them apart, but a StartsWith("614") test would
        /// match all three.
        /// </summary>
        public const string AddFence = "6142";
        public const string DelFence = "6144";
        public const string MapMonitor = "613";
        public const string Video = "621";
        public const string Audio = "622";
        public const string TalkBack = "623";
        public const string AudioMonitor = "624";
        public const string Snapshot = "625";
        public const string Recording = "627";
        public const string Track = "631";
        #endregion

        #region RecordsModule
        public const string RecordPlayBack = "641";
        /// <summary>
        /// RecordDownload "6413" and RecordQuery "6411" likewise start with RecordPlayBack's "641".
        /// </summary>
        public const string RecordDownload = "6413";
        public const string RecordQuery = "6411";
        #endregion

        #region DeviceModule
        public const string ParamConfig = "651";
        public const string DevInfo = "652";
        public const string Upgrade = "653";
        public const string OfflineUpgrade = "666";
        public const string AiParameter = "667";
        public const string MotionDetect = "655";
        public const string OtherControl = "656";
        public const string WifiDownloadTask = "657";
        /// <summary>
        /// SingleControl is the only negative value. DevControlCmd "72", NotTaximeter "81" and
        /// ServiceQuality "70" are the only two-digit ones.
        /// </summary>
        public const string SingleControl = "-1";
        public const string DevControlCmd = "72";
        #endregion

        #region PtzChannelSettingModule
        public const string Ptz = "626";
        public const string PtzLight = "628";
        #endregion

        #region Order
        public const string OrderManage = "581";
        public const string PlatformManage = "440";
        #endregion

        #region TripStatistics
        public const string SafetyRegulation = "582";
        public const string NotTaximeter = "81";
        public const string ServiceQuality = "70";
        public const string ReportStatistic = "584";
        #endregion

        #region FrontPage
        public const string FrontPage = "591";
        #endregion

        #region 3 268 435 420

        /// <summary>
        /// The region above groups PrivacyChannel and the devParamDlg_ codes. Region names have no
        /// effect on the compiled values.
        /// </summary>
        public const string PrivacyChannel = "151";

        public const string devParamDlg_devInfo = "614";
        public const string devParamDlg_SimSet = "615";
        public const string devParamDlg_UserManagement = "616";
        public const string devParamDlg_OtherAlarm = "617";

        #endregion
    }
}
