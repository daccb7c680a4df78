/*
 * Message type strings for JT-protocol commands, grouped roughly by feature. The groups cover
 * parameters and audio-video settings, device control and queries, areas and routes, driving
 * records, media, alarms and driver libraries, intercom, logistics locks, upgrades, keyword
 * libraries, recorder files, announcements and CAN data. Only the string value matters when a
 * message is built or matched, and several fields are named differently from their value. Two
 * fields share one value, and commonGetAlarm and devReportDriverInfoLibraryProgress also appear in
 * JtPushEventType.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class JtMsgType
    {
        /// <summary>
        /// setParam and getParam form a set/get pair. The AV, ADAS, DSM and TPMS groups below
        /// follow the same pattern, for example getAdasSettings with setAdasProperties.
        /// </summary>
        public const string SetParam = "setParam";
        public const string GetParam = "getParam";

        /// <summary>
        /// Audio-video settings are written through several separate set strings and read back
        /// through the single getAvSettings at the end of this group.
        /// </summary>
        public const string SetAvProperties = "setAvProperties";
        public const string SetAvChannel = "setAvChannel";
        public const string SetVideoChannel = "setVideoChannel";
        public const string SetAlarmShield = "setAlarmShield";
        public const string SetSpecialAlarmRecording = "setSpecialAlarmRecording";
        public const string SetVideoAnalyze = "setVideoAnalyze";
        public const string SetSleepAndWakeUp = "setSleepAndWakeUp";
        public const string GetAvSettings = "getAvSettings";

        public const string PtzControl = "ptzControl";
        public const string DevControl = "devControl";

        public const string QueryTerminalAttribute = "queryTerminalAttribute";
        public const string GetDriverInfo = "getDriverInfo";

        public const string CommonGetObuAndCardInfo = "commonGetObuAndCardInfo";
        public const string ReportNow = "reportNow";
        /// <summary>
        /// The 2019 variants use the prefix jT2019, with a lowercase j and an uppercase T, while
        /// the field names use JT2019 or Jt2019. String equality in .NET is ordinal and
        /// case-sensitive by default, so the value's casing must be kept exactly.
        /// </summary>
        public const string ReportNow2019 = "jT2019ReportNow";
        /// <summary>
        /// This field holds the same string as JT2019QueryDeviceFence further down, so the two
        /// fields are interchangeable, and a received value cannot show which of them was meant.
        /// </summary>
        public const string JT2019DeviceFenceUpload = "jT2019QueryDeviceFence";
        public const string ReportTemporary = "reportTemporary";
        public const string SendText = "sendText";
        public const string SendTextJt2019 = "jT2019SendText";
        public const string SetEvent = "setEvent";
        public const string Question = "question";
        public const string SetInfoMenu = "setInfoMenu";
        public const string SetInfo = "setInfo";
        public const string CallBack = "callBack";
        public const string SetPhoneBook = "setPhoneBook";
        public const string VehicleControl = "vehicleControl";
        /// <summary>
        /// Several commands come as a base string plus a 2019 string, such as vehicleControl and
        /// jT2019VehicleControl, or setArea and jT2019SetArea.
        /// </summary>
        public const string Jt2019VehicleControl = "jT2019VehicleControl";
        public const string SetArea = "setArea";
        public const string JT2019SetArea = "jT2019SetArea";
        public const string AreaSearchVehicle = "areaSearchVehicle";
        public const string AreaSearch = "areaSearch";
        public const string SetRoute = "setRoute";
        public const string JT2019SetRoute = "jT2019SetRoute";
        public const string DelRoute = "delRoute";
        public const string GetDrivingHistory = "getDrivingHistory";
        public const string Jt2019GetDrivingHistory = "jT2019GetDrivingHistory";
        /// <summary>
        /// Unlike the 2019 forms, the 2020 variant puts the year at the end of the value:
        /// getDrivingHistory2020.
        /// </summary>
        public const string Jt2020GetDrivingHistory = "getDrivingHistory2020";
        public const string SetDrivingParameter = "setDrivingParameter";
        public const string JT2019SetDrivingParameter = "jT2019SetDrivingParameter";
        public const string Snapshot = "snapshot";
        public const string Recording = "recording";
        public const string MediaSearch = "mediaSearch";
        public const string GetMedia = "getMedia";
        public const string CheckSingleMedia = "checkSingleMedia";
        public const string TransparentPort = "transparentPort";
        public const string SendRsa = "sendRsa";
        public const string GetTrace = "getTrace";
        public const string GetTraceReport = "getTraceReport";
        /// <summary>
        /// The value is webLogin, not login.
        /// </summary>
        public const string Login = "webLogin";
        public const string ConfirmAlarm = "confirmAlarm";
        public const string TerminalUpgrade = "terminalUpgrade";
        public const string TerminalUpgrade2019 = "terminalUpgrade2019";
        public const string NotityUpgradeResult = "notityUpgradeResult";
        public const string SubscribeVehicleState = "subscribeVehicleState";
        public const string FenceUpdate = "fenceUpdate";
        public const string UpDateFacePhotoLibrary = "updateFacePhotoLibrary";

        public const string GetSpecifiedParam = "getSpecifiedParam";
        /// <summary>
        /// The value is getStatiscData, which differs from the field name; the value is what is
        /// compared or sent.
        /// </summary>
        public const string GetStaticData = "getStatiscData";

        //hubei
        public const string IvmsGetAlarm = "ivmsGetAlarm";

        public const string QueryAreaVehicleLastPosition = "queryAreaVehicleLastPosition";
        /// <summary>
        /// Alarm processing has a plain and a Normal form, recordAlarmProcessOperation and
        /// recordNormalAlarmProcessOperation. The same split appears for getAlarmResultList and
        /// getAlarmDetailInfo below.
        /// </summary>
        public const string RecordAlarmProcessOperation = "recordAlarmProcessOperation";
        public const string CommonGetAlarm = "commonGetAlarm";

        public const string RecordNormalAlarmProcessOperation = "recordNormalAlarmProcessOperation";

        public const string GetAdasSettings = "getAdasSettings";
        public const string SetAdasProperties = "setAdasProperties";
        /// <summary>
        /// commonSetJT808Properties is a different value from commonExtSetJT808Properties further
        /// down.
        /// </summary>
        public const string CommonSetJT808Properties = "commonSetJT808Properties";
        public const string SetCommonAdasProperties = "setCommonAdasProperties";
        public const string SetXiangAdasProperties = "setXiangAdasProperties";
        public const string GetTpmsSettings = "getTpmsSettings";
        public const string SetTpmsProperties = "setTpmsProperties";
        public const string SetBsdProperties = "setBsdProperties";
        public const string GetDsmSettings = "getDsmSettings";
        public const string SetDsmProperties = "setDsmProperties";
        public const string SetCommonDsmProperties = "setCommonDsmProperties";
        public const string SetXiangDsmProperties = "setXiangDsmProperties";
        public const string SetXiangVehicleMonitorProperties = "setXiangVehicleMonitorProperties";
        public const string SetXiangFaceRecognitionProperties = "setXiangFaceRecognitionProperties";
        public const string GetPeripheralAlarmList = "getPeripheralAlarmList";
        public const string GetAlarmResultList = "getAlarmResultList";
        public const string GetNormalAlarmResultList = "getNormalAlarmResultList";
        public const string SetAlarmResult = "setAlarmResult";
        public const string GetAlarmDetailInfo = "getAlarmDetailInfo";
        public const string GetNormalAlarmDetailInfo = "getNormalAlarmDetailInfo";
        public const string WebsocketTransferStation = "websocketTransferStation";
        /// <summary>
        /// The field name and value differ here: the value is queryDriverInfoLibraryFromPlatform.
        /// </summary>
        public const string QueryDirlverInfoLibarary = "queryDriverInfoLibraryFromPlatform";
        public const string MuckcarQueryDriverInfoFromPlatform = "muckcarQueryDriverInfoFromPlatform";
        public const string CommonGetDriverInfoOnDuty = "commonGetDriverInfoOnDuty";
        public const string SendDriverInfoLibrary = "sendDriverInfoLibrary";
        /// <summary>
        /// The value, nchuanSendDriverInfoLibrary, shares no prefix with the field name.
        /// </summary>
        public const string CyroBexSendDriverInfoLibrary = "nchuanSendDriverInfoLibrary";
        /// <summary>
        /// The same string is also defined as JtPushEventType.DevReportDriverInfoLibraryProgress.
        /// </summary>
        public const string DevReportDriverInfoLibraryProgress = "devReportDriverInfoLibraryProgress";
        public const string QueryDriverInfoLibraryFromDev = "queryDriverInfoLibraryFromDev";
        public const string SuperiorPatrolResponse = "jT2019SuperiorPatrolResponse";
        public const string AlarmSupervisorResponse = "jT2019AlarmSupervisorResponse";
        public const string AlarmResultUploadResponse = "jT2019AlarmResultUploadResponse";
        public const string JT2019QueryDeviceFence = "jT2019QueryDeviceFence";
        /// <summary>
        /// The value is devLinkDetection.
        /// </summary>
        public const string DownlinkDetection = "devLinkDetection";
        public const string PortraitChangeNotify = "portraitChangeNotify";
        public const string xiangSendDriverInfoLibrary = "xiangSendDriverInfoLibrary";
        public const string CommonCheckDriverInfo = "commonCheckDriverInfo";

        /************司机对讲命令*****************************************/
        public const string Userlogin = "userlogin"; //用户登录
        /// <summary>
        /// Like userlogin, these intercom values are all lowercase rather than the camelCase used
        /// elsewhere in this type.
        /// </summary>
        public const string Userlogout = "userlogout";//用户注销
        public const string Heartbeat = "heartbeat"; //心跳命令

        /// <summary>
        /// Group management uses four separate values: create, delete, modify and get.
        /// </summary>
        public const string Creategroup = "creategroup"; //创建组
        public const string Deletegroup = "deletegroup";  //删除组
        public const string Modifygroup = "modifygroup";    //修改组
        public const string Getgroupinfo = "getgroupinfo";  //获取组信息

        public const string Startintercom = "startintercom";  //开启对讲
        public const string Stopintercom = "stopintercom";     //停止对讲

        public const string Opendevices = "opendevices";     //开设备声音
        public const string Mutedevices = "mutedevices";     //静音设备声音

        /************物流锁命令*****************************************/
        public const string IvmsLogisticsLockOperation = "ivmsLogisticsLockOperation";   //物流锁操作
        /// <summary>
        /// Logistics lock values share the prefix ivmsLogisticsLock, with one suffix per action.
        /// </summary>
        public const string IvmsLogisticsLockSetParam = "ivmsLogisticsLockSetParam";     //设置物流锁参数
        public const string IvmsLogisticsLockGetLockList = "ivmsLogisticsLockGetLockList";   //获取物流锁列表


        /// <summary>
        /// Upgrade data transfer has separate start and end strings, which begin with a lowercase
        /// jt808 and not jT2019.
        /// </summary>
        public const string Jt808UpgradeStartSendData = "jt808UpgradeStartSendData";
        public const string Jt808UpgradeEndSendData = "jt808UpgradeEndSendData";


        //关键字平台查询 
        public const string KeywordLibraryManagerQuery = "keywordLibraryManagerQuery";  //查询关键词列表
        /// <summary>
        /// Keyword library values share the prefix keywordLibraryManager, with one suffix per
        /// action.
        /// </summary>
        public const string KeywordLibraryManagerAdd = "keywordLibraryManagerAdd";   //添加关键词列表
        public const string KeywordLibraryManagerDel = "keywordLibraryManagerDel";  //删除关键词
        public const string KeywordLibraryManagerClean = "keywordLibraryManagerClean";  //清空关键词
        public const string KeywordLibraryManagerQueryFromPlat = "keywordLibraryManagerQueryFromPlat"; //平台关键词查询

        /// <summary>
        /// The commonExt strings consist of two queries for state and info, followed by a query/set
        /// pair for 808 properties.
        /// </summary>
        public const string CommonExtGetTerminalState = "commonExtGetTerminalState";    //获取终端扩展状态信息
        public const string CommonExtGetTerminalInfo = "commonExtGetTerminalInfo";  //获取终端扩展信息
        public const string CommonExtQueryJT808Properties = "commonExtQueryJT808Properties";    //查询终端808相关参数
        public const string CommonExtSetJT808Properties = "commonExtSetJT808Properties";    //设置终端808相关参数

        //行车记录仪

        public const string SetVehicleDrivingRecorderParams = "setVehicleDrivingRecorderParams";    //下发行车记录仪参数
        public const string GetVehicleDrivingRecorderInfo = "getVehicleDrivingRecorderInfo";  //查询行车记录仪参数
        public const string GetVehicleDrivingRecorderFile = "getVehicleDrivingRecorderFile"; //行车记录仪文件上传
        public const string VehicleDrivingRecorderFileHistoryQuery = "vehicleDrivingRecorderFileHistoryQuery";    //文件上传记录查询

        //公告
        public const string CommonAnnouncementConfirm = "commonAnnouncementConfirm"; //公告消息确认
        public const string CommonGetAnnouncement = "commonGetAnnouncement";    //获取公告列表
        public const string CommonGetVideoFrame = "commonGetVideoFrame";//单帧视频

        public const string SendAlarmContent = "sendAlarmContent";  //下发报警附件音频数据
        public const string SearchAlarmPrompt = "searchAlarmPrompt";    //查询报警附件音频信息

        //公安或企业下发司机照片到动态人脸库
        public const string UpdateDriverLicense = "notifyDriverPictureUpdate";    //通知终端更新司机照片(下发司机抓拍照片到行车记录仪)

        //人体状态检测上传
        public const string HumanMonitorRecord = "humanMonitorRecord";  //下发人体状态检测参数

        //终端CAN数据

        public const string CanProtocolDataReportEnable = "canProtocolDataReportEnable";   //使能CAN数据上传
        public const string CanProtocolDataFaultCodeQuery = "canProtocolDataFaultCodeQuery";   //查询CAN故障码
        /// <summary>
        /// The value ends in Clean, not Clear.
        /// </summary>
        public const string CanProtocolDataFaultCodeClear = "canProtocolDataFaultCodeClean";   //清除故障码
        public const string OilCalibrationAddOrModify = "oilCalibrationAddOrModify"; //设备油耗标定新增或修改
        public const string OilCalibrationQuery = "oilCalibrationQuery"; //设备油耗标定查询
        /// <summary>
        /// Most CAN values share the prefix canProtocolData, but the oil calibration pair above
        /// uses oilCalibration instead.
        /// </summary>
        public const string CanProtocolDataObdHistoryQuery = "canProtocolDataObdHistoryQuery";   //CAN数据历史查询
    }
}
