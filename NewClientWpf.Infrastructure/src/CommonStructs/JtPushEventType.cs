/*
 * Event name strings pushed from terminals and platforms, each described beside it. They cover
 * status, alarms and peripheral alarms, media uploads, link state changes, driver identity and
 * library progress, supervision, CAN and third-party data, logistics locks, upgrades, recorder
 * files, announcements and satellite state. An event is known by its string value, not by the
 * field name. The values commonGetAlarm and devReportDriverInfoLibraryProgress also appear in
 * JtMsgType.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class JtPushEventType
    {
        public const string Status = "status"; //实时行驶数据状态
        public const string VehiInfoNotify = "vehiInfoNotify"; //终端用户选择信息点播
        public const string DevExtendStatus = "devExtendStatus"; //终端车辆扩展信息状态上传

        public const string Alarms = "alarms"; //终端报警事件
        /// <summary>
        /// The value platalarms is all lowercase, so a case-sensitive comparison against platAlarms
        /// would not match it.
        /// </summary>
        public const string PlatAlarms = "platalarms"; //平台报警
        public const string DevEvent = "devEvent"; //终端设置事件
        public const string Answer = "answer"; //终端提问应答
        public const string DeliveryTick = "deliveryTick"; // 终端下发配送计时功能
        public const string PassengerLoad = "passengerLoad"; //终端客流上报
        public const string DriverInfo = "driverInfo"; //终端上传驾驶员信息
        /// <summary>
        /// The 2019 driver info event uses the jT2019 prefix. Likewise, the 2019 form of
        /// compressedData below is jT2019CompressData, without the ed.
        /// </summary>
        public const string Jt2019DriverInfo = "jT2019DriverInfo"; //终端上传驾驶员信息
        public const string MediaDataUploaded = "mediaDataUploaded"; //终端多媒体数据上传，选填
        public const string MediaUploaded = "mediaUploaded"; // 终端多媒体数据上传完毕
        public const string TransparentPortDataEvent = "transparentPortDataEvent"; //终端透传数据
        public const string CompressedData = "compressedData"; // 终端上传压缩定位数据
        public const string Jt2019CompressedData = "jT2019CompressData"; // 终端上传压缩定位数据
        public const string RsaCmdEvent = "rsaCmdEvent"; // 终端透传数RSA信息
        public const string DevOnlineOrOffline = "devOnlineOrOffline"; // 终端状态上传
        public const string DevExceptionOffline = "devExceptionOffline"; // 终端异常掉线
        /// <summary>
        /// Link state events come as four values: connect and disconnect, each for the main link
        /// and for the backup link.
        /// </summary>
        public const string ReportMainLinkConnectState = "reportMainLinkConnectState"; // 终端上报主链路建立状态
        public const string ReportMainLinkDisconnectState = "reportMainLinkDisconnectState"; // 终端上报主链路断开状态
        public const string ReportSubLinkConnectState = "reportSubLinkConnectState"; // 终端上报备份链路建立状态
        public const string ReportSubLinkDisconnectState = "reportSubLinkDisconnectState"; // 终端上报备份链路断开状态
        //新增事件类型
        public const string InfoBroadAndMenuSetting = "infoBroadAndMenuSetting";   //终端信息点播菜单设置
        /// <summary>
        /// Peripheral alarm values share the prefix peripheral, followed by a device or alarm kind.
        /// </summary>
        public const string PeripheralDsmAlarm = "peripheralDsmAlarm";   //终端外设报警 驾驶员
        public const string PeripheralBsdAlarm = "peripheralBsdAlarm";   //终端外设报警 盲区
        public const string PeripheralGnssAlarm = "peripheralGnssAlarm";   //终端外设报警 gps
        public const string PeripheralAdasAlarm = "peripheralAdasAlarm";   //终端外设报警 ADAS
        public const string PeripheralAggressiveDriving = "peripheralAggressiveDriving";    //不良驾驶行为（紧急刹车|急加速|急转弯）
        public const string PeripheralWeightLimitAlarm = "peripheralWeightLimitAlarm";    //立体车库超重限高报警
        public const string PeripheralHeightLimitAlarm = "peripheralHeightLimitAlarm";    //特种车设备超高报警
        public const string DevTirePressure = "devTirePressure"; //轮胎胎压上传
        public const string PeripheralTpmsAlarm = "peripheralTpmsAlarm";   //终端外设报警 胎压
        /// <summary>
        /// The tyre pressure alarm has a second value with a SuBiao suffix alongside
        /// peripheralTpmsAlarm.
        /// </summary>
        public const string PeripheralTpmsAlarmSuBiao = "peripheralTpmsAlarmSuBiao"; //终端外设报警 胎压苏标
        public const string PeripheralVehicleMonitorAlarm = "peripheralVehicleMonitorAlarm";   //终端外设报警 车辆监控报警（危化品车辆报警，大件运输车辆报警，集装箱车车辆报警，罐体车辆报警
        public const string PeripheralActiveSafeAlarmNotify = "peripheralActiveSafeAlarmNotify";   //终端外设主动安全报警
        public const string FaceRecognition = "faceRecognition"; // 终端上报驾驶员身份识别
        public const string IllagalReport = "illagalReport"; // 举报违章
        public const string AttachmentNotify = "attachmentNotify";    //终端报警附件上传成功通知
        public const string AlarmHandleNotify = "alarmHandleNotify";    //终端报警处理结果通知
        public const string PeripheralDrivingTime = "peripheralDrivingTime";    //最低休息时间上报
        public const string TerminalAttributeUpload = "terminalAttributeUpload";    //终端属性上传
        //平台下发全量司机信息库进度
        public const string DevReportDriverInfoLibraryProgress = "devReportDriverInfoLibraryProgress";    //终端更新司机信息库进度上报
        public const string ReportDriverInfoResult = "reportDriverInfoResult"; // 终端上报从信息库里比对到的司机信息，及比对原因,
        //平台下发单张司机照片
        public const string ReportPortraitVerficationResult = "reportPortraitVerificationResult"; //终端上报单张照片下发结果
        
        //消息订阅回调
        public const string WebMessageNotify = "webMessageNotify"; //2.0.6.5. web消息订阅结果通知
        
        public const string ServerLinkChange = "serverLinkChange"; //2.0.6.6. 808服务日志变更通知
        //监管平台下发
        public const string SuperiorPatrol = "jT2019SuperiorPatrol"; //上级平台巡查终端结果推送
        /// <summary>
        /// Supervision events use the jT2019 prefix; JtMsgType holds matching Response strings such
        /// as jT2019AlarmSupervisorResponse.
        /// </summary>
        public const string AlarmSupervisor = "jT2019AlarmSupervisor"; //上级平台监管报警信息上报
        public const string Jt2019AlarmResultUpload = "jT2019AlarmResultUpload"; //终端报警事件监管
        
        //车辆拓展数据上报
        public const string CanBusDataUpload = "canBusDataUpload"; //2.0.6.9终端CAN总线数据上传
        public const string ThirdDevInfoReport = "thirdDevInfoReport"; //2.0.6.10终端油量等第三方组件上传
        /// <summary>
        /// This is the same string as JtMsgType.CommonGetAlarm, and unlike the lines around it, it
        /// has no description.
        /// </summary>
        public const string CommonGetAlarm = "commonGetAlarm";
        public const string EtcDealReport = "etcDealReport"; //苏州站
        public const string MuckcarVtCalibrationChangeReport = "muckcarVtCalibrationChangeReport";    //终端调校相关数据变更上报（敬上级，车次，类别，外方复合车辆则上传，车次置空则按车牌上传）

        public const string LogisticsLockStatus = "logisticsLockStatus";   //物流锁状态推送


        //809 升级相关
        public const string Jt808UpgradeStartSendDataProgressNotify = "jt808UpgradeStartSendDataProgressNotify";
        /// <summary>
        /// Upgrade notifications share the prefix jt808Upgrade, with a lowercase t, unlike the
        /// jT2019 prefix used elsewhere.
        /// </summary>
        public const string Jt808UpgradeProgressNotify = "jt808UpgradeProgressNotify";
        public const string Jt808UpgradeResultNotify = "jt808UpgradeResultNotify";

        public const string TerminalExtInfoReport = "terminalExtInfoReport"; //终端上报拓展属性
        public const string TerminalStateExtInfoReport = "terminalStateExtInfoReport";
        public const string KeywordAlarmReport = "keywordAlarmReport"; //终端监控到关键字


        public const string VehicleDrivingRecorderFileUploadProgress = "vehicleDrivingRecorderFileUploadProgress";  //2.0.6.15车辆行驶记录仪文件上传进度通知
        public const string AlarmShieldNotify = "alarmShieldNotify"; //终端报警屏蔽通知


        public const string AnnouncementPublish = "announcementPublish"; //公告消息下发
        public const string ReportGetVideoFrameResult = "reportGetVideoFrameResult"; //上传终端摄像头透传的单帧图片
        /// <summary>
        /// httpMediaDataUploaded is a different value from both mediaDataUploaded and mediaUploaded
        /// listed earlier.
        /// </summary>
        public const string HttpMediaDataUploaded = "httpMediaDataUploaded"; //终端多媒体数据上传（终端HTTP传输）


        public const string SatelliteStateInfoPush = "satelliteStateInfoPush"; //卫星定位状态上传
        /// <summary>
        /// The value is canProtocolObdDataReport, with Protocol before Obd, which the field name
        /// leaves out.
        /// </summary>
        public const string CanObdDataReport = "canProtocolObdDataReport"; //CAN通信协议数据上传（ObdData）
        public const string CanProtocolDataFaultCodeReport = "canProtocolDataFaultCodeReport"; //CAN通信协议数据上传（FaultCodeData）
    }
}
