/*
 * Menu and window actions for JT808 devices. The first block gets implicit values 0 through 26 in
 * the order it is declared. The remaining members are aliases that reuse those values under other
 * names, plus two items with explicit values 27 and 28.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public enum Jt808MenuEnum
    {
        /// <summary>
        /// LocateVehicle is 0, and each member below counts up by one to BlackListManage at 26.
        /// Inserting or reordering a member here shifts every later value and every alias built on
        /// it.
        /// </summary>
        LocateVehicle,//"定位车辆"
        AVProperty,//"音视频属性
        SetAreasAndLines, //"设置区域/线路
        DelAreasAndLines,//"删除区域/线路"
        SetParam,//"设置参数 
        SendTTS,//"下发TTS"
        SetEvent,//"事件设置
        Question,//"提问下发"
        SetInfo,//"信息服务"
        Information,//"信息点播菜单设置
        TelCallback,//"电话回拨"
        SetTelBook,//"设置电话本
        VehicleControl,//"车辆控制
        TravelDataAcquire,//"行驶记录采集
        TravelDataDownload,//"行驶记录下传
        TempTrack,//"临时位置跟踪
        DownlinkData,//"下行透传
        Snapshot,//"摄像头拍照
        PlatformRsaKey,//"平台RSA公钥
        StorageMedia,//"存储多媒体数据检索
        QueryAreasAndLines,// "查询区域/线路"
        TerminalProperty,// "终端属性
        DriverIdentityRecognition,//"驾驶员身份识别
        UpdatePortrait, // "更新公安头像库
        UpdateDriverLicense,// "下发补充驾驶员身份库
        SendAlarmTts,//"下发报警提示语音
        /// <summary>
        /// BlackListManage is 26, and the explicit 27 and 28 below sit just past it, so a new
        /// primary member added after it would also take 27.
        /// </summary>
        BlackListManage,//"下发黑名单库

        // The names the menus and the window switch use for the same items.
        Voyage_DeviceComputerCheck = AVProperty,
        /// <summary>
        /// Aliases share their target's value, so a switch can hold only one name per value.
        /// Enum.ToString on such a value may return any of the names that share it.
        /// </summary>
        AvAttribute = AVProperty,
        SystemManagement_UpdateAreasAndLines = SetAreasAndLines,
        SetAreaLine = SetAreasAndLines,
        SystemManagement_DeleteAreasAndLines = DelAreasAndLines,
        DelAreaLine = DelAreasAndLines,
        DeviceParameterSetting = SetParam,
        AvParamSet = SetParam,
        MessageTransmission_SendText = SendTTS,
        Tts = SendTTS,
        InformationService_EventSetting = SetEvent,
        SettingEvent = SetEvent,
        InformationService_QuestionDown = Question,
        SendQuestion = Question,
        InformationService_InformationService = SetInfo,
        InfomationService = SetInfo,
        InformationService_InfoTransmitAndSetting = Information,
        SettingInfoMenu = Information,
        TelephoneListening_Setting = TelCallback,
        PhoneCallback = TelCallback,
        /// <summary>
        /// TelCallback has three other names, TelephoneListening_Setting, PhoneCallback and
        /// Monitor, all equal to 10.
        /// </summary>
        Monitor = TelCallback,
        TelephoneListening_ContactSetting = SetTelBook,
        SettingPhoneBook = SetTelBook,
        VehileController = VehicleControl,
        DrivingInformationCollection = TravelDataAcquire,
        AvTravelDataAcquire = TravelDataAcquire,
        DrivingInformationCollectionStandard = TravelDataDownload,
        AvTravelDataDownload = TravelDataDownload,
        PositionTrackingControl = TempTrack,
        TemporaryTracking = TempTrack,
        MessageTransmission_DownlinkTransmit = DownlinkData,
        InformationService_PhotographingSend = Snapshot,
        CameraShot = Snapshot,
        MessageTransmission_PlatformRsa = PlatformRsaKey,
        SetPlatformRsaKey = PlatformRsaKey,
        SearchLine = QueryAreasAndLines,
        QueryAreaLine = QueryAreasAndLines,
        InformationService_MultimediaStorage = StorageMedia,
        AvStorageMedia = StorageMedia,
        DriverIdentityRecognitionRecord = DriverIdentityRecognition,
        DriverRecognitionSet = DriverIdentityRecognition,
        AddAndUpdatePortrait = UpdatePortrait,
        AvUpdatePortrait = UpdatePortrait,
        SetBackList = BlackListManage,
        // Items of their own.
        Voyage_ReportDeviceParameters = 27,
        /// <summary>
        /// Jt808VideoDownLoad is 28, one past Voyage_ReportDeviceParameters.
        /// </summary>
        Jt808VideoDownLoad = 28,
    }
}
