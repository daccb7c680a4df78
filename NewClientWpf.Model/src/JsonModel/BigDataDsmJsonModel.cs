/*
 * Defines the DSM parameter sets the client exchanges as JSON through Newtonsoft.Json. Each
 * property's JsonProperty attribute fixes its JSON key, so renaming a C# property keeps the wire
 * format, while editing an attribute string changes it. HuNanDsmParamsModel, YueDsmParamsModel and
 * JiDsmParamsModel are flat bags of numbers. Their documented ranges and units are not checked
 * here, and a key missing from the JSON leaves its property at 0. AlarmEnabled and EventEnabled
 * are int in HuNanDsmParamsModel but uint in the other two, so a negative JSON value cannot be
 * read into those two. JingDsmParamsModel nests eight JingAlarmParamsBaseModel objects that its
 * constructor creates.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    #region 湘 DSM长短数据

    ///<summary>
    ///湘 DSM长短数据
    ///</summary>
    public class HuNanDsmParamsModel
    {
        /// <summary>
        /// 报警判断速度阀值
        /// </summary>
        [JsonProperty("alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { set; get; }
        /// <summary>
        /// 报警提示音音量（(1-15)）
        /// </summary>
        [JsonProperty("alarmPromptVolume")]
        public int AlarmPromptVolume { set; get; }
        /// <summary>
        /// 主动抓拍策略：
        ///0：按时间间隔抓拍
        ///1：按里程间隔抓拍
        /// </summary>
        [JsonProperty("activeTakePhotoStrategy")]
        public int ActiveTakePhotoStrategy { set; get; }
        /// <summary>
        /// 主动抓拍时间间隔（单位：min）
        /// </summary>
        [JsonProperty("activeTakePhotoTimeInterval")]
        public int ActiveTakePhotoTimeInterval { set; get; }

        /// <summary>
        /// 主动抓拍距离间隔（单位：m）
        /// </summary>
        [JsonProperty("activeTakePhotoDistance")]
        public int ActiveTakePhotoDistance { set; get; }

        /// <summary>
        /// 主动抓拍每次抓拍张数（1-250）
        /// </summary>
        [JsonProperty("activeTakePhotoCountPerTimes")]
        public int ActiveTakePhotoCountPerTimes { set; get; }
        /// <summary>
        /// 主动抓拍每次抓拍时间间隔（ms）
        /// </summary>
        [JsonProperty("activeTakePhotoPerTimeInterval")]
        public int ActiveTakePhotoPerTimeInterval { set; get; }
        /// <summary>
        /// 终端照片拍照分辨率：
        ///  1：QCIF
        ///  2：QVGA
        ///  3：CIF
        ///  4：VGA
        ///  5：D1
        ///  6：720p
        ///  7：1080p
        ///  8：2K
        ///  9：2.5K
        /// 10：3M
        /// 11：4K
        /// 12：UHD
        /// </summary>
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { set; get; }

        /// <summary>
        /// 终端视频录制分辨率：
        /// 1：QCIF
        /// 2：QVGA
        /// 3：CIF
        /// 4：VGA
        /// 5：D1
        /// 6：720p
        /// 7：1080p
        /// 8：2K
        /// 9：2.5K
        /// 10：3M
        /// 11：4K
        /// 12：UHD  
        /// </summary>
        [JsonProperty("videoRecordResolution")]
        public int VideoRecordResolution { set; get; }
        /// <summary>
        /// 报警开关总控：
        /// 1开，0关，其余值无效
        /// </summary>
        [JsonProperty("alarmEnabled")]
        public int AlarmEnabled { set; get; }
        /// <summary>
        /// 事件开关总控：
        /// 1开，0关，其余值无效 
        /// </summary>
        [JsonProperty("eventEnabled")]
        public int EventEnabled { set; get; }
        /// <summary>
        /// 吸烟报警时间间隔（单位：min）
        /// </summary>
        [JsonProperty("smokingAlarmTimeInterval")]
        public int SmokingAlarmTimeInterval { set; get; }

        /// <summary>
        /// 接打手持电话报警判断时间间隔（单位：min）
        /// </summary>
        [JsonProperty("phoneAlarmJudgeTimeInterval")]
        public int PhoneAlarmJudgeTimeInterval { set; get; }
        #region 报警阀值
        /// <summary>
        /// 疲劳驾驶报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("pDriveAlarmThresholdLevelSpeed")]
        public int PDriveAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 疲劳驾驶报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("pDriveAlarmRecordTimeAfterBefore")]
        public int PDriveAlarmRecordTimeAfterBefore { set; get; }
        /// <summary>
        /// 疲劳驾驶报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("pDriveAlarmTakePhotoCount")]
        public int PDriveAlarmTakePhotoCount { set; get; }
        /// <summary>
        ///  疲劳驾驶报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("pDriveAlarmTakePhotoTimeInterval")]
        public int PDriveAlarmTakePhotoTimeInterval { set; get; }
        /// <summary>
        /// 接打手持电话报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("phoneAlarmRecordTimeAfterBefore")]
        public int PhoneAlarmRecordTimeAfterBefore { set; get; }
        /// <summary>
        /// 接打手持电话报警驾驶员人脸抓拍张数（1-250）
        /// </summary>
        [JsonProperty("phoneAlarmTakePhotoCountForDriverFace")]
        public int PhoneAlarmTakePhotoCountForDriverFace { set; get; }
        /// <summary>
        /// 接打手持电话报警驾驶员人脸抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("phoneAlarmTakePhotoTimeIntervalForDriverFace")]
        public int PhoneAlarmTakePhotoTimeIntervalForDriverFace { set; get; }
        /// <summary>
        ///吸烟报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("smokingAlarmRecordTimeAfterBefore")]
        public int SmokingAlarmRecordTimeAfterBefore { set; get; }
        /// <summary>
        /// 吸烟报警驾驶员人脸抓拍张数（1-250）
        /// </summary>
        [JsonProperty("smokingAlarmTakePhotoCountForDriverFace")]
        public int SmokingAlarmTakePhotoCountForDriverFace { set; get; }
        /// <summary>
        /// 吸烟报警驾驶员人脸抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("smokingAlarmTakePhotoTimeIntervalForDriverFace")]
        public int SmokingAlarmTakePhotoTimeIntervalForDriverFace { set; get; }
        /// <summary>
        /// 分心驾驶报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("absentMindeAlarmRecordTimeAfterBefore")]
        public int AbsentMindeAlarmRecordTimeAfterBefore { set; get; }
        /// <summary>
        /// 分心驾驶报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("absentMindeAlarmTakePhotoCount")]
        public int AbsentMindeAlarmTakePhotoCount { set; get; }
        /// <summary>
        /// 分心驾驶报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("absentMindeAlarmTakePhotoTimeInterval")]
        public int AbsentMindeAlarmTakePhotoTimeInterval { set; get; }
        /// <summary>
        /// 驾驶员异常报警摄像头偏移触发录制时间（s）
        /// </summary>
        [JsonProperty("driverCameraOffsetRecordTime")]
        public int DriverCameraOffsetRecordTime { set; get; }
        /// <summary>
        /// 驾驶员异常报警摄像头偏移抓拍张数（1-250）
        /// </summary>
        [JsonProperty("driverCameraOffsetTakePhotoCount")]
        public int DriverCameraOffsetTakePhotoCount { set; get; }
        /// <summary>
        /// 驾驶员异常报警摄像头偏移抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("driverCameraOffsetTakePhotoTimeInterval")]
        public int DriverCameraOffsetTakePhotoTimeInterval { set; get; }
        /// <summary>
        /// 驾驶员异常报警司机身份识别触发录制时间（s）
        /// </summary>
        [JsonProperty("driveIdentityRecognition")]
        public int DriveIdentityRecognition { set; get; }
        /// <summary>
        /// 未系安全带报警触发录制时间（s）
        /// </summary>
        [JsonProperty("noWSBRecordTime")]
        public int noWSBRecordTime { set; get; }
        /// <summary>
        /// 未系安全带报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("noWSBTakePhotoCount")]
        public int noWSBTakePhotoCount { set; get; }
        /// <summary>
        /// 未系安全带报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("noWSBTakePhotoTimeInterval")]
        public int noWSBTakePhotoTimeInterval { set; get; }
        #endregion

        #region 音視頻源
        /// <summary>
        /// 流号（0主、1子），主码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("fDAAUMainStream")]
        public int fDAAUMainStream { set; get; }
        /// <summary>
        /// 流号（0主、1子），子码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("fDAAUSubStream")]
        public int fDAAUSubStream { set; get; }
        /// <summary>
        /// 采集通道，取值范围 [255, 255]
        /// </summary>
        [JsonProperty("fDAAUCaptureChn")]
        public int fDAAUCaptureChn { set; get; }
        /// <summary>
        /// 流号（0主、1子），主码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("tOATelAAUMainStream")]
        public int tOATelAAUMainStream { set; get; }
        /// <summary>
        /// 流号（0主、1子），子码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("tOATelAAUSubStream")]
        public int tOATelAAUSubStream { set; get; }
        /// <summary>
        ///  采集通道，取值范围 [255, 255]
        /// </summary>
        [JsonProperty("tOATelAAUCaptureChn")]
        public int tOATelAAUCaptureChn { set; get; }
        /// <summary>
        /// 流号（0主、1子），主码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("smokingAAUMainStream")]
        public int smokingAAUMainStream { set; get; }
        /// <summary>
        /// 流号（0主、1子），子码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("smokingAAUSubStream")]
        public int smokingAAUSubStream { set; get; }
        /// <summary>
        ///  采集通道，取值范围 [255, 255]
        /// </summary>
        [JsonProperty("smokingAAUCaptureChn")]
        public int smokingAAUCaptureChn { set; get; }
        /// <summary>
        /// 流号（0主、1子），主码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("aMAAUMainStream")]
        public int aMAAUMainStream { set; get; }
        /// <summary>
        /// 流号（0主、1子），子码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("aMAAUSubStream")]
        public int aMAAUSubStream { set; get; }
        /// <summary>
        ///  采集通道，取值范围 [255, 255]
        /// </summary>
        [JsonProperty("aMAAUCaptureChn")]
        public int aMAAUCaptureChn { set; get; }
        /// <summary>
        /// 流号（0主、1子），主码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("aDCOAAUMainStream")]
        public int aDCOAAUMainStream { set; get; }
        /// <summary>
        /// 流号（0主、1子），子码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("aDCOAAUSubStream")]
        public int aDCOAAUSubStream { set; get; }
        /// <summary>
        ///  采集通道，取值范围 [255, 255]
        /// </summary>
        [JsonProperty("aDCOAAUCaptureChn")]
        public int aDCOAAUCaptureChn { set; get; }
        /// <summary>
        /// 流号（0主、1子），主码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("unPPAAUMainStream")]
        public int unPPAAUMainStream { set; get; }
        /// <summary>
        /// 流号（0主、1子），子码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("unPPAAUSubStream")]
        public int unPPAAUSubStream { set; get; }
        /// <summary>
        ///  采集通道，取值范围 [255, 255]
        /// </summary>
        [JsonProperty("unPPAAUCaptureChn")]
        public int unPPAAUCaptureChn { set; get; }
        /// <summary>
        /// 流号（0主、1子），主码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("noWSBAAUMainStream")]
        public int noWSBAAUMainStream { set; get; }
        /// <summary>
        /// 流号（0主、1子），子码流，取值范围 [0, 1]
        /// </summary>
        [JsonProperty("noWSBAAUSubStream")]
        public int noWSBAAUSubStream { set; get; }
        /// <summary>
        ///  采集通道，取值范围 [255, 255]
        /// </summary>
        [JsonProperty("noWSBAAUCaptureChn")]
        public int noWSBAAUCaptureChn { set; get; }
        #endregion

    }
    #endregion

    #region 粤 DSM长短数据

    /// <summary>
    /// 粤 DSM长短数据
    /// </summary>
    public class YueDsmParamsModel
    {
        /// <summary>
        /// 报警判断速度阀值
        /// </summary>
        [JsonProperty("alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { set; get; }
        /// <summary>
        /// 报警提示音音量（(1-15)）
        /// </summary>
        [JsonProperty("alarmPromptVolume")]
        public int AlarmPromptVolume { set; get; }
        /// <summary>
        /// 主动抓拍策略：
        /// 0：按时间间隔抓拍
        /// 1：按里程间隔抓拍
        /// </summary>
        [JsonProperty("activeTakePhotoStrategy")]
        public int ActiveTakePhotoStrategy { set; get; }
        /// <summary>
        /// 主动抓拍时间间隔（单位：min）
        /// </summary>
        [JsonProperty("activeTakePhotoTimeInterval")]
        public int ActiveTakePhotoTimeInterval { set; get; }

        /// <summary>
        /// 主动抓拍距离间隔（单位：m）
        /// </summary>
        [JsonProperty("activeTakePhotoDistance")]
        public int ActiveTakePhotoDistance { set; get; }

        /// <summary>
        /// 主动抓拍每次抓拍张数（1-250）
        /// </summary>
        [JsonProperty("activeTakePhotoCountPerTimes")]
        public int ActiveTakePhotoCountPerTimes { set; get; }
        /// <summary>
        /// 主动抓拍每次抓拍时间间隔（ms）
        /// </summary>
        [JsonProperty("activeTakePhotoPerTimeInterval")]
        public int ActiveTakePhotoPerTimeInterval { set; get; }
        /// <summary>
        /// 终端照片拍照分辨率：
        ///  1：QCIF
        ///  2：QVGA
        ///  3：CIF
        ///  4：VGA
        ///  5：D1
        ///  6：720p
        ///  7：1080p
        ///  8：2K
        ///  9：2.5K
        /// 10：3M
        /// 11：4K
        /// 12：UHD
        /// </summary>
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { set; get; }

        /// <summary>
        /// 终端视频录制分辨率：
        /// 1：QCIF
        /// 2：QVGA
        /// 3：CIF
        /// 4：VGA
        /// 5：D1
        /// 6：720p
        /// 7：1080p
        /// 8：2K
        /// 9：2.5K
        /// 10：3M
        /// 11：4K
        /// 12：UHD  
        /// </summary>
        [JsonProperty("videoRecordResolution")]
        public int VideoRecordResolution { set; get; }
        /// <summary>
        /// 报警开关总控：
        /// 1开，0关，其余值无效
        /// </summary>
        [JsonProperty("alarmEnabled")]
        public uint AlarmEnabled { set; get; }
        /// <summary>
        /// 事件开关总控：
        /// 1开，0关，其余值无效 
        /// </summary>
        [JsonProperty("eventEnabled")]
        public uint EventEnabled { set; get; }
        /// <summary>
        /// 吸烟报警时间间隔（单位：min）
        /// </summary>
        [JsonProperty("smokingAlarmTimeInterval")]
        public int SmokingAlarmTimeInterval { set; get; }

        /// <summary>
        /// 接打手持电话报警判断时间间隔（单位：min）
        /// </summary>
        [JsonProperty("phoneAlarmJudgeTimeInterval")]
        public int PhoneAlarmJudgeTimeInterval { set; get; }
        #region 报警阀值
        /// <summary>
        /// 疲劳驾驶报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("pDriveAlarmThresholdLevelSpeed")]
        public int PDriveAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 疲劳驾驶报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("pDriveAlarmRecordTimeAfterBefore")]
        public int PDriveAlarmRecordTimeAfterBefore { set; get; }
        /// <summary>
        /// 疲劳驾驶报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("pDriveAlarmTakePhotoCount")]
        public int PDriveAlarmTakePhotoCount { set; get; }
        /// <summary>
        ///  疲劳驾驶报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("pDriveAlarmTakePhotoTimeInterval")]
        public int PDriveAlarmTakePhotoTimeInterval { set; get; }

        /// <summary>
        ///  接打手持电话报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("phoneAlarmThresholdLevelSpeed")]
        public int PhoneAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 接打手持电话报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("phoneAlarmRecordTimeAfterBefore")]
        public int PhoneAlarmRecordTimeAfterBefore { set; get; }
        /// <summary>
        /// 接打手持电话报警驾驶员人脸抓拍张数（1-250）
        /// </summary>
        [JsonProperty("phoneAlarmTakePhotoCountForDriverFace")]
        public int PhoneAlarmTakePhotoCountForDriverFace { set; get; }
        /// <summary>
        /// 接打手持电话报警驾驶员人脸抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("phoneAlarmTakePhotoTimeIntervalForDriverFace")]
        public int PhoneAlarmTakePhotoTimeIntervalForDriverFace { set; get; }
        /// <summary>
        /// 吸烟报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("smokingAlarmThresholdLevelSpeed")]
        public int SmokingAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        ///吸烟报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("smokingAlarmRecordTimeAfterBefore")]
        public int SmokingAlarmRecordTimeAfterBefore { set; get; }
        /// <summary>
        /// 吸烟报警驾驶员人脸抓拍张数（1-250）
        /// </summary>
        [JsonProperty("smokingAlarmTakePhotoCountForDriverFace")]
        public int SmokingAlarmTakePhotoCountForDriverFace { set; get; }
        /// <summary>
        /// 吸烟报警驾驶员人脸抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("smokingAlarmTakePhotoTimeIntervalForDriverFace")]
        public int SmokingAlarmTakePhotoTimeIntervalForDriverFace { set; get; }
        /// <summary>
        /// 分心驾驶报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("absentMindeAlarmThresholdLevelSpeed")]
        public int AbsentMindeAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 分心驾驶报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("absentMindeAlarmRecordTimeAfterBefore")]
        public int AbsentMindeAlarmRecordTimeAfterBefore { set; get; }
        /// <summary>
        /// 分心驾驶报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("absentMindeAlarmTakePhotoCount")]
        public int AbsentMindeAlarmTakePhotoCount { set; get; }
        /// <summary>
        /// 分心驾驶报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("absentMindeAlarmTakePhotoTimeInterval")]
        public int AbsentMindeAlarmTakePhotoTimeInterval { set; get; }
        /// <summary>
        /// 驾驶员异常报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("abnormalDriveThresholdLevelSpeed")]
        public int AbnormalDriveThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 驾驶员异常报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("abnormalDriveRecordTime")]
        public int AbnormalDriveRecordTime { set; get; }
        /// <summary>
        /// 驾驶员异常报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("abnormalDriveTakePhotoCount")]
        public int AbnormalDriveTakePhotoCount { set; get; }
        /// <summary>
        /// 驾驶员异常报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("abnormalDriveTakePhotoTimeInterval")]
        public int AbnormalDriveTakePhotoTimeInterval { set; get; }
        /// <summary>
        /// 驾驶员异常报警司机身份识别触发录制时间（s）
        /// </summary>
        [JsonProperty("abnormalDriveIdentityRecognition")]
        public int AbnormalDriveIdentityRecognition { set; get; }


        /// <summary>
        /// 探头遮挡报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("cameraOcclusionAlarmThresholdLevelSpeed")]
        public int CameraOcclusionAlarmThresholdLevelSpeed { set; get; }

        /// <summary>
        /// 未系安全带报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("noSeatbeltAlarmThresholdLevelSpeed")]
        public int NoSeatbeltAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 未系安全带报警触发录制时间（s）
        /// </summary>
        [JsonProperty("noSeatbeltAlarmRecordTime")]
        public int NoSeatbeltAlarmRecordTime { set; get; }
        /// <summary>
        /// 未系安全带报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("noSeatbeltAlarmTakePhotoCount")]
        public int NoSeatbeltAlarmTakePhotoCount { set; get; }
        /// <summary>
        /// 未系安全带报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("noSeatbeltAlarmTakePhotoTimeInterval")]
        public int NoSeatbeltAlarmTakePhotoTimeInterval { set; get; }

        /// <summary>
        /// 红外阻断失效报警速度阀值
        /// </summary>
        [JsonProperty("infraredblockfailureAlarmThresholdLevelSpeed")]
        public int InfraredblockfailureAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 红外阻断失效报警触发录制时间（s）
        /// </summary>
        [JsonProperty("infraredblockfailureAlarmRecordTime")]
        public int InfraredblockfailureAlarmRecordTime { set; get; }
        /// <summary>
        /// 红外阻断失效报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("infraredblockfailureAlarmTakePhotoCount")]
        public int InfraredblockfailureAlarmTakePhotoCount { set; get; }
        /// <summary>
        ///红外阻断失效报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("infraredblockfailureAlarmTakePhotoTimeInterval")]
        public int InfraredblockfailureAlarmTakePhotoTimeInterval { set; get; }
        /// <summary>
        /// 双手脱离方向盘报警速度阀值
        /// </summary>
        [JsonProperty("doubleOfhandleAlarmThresholdLevelSpeed")]
        public int DoubleOfhandleAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 双手脱离方向盘报警触发录制时间（s）
        /// </summary>
        [JsonProperty("doubleOfhandleAlarmRecordTime")]
        public int DoubleOfhandleAlarmRecordTime { set; get; }
        /// <summary>
        /// 双手脱离方向盘报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("doubleOfhandleAlarmTakePhotoCount")]
        public int DoubleOfhandleAlarmTakePhotoCount { set; get; }
        /// <summary>
        ///双手脱离方向盘报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("doubleOfhandleAlarmTakePhotoTimeInterval")]
        public int DoubleOfhandleAlarmTakePhotoTimeInterval { set; get; }

        /// <summary>
        /// 接打手持电话报警速度阀值
        /// </summary>
        [JsonProperty("playphoneAlarmThresholdLevelSpeed")]
        public int PlayPhoneAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 接打手持电话报警触发录制时间（s）
        /// </summary>
        [JsonProperty("playphoneAlarmRecordTime")]
        public int PlayPhoneAlarmRecordTime { set; get; }
        /// <summary>
        /// 接打手持电话报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("playphoneAlarmTakePhotoCount")]
        public int PlayPhoneAlarmTakePhotoCount { set; get; }
        /// <summary>
        ///接打手持电话报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("playphoneAlarmTakePhotoTimeInterval")]
        public int PlayPhoneAlarmTakePhotoTimeInterval { set; get; }
        #endregion

    }
    #endregion

    #region 晶 DSM参数

    /// <summary>
    /// 晶 DSM参数
    /// </summary>
    public class JingDsmParamsModel
    {
        /// <summary>
        /// The parameterless constructor builds all eight nested parameter objects, so a fresh
        /// model never starts with a null section. Code can then set nested fields without null
        /// checks, and serializing it writes eight JSON objects instead of nulls. Newtonsoft.Json
        /// calls this constructor before it reads the JSON. With default settings, an incoming
        /// object for a key fills the instance already created here, and a missing key leaves the
        /// empty instance in place. An explicit JSON null replaces the instance with null. Any
        /// nested property added later needs its own line here, or it will start out null.
        /// </summary>
        public JingDsmParamsModel()
        {
            // Each section gets its own new instance, so changing one alarm's settings never
            // changes another's through a shared reference. The instance read from the JSON key
            // jingFatigueDrivingParams lands here.
            FatigueDrivingParams = new JingAlarmParamsBaseModel();
            // This instance backs the JSON key jingLongTimeNoLookingAheadParams. If a payload
            // omits that key, this default object is what gets serialized back, not a null.
            LongTimeNoLookingAheadParams = new JingAlarmParamsBaseModel();
            // This instance backs the JSON key jingSmokingParams. Code that reads SmokingParams
            // right after construction gets this empty object, not null.
            SmokingParams = new JingAlarmParamsBaseModel();
            // This instance backs the JSON key jingAnswerThePhoneParams. Like the others, it is
            // created before any JSON is applied, so deserialization fills it instead of replacing
            // it unless the value is null.
            AnswerThePhoneParams = new JingAlarmParamsBaseModel();
            // This instance backs the JSON key jingHandsOffTheSteerWheelParams. Leaving this line
            // out would make HandsOffTheSteerWheelParams null whenever that key is absent from the
            // input.
            HandsOffTheSteerWheelParams = new JingAlarmParamsBaseModel();
            // This instance backs the JSON key jingSeatBeltOffParams. It is a separate object from
            // every other section, so edits to it stay local.
            SeatBeltOffParams = new JingAlarmParamsBaseModel();
            // This instance backs the JSON key jingDriverNoInPositionParams. It stays non-null
            // after construction until a caller or a JSON null overwrites it.
            DriverNoInPositionParams = new JingAlarmParamsBaseModel();
            // The property is named DriverCertNotMatchParams, but its JSON key is
            // jingDriverCertificateNotMatchParams. Code that builds or matches the JSON by hand
            // must use the longer key, not the property name.
            DriverCertNotMatchParams = new JingAlarmParamsBaseModel();
        }
        /// <summary>
        /// 疲劳驾驶参数               
        /// </summary>
        [JsonProperty("jingFatigueDrivingParams")]
        public JingAlarmParamsBaseModel FatigueDrivingParams { set; get; }
         /// <summary>
        /// 长时间未目视前方参数
        /// </summary>
        [JsonProperty("jingLongTimeNoLookingAheadParams")]
        public JingAlarmParamsBaseModel LongTimeNoLookingAheadParams { set; get; }
  
        /// <summary>
        /// 抽烟参数
        /// </summary>
        [JsonProperty("jingSmokingParams")]
        public JingAlarmParamsBaseModel SmokingParams { set; get; }
        /// <summary>
        /// 接打电话参数
        /// </summary>
        [JsonProperty("jingAnswerThePhoneParams")]
        public JingAlarmParamsBaseModel AnswerThePhoneParams { set; get; }
        /// <summary>
        /// 手握方向盘参数
        /// </summary>
        [JsonProperty("jingHandsOffTheSteerWheelParams")]
        public JingAlarmParamsBaseModel HandsOffTheSteerWheelParams { set; get; }
        /// <summary>
        /// 未系安全带参数
        /// </summary>
        [JsonProperty("jingSeatBeltOffParams")]
        public JingAlarmParamsBaseModel SeatBeltOffParams { set; get; }
        /// <summary>
        /// 驾驶员不在位置参数
        /// </summary>
        [JsonProperty("jingDriverNoInPositionParams")]
        public JingAlarmParamsBaseModel DriverNoInPositionParams { set; get; }

        /// <summary>
        /// 驾驶员与证件不符合参数
        /// </summary>
        [JsonProperty("jingDriverCertificateNotMatchParams")]
        public JingAlarmParamsBaseModel DriverCertNotMatchParams { set; get; }
    }
    #endregion

    #region 冀 DSM长短数据参数

    /// <summary>
    /// 冀 DSM长短数据参数
    /// </summary>
    public class JiDsmParamsModel
    {
        /// <summary>
        /// 报警判断速度阀值
        /// </summary>
        [JsonProperty("alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { set; get; }
        /// <summary>
        /// 报警提示音音量（(1-15)）
        /// </summary>
        [JsonProperty("alarmPromptVolume")]
        public int AlarmPromptVolume { set; get; }
        /// <summary>
        /// 主动抓拍策略：
        ///0：按时间间隔抓拍
        ///1：按里程间隔抓拍
        /// </summary>
        [JsonProperty("activeTakePhotoStrategy")]
        public int ActiveTakePhotoStrategy { set; get; }
        /// <summary>
        /// 主动抓拍时间间隔（单位：min）
        /// </summary>
        [JsonProperty("activeTakePhotoTimeInterval")]
        public int ActiveTakePhotoTimeInterval { set; get; }

        /// <summary>
        /// 主动抓拍距离间隔（单位：m）
        /// </summary>
        [JsonProperty("activeTakePhotoDistance")]
        public int ActiveTakePhotoDistance { set; get; }

        /// <summary>
        /// 主动抓拍每次抓拍张数（1-250）
        /// </summary>
        [JsonProperty("activeTakePhotoCountPerTimes")]
        public int ActiveTakePhotoCountPerTimes { set; get; }
        /// <summary>
        /// 主动抓拍每次抓拍时间间隔（ms）
        /// </summary>
        [JsonProperty("activeTakePhotoPerTimeInterval")]
        public int ActiveTakePhotoPerTimeInterval { set; get; }
        /// <summary>
        /// 终端照片拍照分辨率：
        ///  1：QCIF
        ///  2：QVGA
        ///  3：CIF
        ///  4：VGA
        ///  5：D1
        ///  6：720p
        ///  7：1080p
        ///  8：2K
        ///  9：2.5K
        /// 10：3M
        /// 11：4K
        /// 12：UHD
        /// </summary>
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { set; get; }

        /// <summary>
        /// 终端视频录制分辨率：
        /// 1：QCIF
        /// 2：QVGA
        /// 3：CIF
        /// 4：VGA
        /// 5：D1
        /// 6：720p
        /// 7：1080p
        /// 8：2K
        /// 9：2.5K
        /// 10：3M
        /// 11：4K
        /// 12：UHD  
        /// </summary>
        [JsonProperty("videoRecordResolution")]
        public int VideoRecordResolution { set; get; }
        /// <summary>
        /// 报警开关总控：
        /// 1开，0关，其余值无效
        /// </summary>
        [JsonProperty("alarmEnabled")]
        public uint AlarmEnabled { set; get; }
        /// <summary>
        /// 事件开关总控：
        /// 1开，0关，其余值无效 
        /// </summary>
        [JsonProperty("eventEnabled")]
        public uint EventEnabled { set; get; }
        /// <summary>
        /// 吸烟报警时间间隔（单位：min）
        /// </summary>
        [JsonProperty("smokingAlarmTimeInterval")]
        public int SmokingAlarmTimeInterval { set; get; }

        /// <summary>
        /// 接打手持电话报警判断时间间隔（单位：min）
        /// </summary>
        [JsonProperty("phoneAlarmJudgeTimeInterval")]
        public int PhoneAlarmJudgeTimeInterval { set; get; }
        #region 报警阀值
        /// <summary>
        /// 疲劳驾驶报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("pDriveAlarmThresholdLevelSpeed")]
        public int PDriveAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 疲劳驾驶报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("pDriveAlarmRecordTimeAfterBefore")]
        public int PDriveAlarmRecordTimeAfterBefore { set; get; }
        /// <summary>
        /// 疲劳驾驶报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("pDriveAlarmTakePhotoCount")]
        public int PDriveAlarmTakePhotoCount { set; get; }
        /// <summary>
        ///  疲劳驾驶报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("pDriveAlarmTakePhotoTimeInterval")]
        public int PDriveAlarmTakePhotoTimeInterval { set; get; }

        /// <summary>
        ///  接打手持电话报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("phoneAlarmThresholdLevelSpeed")]
        public int PhoneAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 接打手持电话报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("phoneAlarmRecordTimeAfterBefore")]
        public int PhoneAlarmRecordTimeAfterBefore { set; get; }
        /// <summary>
        /// 接打手持电话报警驾驶员人脸抓拍张数（1-250）
        /// </summary>
        [JsonProperty("phoneAlarmTakePhotoCountForDriverFace")]
        public int PhoneAlarmTakePhotoCountForDriverFace { set; get; }
        /// <summary>
        /// 接打手持电话报警驾驶员人脸抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("phoneAlarmTakePhotoTimeIntervalForDriverFace")]
        public int PhoneAlarmTakePhotoTimeIntervalForDriverFace { set; get; }
        /// <summary>
        /// 吸烟报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("smokingAlarmThresholdLevelSpeed")]
        public int SmokingAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        ///吸烟报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("smokingAlarmRecordTimeAfterBefore")]
        public int SmokingAlarmRecordTimeAfterBefore { set; get; }
        /// <summary>
        /// 吸烟报警驾驶员人脸抓拍张数（1-250）
        /// </summary>
        [JsonProperty("smokingAlarmTakePhotoCountForDriverFace")]
        public int SmokingAlarmTakePhotoCountForDriverFace { set; get; }
        /// <summary>
        /// 吸烟报警驾驶员人脸抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("smokingAlarmTakePhotoTimeIntervalForDriverFace")]
        public int SmokingAlarmTakePhotoTimeIntervalForDriverFace { set; get; }
        /// <summary>
        /// 分心驾驶报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("absentMindeAlarmThresholdLevelSpeed")]
        public int AbsentMindeAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 分心驾驶报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("absentMindeAlarmRecordTimeAfterBefore")]
        public int AbsentMindeAlarmRecordTimeAfterBefore { set; get; }
        /// <summary>
        /// 分心驾驶报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("absentMindeAlarmTakePhotoCount")]
        public int AbsentMindeAlarmTakePhotoCount { set; get; }
        /// <summary>
        /// 分心驾驶报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("absentMindeAlarmTakePhotoTimeInterval")]
        public int AbsentMindeAlarmTakePhotoTimeInterval { set; get; }
        /// <summary>
        /// 驾驶员异常报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("abnormalDriveThresholdLevelSpeed")]
        public int AbnormalDriveThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 驾驶员异常报警触发前后各录制时间（s）
        /// </summary>
        [JsonProperty("abnormalDriveRecordTime")]
        public int AbnormalDriveRecordTime { set; get; }
        /// <summary>
        /// 驾驶员异常报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("abnormalDriveTakePhotoCount")]
        public int AbnormalDriveTakePhotoCount { set; get; }
        /// <summary>
        /// 驾驶员异常报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("abnormalDriveTakePhotoTimeInterval")]
        public int AbnormalDriveTakePhotoTimeInterval { set; get; }
        /// <summary>
        /// 驾驶员异常报警司机身份识别触发录制时间（s）
        /// </summary>
        [JsonProperty("abnormalDriveIdentityRecognition")]
        public int AbnormalDriveIdentityRecognition { set; get; }


        /// <summary>
        /// 探头遮挡报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("cameraOcclusionAlarmThresholdLevelSpeed")]
        public int CameraOcclusionAlarmThresholdLevelSpeed { set; get; }

        /// <summary>
        /// 未系安全带报警阀值速度（单位：km/h）
        /// </summary>
        [JsonProperty("noSeatbeltAlarmThresholdLevelSpeed")]
        public int NoSeatbeltAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 未系安全带报警触发录制时间（s）
        /// </summary>
        [JsonProperty("noSeatbeltAlarmRecordTime")]
        public int NoSeatbeltAlarmRecordTime { set; get; }
        /// <summary>
        /// 未系安全带报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("noSeatbeltAlarmTakePhotoCount")]
        public int NoSeatbeltAlarmTakePhotoCount { set; get; }
        /// <summary>
        /// 未系安全带报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("noSeatbeltAlarmTakePhotoTimeInterval")]
        public int NoSeatbeltAlarmTakePhotoTimeInterval { set; get; }

        /// <summary>
        /// 红外阻断失效报警速度阀值
        /// </summary>
        [JsonProperty("infraredblockfailureAlarmThresholdLevelSpeed")]
        public int InfraredblockfailureAlarmThresholdLevelSpeed { set; get; }
        /// <summary>
        /// 红外阻断失效报警触发录制时间（s）
        /// </summary>
        [JsonProperty("infraredblockfailureAlarmRecordTime")]
        public int InfraredblockfailureAlarmRecordTime { set; get; }
        /// <summary>
        /// 红外阻断失效报警抓拍张数（1-250）
        /// </summary>
        [JsonProperty("infraredblockfailureAlarmTakePhotoCount")]
        public int InfraredblockfailureAlarmTakePhotoCount { set; get; }
        /// <summary>
        ///红外阻断失效报警抓拍时间间隔（s）
        /// </summary>
        [JsonProperty("infraredblockfailureAlarmTakePhotoTimeInterval")]
        public int InfraredblockfailureAlarmTakePhotoTimeInterval { set; get; }
        #endregion
    }
    #endregion
}
