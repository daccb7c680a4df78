/*
 * Holds a flat set of device alarm and photo-capture settings as bindable properties. Each
 * property is backed by a private field, and its setter hands the property expression, the field
 * by reference and the new value to the Set helper inherited from ObservableBase. The constructor
 * gives a default to all 53 properties through those same setters, so defaults take the same path
 * as later edits. Beside shared options such as volume, resolution, active photo timing and two
 * bit masks, the settings come in ten groups of four, one per alarm kind: a threshold, a recording
 * time, a photo count and a photo interval. No setter checks the value itself before calling Set.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// Derives from ObservableBase for the Set helper that every setter calls; beyond the
    /// constructor and the property accessors it declares no members of its own.
    /// </summary>
    public class JtGanDsmModel : ObservableBase
    {
        /// <summary>
        /// Assigns through the public setters rather than the backing fields, so every default goes
        /// through Set just as a later edit would. No setter reads another property, so the order
        /// of these assignments does not change the result.
        /// </summary>
        public JtGanDsmModel()
        {
            // This 30 is kept separate from the per-alarm ThresholdLevelSpeed values, which all
            // default to 50 further down.
            AlarmJudgeThresholdSpeed = 30;
            AlarmPromptVolume = 6;
            ActiveTakePhotoStrategy = 0;
            // The JtSiChuanDsmModel constructor assigns 60 to a property of the same name, so the
            // two models start with different timed-capture intervals.
            ActiveTakePhotoTimeInterval = 3600;
            ActiveTakePhotoDistance = 200;
            ActiveTakePhotoCountPerTimes = 3;
            ActiveTakePhotoPerTimeInterval = 2;
            TakePhotoResolution = 1;
            VideoRecordResolution = 1;
            // 511 is 0x1FF, binary 1 1111 1111: the nine lowest bits are set and every higher bit
            // is clear, matching the nine alarms the AlarmEnabled description counts from the low
            // end.
            AlarmEnabled = 511;
            // 3 is binary 11, so only bits 0 and 1 of the event mask start set.
            EventEnabled = 3;
            SmokingAlarmTimeInterval = 180;
            PhoneAlarmJudgeTimeInterval = 120;
            // From here each alarm kind gets the same four defaults: threshold 50, recording time
            // 5, photo count 3, photo interval 2. The ten groups below all repeat this pattern.
            PDriveAlarmThresholdLevelSpeed = 50;
            PDriveAlarmRecordTimeAfterBefore = 5;
            PDriveAlarmTakePhotoCount = 3;
            PDriveAlarmTakePhotoTimeInterval = 2;
            PhoneAlarmThresholdLevelSpeed = 50;
            PhoneAlarmRecordTimeAfterBefore = 5;
            PhoneAlarmTakePhotoCountForDriverFace = 3;
            PhoneAlarmTakePhotoTimeIntervalForDriverFace = 2;
            SmokingAlarmThresholdLevelSpeed = 50;
            SmokingAlarmRecordTimeAfterBefore = 5;
            SmokingAlarmTakePhotoCountForDriverFace = 3;
            SmokingAlarmTakePhotoTimeIntervalForDriverFace = 2;
            AbsentMindeAlarmThresholdLevelSpeed = 50;
            AbsentMindeAlarmRecordTimeAfterBefore = 5;
            AbsentMindeAlarmTakePhotoCount = 3;
            AbsentMindeAlarmTakePhotoTimeInterval = 2;

            AbnormalDriveThresholdLevelSpeed = 50;
            AbnormalDriveRecordTime = 5;
            AbnormalDriveTakePhotoCount = 3;
            AbnormalDriveTakePhotoTimeInterval = 2;

            // The unTSW group is assigned before noWSB although noWSB is declared first; since the
            // setters are independent, the order has no effect.
            unTSWThresholdLevelSpeed = 50;
            unTSWRecordTime = 5;
            unTSWTakePhotoCount = 3;
            unTSWTakePhotoTimeInterval = 2;

            noWSBThresholdLevelSpeed = 50;
            noWSBRecordTime = 5;
            noWSBTakePhotoCount = 3;
            noWSBTakePhotoTimeInterval = 2;

            // In this group only the threshold uses the cameraOcclusion prefix and the other three
            // use shield, yet all four form one group of the same four-value pattern.
            cameraOcclusionAlarmThresholdLevelSpeed = 50;
            shieldAlarmRecordTimeAfterBefore = 5;
            shieldAlarmTakePhotoCount = 3;
            shieldAlarmTakePhotoTimeInterval = 2;

            infraredblockfailureAlarmThresholdLevelSpeed = 50;
            infraredblockfailureAlarmRecordTime = 5;
            infraredblockfailureAlarmTakePhotoCount = 3;
            infraredblockfailureAlarmTakePhotoTimeInterval = 2;

            overPassengerLoadAlarmThresholdLevelSpeed = 50;
            overPassengerRecordTimeAfterBefore = 5;
            overPassengerTakePhotoCount = 3;
            overPassengerTakePhotoTimeInterval = 2;
        }

        /// <summary>
        /// Backing field for AlarmJudgeThresholdSpeed. The getter reads it directly and the setter
        /// only passes it by reference to Set, so this class itself never assigns it.
        /// </summary>
        private int _alarmJudgeThresholdSpeed;

        /// <summary>
        /// Undocumented, unlike most properties here; defaults to 30, below the 50 given to each
        /// per-alarm threshold.
        /// </summary>
        public int AlarmJudgeThresholdSpeed
        {
            get { return _alarmJudgeThresholdSpeed; }
            set
            {
                // The lambda is the only thing telling Set which property is changing, so it must
                // name the property whose setter this is. Every setter in the class repeats this
                // shape with its own field.
                Set(() => AlarmJudgeThresholdSpeed, ref _alarmJudgeThresholdSpeed, value);
            }
        }

        /// <summary>
        /// Defaults to 6; no range is enforced here, and any int is passed to Set.
        /// </summary>
        private int _alarmPromptVolume;

        /// <summary>
        /// 报警提示音量
        /// </summary>
        public int AlarmPromptVolume
        {
            get { return _alarmPromptVolume; }
            set
            {
                Set(() => AlarmPromptVolume, ref _alarmPromptVolume, value);
            }
        }

        /// <summary>
        /// Defaults to 0; the int is stored as given, with no mapping to named strategies in this
        /// class.
        /// </summary>
        private int _activeTakePhotoStrategy;

        /// <summary>
        /// 主动拍照策略
        /// </summary>
        public int ActiveTakePhotoStrategy
        {
            get { return _activeTakePhotoStrategy; }
            set
            {
                Set(() => ActiveTakePhotoStrategy, ref _activeTakePhotoStrategy, value);
            }
        }

        /// <summary>
        /// Defaults to 3600; stored independently of ActiveTakePhotoDistance, with nothing here
        /// linking the two.
        /// </summary>
        private int _activeTakePhotoTimeInterval;

        /// <summary>
        /// 定时拍照的时间间隔
        /// </summary>
        public int ActiveTakePhotoTimeInterval
        {
            get { return _activeTakePhotoTimeInterval; }
            set
            {
                Set(() => ActiveTakePhotoTimeInterval, ref _activeTakePhotoTimeInterval, value);
            }
        }

        private int _activeTakePhotoDistance;

        /// <summary>
        /// 定距拍照的距离间隔
        /// </summary>
        public int ActiveTakePhotoDistance
        {
            get { return _activeTakePhotoDistance; }
            set
            {
                Set(() => ActiveTakePhotoDistance, ref _activeTakePhotoDistance, value);
            }
        }

        /// <summary>
        /// With the defaults of 3 photos and a per-photo interval of 2, one round spans 2 gaps × 2
        /// = 4 interval units from the first shot to the last.
        /// </summary>
        private int _activeTakePhotoCountPerTimes;

        /// <summary>
        /// 一次主动拍照张数
        /// </summary>
        public int ActiveTakePhotoCountPerTimes
        {
            get { return _activeTakePhotoCountPerTimes; }
            set
            {
                Set(() => ActiveTakePhotoCountPerTimes, ref _activeTakePhotoCountPerTimes, value);
            }
        }

        private int _activeTakePhotoPerTimeInterval;

        /// <summary>
        /// 主动拍照时每次拍照的时间间隔
        /// </summary>
        public int ActiveTakePhotoPerTimeInterval
        {
            get { return _activeTakePhotoPerTimeInterval; }
            set
            {
                Set(() => ActiveTakePhotoPerTimeInterval, ref _activeTakePhotoPerTimeInterval, value);
            }
        }

        /// <summary>
        /// TakePhotoResolution and VideoRecordResolution both default to 1 and hold plain codes;
        /// this class maps neither to a pixel size.
        /// </summary>
        private int _takePhotoResolution;

        /// <summary>
        /// 拍照分辨率
        /// </summary>
        public int TakePhotoResolution
        {
            get { return _takePhotoResolution; }
            set
            {
                Set(() => TakePhotoResolution, ref _takePhotoResolution, value);
            }
        }

        private int _videoRecordResolution;

        /// <summary>
        /// 报警录像分辨率
        /// </summary>
        public int VideoRecordResolution
        {
            get { return _videoRecordResolution; }
            set
            {
                Set(() => VideoRecordResolution, ref _videoRecordResolution, value);
            }
        }

        /// <summary>
        /// Unsigned so that a mask using the top bit stays a non-negative number; only the
        /// individual bits carry meaning.
        /// </summary>
        private uint _alarmEnabled;

        /// <summary>
        /// 报警开关(从低位起示 1-9 个报警, 从低位到高位依次为：
        /// 预留、分神驾驶、接打电话、抽烟、异常驾驶、驾驶时长过长、
        /// 长时间不驾驶、遮挡摄像头及镜头异常、红外失灵、夜间补光灯失效)
        /// </summary>
        public uint AlarmEnabled
        {
            // To test alarm n, counting from 1 at the low end, check (AlarmEnabled >> (n - 1)) &
            // 1. With 511, n = 9 gives 511 >> 8 = 1 (on), and n = 10 gives 511 >> 9 = 0 (off).
            get { return _alarmEnabled; }
            set
            {
                // Assigning replaces the whole mask; to switch one alarm, read the current value,
                // set or clear its bit, and assign the combined result.
                Set(() => AlarmEnabled, ref _alarmEnabled, value);
            }
        }

        /// <summary>
        /// Also unsigned, and the setter replaces the whole word, so changing one event means
        /// combining it with the current value. With the default 3, every bit above bit 1 starts
        /// cleared.
        /// </summary>
        private uint _eventEnabled;

        /// <summary>
        /// 事件开关（从低位起 1-8和 9-18 个事件： 0禁用、1启用、2禁用拍照3禁用录像）
        /// 主动抓拍状态，包括采集驾驶员图像、隔时抓拍图像、隔距抓拍图像。
        /// 事件素材主要包含（图像、视频）。
        ///  开启了主动抓拍，且开启了报警素材上传许可，该3种素材同时包含。
        /// 开启了主动抓拍，没有开启报警素材上传许可。此时该3种素材的传输仅含图像。
        /// 未开启主动抓拍，开启了报警素材上传许可。此时该3种素材的传输方法同
        /// 报警素材上传许可下的规定。
        /// 未开启主动抓拍，且未开启报警素材上传许可。此时该3种素材上传关闭，（从低位到高位依次为：预留、
        /// 疲劳驾驶、接电话、抽烟、分神驾驶、驾驶异常、驾驶时长过长、
        /// 长时间不驾驶、遮挡摄像头及摄像头异常、红外失灵、
        /// 夜间补光灯失效。）
        /// </summary>
        public uint EventEnabled
        {
            get { return _eventEnabled; }
            set
            {
                Set(() => EventEnabled, ref _eventEnabled, value);
            }
        }

        /// <summary>
        /// Defaults to 180; a single value in a field of its own, outside the smoking group of four
        /// further down.
        /// </summary>
        private int _smokingAlarmTimeInterval;

        /// <summary>
        /// 吸烟报警间隔时间
        /// </summary>
        public int SmokingAlarmTimeInterval
        {
            get { return _smokingAlarmTimeInterval; }
            set
            {
                Set(() => SmokingAlarmTimeInterval, ref _smokingAlarmTimeInterval, value);
            }
        }

        /// <summary>
        /// Defaults to 120; like SmokingAlarmTimeInterval it stands outside the per-alarm groups of
        /// four.
        /// </summary>
        private int _phoneAlarmJudgeTimeInterval;
        /// <summary>
        /// 接打电话报警判定时间阈值
        /// </summary>
        public int PhoneAlarmJudgeTimeInterval
        {
            get { return _phoneAlarmJudgeTimeInterval; }
            set
            {
                Set(() => PhoneAlarmJudgeTimeInterval, ref _phoneAlarmJudgeTimeInterval, value);
            }
        }

        /// <summary>
        /// First of the ten per-alarm groups; this one sits outside any region, and its threshold
        /// starts at 50 like every other group's.
        /// </summary>
        private int _pDriveAlarmThresholdLevelSpeed;

        /// <summary>
        /// 疲劳驾驶报警阈值
        /// </summary>
        public int PDriveAlarmThresholdLevelSpeed
        {
            get { return _pDriveAlarmThresholdLevelSpeed; }
            set
            {
                Set(() => PDriveAlarmThresholdLevelSpeed, ref _pDriveAlarmThresholdLevelSpeed, value);
            }
        }

        /// <summary>
        /// One value covers the recording both before and after the alarm; there is no separate
        /// setting for each side.
        /// </summary>
        private int _pDriveAlarmRecordTimeAfterBefore;

        /// <summary>
        /// 报警视频前后录制时间
        /// </summary>
        public int PDriveAlarmRecordTimeAfterBefore
        {
            get { return _pDriveAlarmRecordTimeAfterBefore; }
            set
            {
                Set(() => PDriveAlarmRecordTimeAfterBefore, ref _pDriveAlarmRecordTimeAfterBefore, value);
            }
        }

        /// <summary>
        /// With defaults of 3 photos and an interval of 2, the first and last alarm photos lie 2 ×
        /// 2 = 4 interval units apart.
        /// </summary>
        private int _pDriveAlarmTakePhotoCount;

        /// <summary>
        /// 报警拍照张数
        /// </summary>
        public int PDriveAlarmTakePhotoCount
        {
            get { return _pDriveAlarmTakePhotoCount; }
            set
            {
                Set(() => PDriveAlarmTakePhotoCount, ref _pDriveAlarmTakePhotoCount, value);
            }
        }

        private int _pDriveAlarmTakePhotoTimeInterval;

        /// <summary>
        /// 报警拍照间隔时间
        /// </summary>
        public int PDriveAlarmTakePhotoTimeInterval
        {
            get { return _pDriveAlarmTakePhotoTimeInterval; }
            set
            {
                Set(() => PDriveAlarmTakePhotoTimeInterval, ref _pDriveAlarmTakePhotoTimeInterval, value);
            }
        }

        #region 手机

        /// <summary>
        /// The phone group's photo count and interval carry a ForDriverFace suffix that the fatigue
        /// group lacks; they are still plain ints, defaulting to 3 and 2.
        /// </summary>
        private int _phoneAlarmThresholdLevelSpeed;

        /// <summary>
        /// 接打电话报警阈值
        /// </summary>
        public int PhoneAlarmThresholdLevelSpeed
        {
            get { return _phoneAlarmThresholdLevelSpeed; }
            set
            {
                Set(() => PhoneAlarmThresholdLevelSpeed, ref _phoneAlarmThresholdLevelSpeed, value);
            }
        }

        /// <summary>
        /// Defaults to 5, the same as every group's recording time. Each group keeps its own field,
        /// so editing this one leaves the others as they are.
        /// </summary>
        private int _phoneAlarmRecordTimeAfterBefore;

        /// <summary>
        /// 手机-后视图像报警录像前后录制时间
        /// </summary>
        public int PhoneAlarmRecordTimeAfterBefore
        {
            get { return _phoneAlarmRecordTimeAfterBefore; }
            set
            {
                Set(() => PhoneAlarmRecordTimeAfterBefore, ref _phoneAlarmRecordTimeAfterBefore, value);
            }
        }

        private int _phoneAlarmTakePhotoCountForDriverFace;

        /// <summary>
        /// 手机-后视图像报警拍照张数
        /// </summary>
        public int PhoneAlarmTakePhotoCountForDriverFace
        {
            get { return _phoneAlarmTakePhotoCountForDriverFace; }
            set
            {
                Set(() => PhoneAlarmTakePhotoCountForDriverFace, ref _phoneAlarmTakePhotoCountForDriverFace, value);
            }
        }

        private int _phoneAlarmTakePhotoTimeIntervalForDriverFace;

        /// <summary>
        /// 手机-后视图像报警拍照间隔时间
        /// </summary>
        public int PhoneAlarmTakePhotoTimeIntervalForDriverFace
        {
            get { return _phoneAlarmTakePhotoTimeIntervalForDriverFace; }
            set
            {
                Set(() => PhoneAlarmTakePhotoTimeIntervalForDriverFace, ref _phoneAlarmTakePhotoTimeIntervalForDriverFace, value);
            }
        }
        #endregion

        #region 抽烟

        /// <summary>
        /// Has its own field, separate from SmokingAlarmTimeInterval above; assigning one does not
        /// touch the other.
        /// </summary>
        private int _smokingAlarmThresholdLevelSpeed;

        /// <summary>
        /// 抽烟报警阈值
        /// </summary>
        public int SmokingAlarmThresholdLevelSpeed
        {
            get { return _smokingAlarmThresholdLevelSpeed; }
            set
            {
                Set(() => SmokingAlarmThresholdLevelSpeed, ref _smokingAlarmThresholdLevelSpeed, value);
            }
        }

        private int _smokingAlarmRecordTimeAfterBefore;

        /// <summary>
        /// 抽烟-后视图像报警录像前后录制时间
        /// </summary>
        public int SmokingAlarmRecordTimeAfterBefore
        {
            get { return _smokingAlarmRecordTimeAfterBefore; }
            set
            {
                Set(() => SmokingAlarmRecordTimeAfterBefore, ref _smokingAlarmRecordTimeAfterBefore, value);
            }
        }

        /// <summary>
        /// The smoking group reuses the phone group's ForDriverFace suffix for its count and
        /// interval, defaulting to 3 and 2.
        /// </summary>
        private int _smokingAlarmTakePhotoCountForDriverFace;

        /// <summary>
        /// 抽烟-后面图像报警拍照张数
        /// </summary>
        public int SmokingAlarmTakePhotoCountForDriverFace
        {
            get { return _smokingAlarmTakePhotoCountForDriverFace; }
            set
            {
                Set(() => SmokingAlarmTakePhotoCountForDriverFace, ref _smokingAlarmTakePhotoCountForDriverFace, value);
            }
        }

        private int _smokingAlarmTakePhotoTimeIntervalForDriverFace;

        /// <summary>
        /// 抽烟-后面图像报警拍照间隔时间
        /// </summary>
        public int SmokingAlarmTakePhotoTimeIntervalForDriverFace
        {
            get { return _smokingAlarmTakePhotoTimeIntervalForDriverFace; }
            set
            {
                Set(() => SmokingAlarmTakePhotoTimeIntervalForDriverFace, ref _smokingAlarmTakePhotoTimeIntervalForDriverFace, value);
            }
        }
        #endregion

        #region 分神驾驶

        /// <summary>
        /// Defaults to 50; the four AbsentMinde members form the fourth group and follow the same
        /// pattern as the three before them.
        /// </summary>
        private int _absentMindeAlarmThresholdLevelSpeed;

        /// <summary>
        /// 分神驾驶报警阈值
        /// </summary>
        public int AbsentMindeAlarmThresholdLevelSpeed
        {
            get { return _absentMindeAlarmThresholdLevelSpeed; }
            set
            {
                Set(() => AbsentMindeAlarmThresholdLevelSpeed, ref _absentMindeAlarmThresholdLevelSpeed, value);
            }
        }

        private int _absentMindeAlarmRecordTimeAfterBefore;

        /// <summary>
        /// 分神-后视图像报警录像前后录制时间
        /// </summary>
        public int AbsentMindeAlarmRecordTimeAfterBefore
        {
            get { return _absentMindeAlarmRecordTimeAfterBefore; }
            set
            {
                Set(() => AbsentMindeAlarmRecordTimeAfterBefore, ref _absentMindeAlarmRecordTimeAfterBefore, value);
            }
        }

        private int _absentMindeAlarmTakePhotoCount;

        /// <summary>
        /// 分神-后视图像报警拍照张数
        /// </summary>
        public int AbsentMindeAlarmTakePhotoCount
        {
            get { return _absentMindeAlarmTakePhotoCount; }
            set
            {
                Set(() => AbsentMindeAlarmTakePhotoCount, ref _absentMindeAlarmTakePhotoCount, value);
            }
        }

        private int _absentMindeAlarmTakePhotoTimeInterval;

        /// <summary>
        /// 分神-后视图像报警拍照间隔时间
        /// </summary>
        public int AbsentMindeAlarmTakePhotoTimeInterval
        {
            get { return _absentMindeAlarmTakePhotoTimeInterval; }
            set
            {
                Set(() => AbsentMindeAlarmTakePhotoTimeInterval, ref _absentMindeAlarmTakePhotoTimeInterval, value);
            }
        }
        #endregion

        #region 驾驶异常

        /// <summary>
        /// This group's recording property is named RecordTime without the AfterBefore suffix. Its
        /// doc still describes the same before-and-after recording time, and it defaults to 5.
        /// </summary>
        private int _abnormalDriveThresholdLevelSpeed;

        /// <summary>
        /// 驾驶异常报警阈值
        /// </summary>
        public int AbnormalDriveThresholdLevelSpeed
        {
            get { return _abnormalDriveThresholdLevelSpeed; }
            set
            {
                Set(() => AbnormalDriveThresholdLevelSpeed, ref _abnormalDriveThresholdLevelSpeed, value);
            }
        }

        private int _abnormalDriveRecordTime;

        /// <summary>
        /// 驾驶异常-后视图像报警录像前后录制时间
        /// </summary>
        public int AbnormalDriveRecordTime
        {
            get { return _abnormalDriveRecordTime; }
            set
            {
                Set(() => AbnormalDriveRecordTime, ref _abnormalDriveRecordTime, value);
            }
        }

        private int _abnormalDriveTakePhotoCount;

        /// <summary>
        /// 驾驶异常-后视图像报警拍照张数
        /// </summary>
        public int AbnormalDriveTakePhotoCount
        {
            get { return _abnormalDriveTakePhotoCount; }
            set
            {
                Set(() => AbnormalDriveTakePhotoCount, ref _abnormalDriveTakePhotoCount, value);
            }
        }

        /// <summary>
        /// Defaults to 2; no lower bound is checked, so 0 or a negative value passes to Set
        /// unchanged.
        /// </summary>
        private int _abnormalDriveTakePhotoTimeInterval;

        /// <summary>
        /// 驾驶异常-后视图像报警拍照间隔时间
        /// </summary>
        public int AbnormalDriveTakePhotoTimeInterval
        {
            get { return _abnormalDriveTakePhotoTimeInterval; }
            set
            {
                Set(() => AbnormalDriveTakePhotoTimeInterval, ref _abnormalDriveTakePhotoTimeInterval, value);
            }
        }
        #endregion

        /// <summary>
        /// The noWSB group has no doc comments and no region; it follows the same four-value layout
        /// and gets 50, 5, 3 and 2 from the constructor.
        /// </summary>
        private int _noWsbThresholdLevelSpeed;

        /// <summary>
        /// Backing fields in this group are spelled _noWsb while the properties use noWSB, so a
        /// search for one spelling will miss the other.
        /// </summary>
        public int noWSBThresholdLevelSpeed
        {
            get { return _noWsbThresholdLevelSpeed; }
            set
            {
                Set(() => noWSBThresholdLevelSpeed, ref _noWsbThresholdLevelSpeed, value);
            }
        }

        private int _noWsbRecordTime;

        public int noWSBRecordTime
        {
            get { return _noWsbRecordTime; }
            set
            {
                Set(() => noWSBRecordTime, ref _noWsbRecordTime, value);
            }
        }

        private int _noWsbTakePhotoCount;

        public int noWSBTakePhotoCount
        {
            get { return _noWsbTakePhotoCount; }
            set
            {
                Set(() => noWSBTakePhotoCount, ref _noWsbTakePhotoCount, value);
            }
        }

        private int _noWsbTakePhotoTimeInterval;

        public int noWSBTakePhotoTimeInterval
        {
            get { return _noWsbTakePhotoTimeInterval; }
            set
            {
                Set(() => noWSBTakePhotoTimeInterval, ref _noWsbTakePhotoTimeInterval, value);
            }
        }

        /// <summary>
        /// The unTSW group mirrors noWSB: undocumented, outside any region, with _unTsw fields
        /// behind unTSW properties, and the same 50, 5, 3, 2 defaults.
        /// </summary>
        private int _unTswThresholdLevelSpeed;

        public int unTSWThresholdLevelSpeed
        {
            get { return _unTswThresholdLevelSpeed; }
            set
            {
                Set(() => unTSWThresholdLevelSpeed, ref _unTswThresholdLevelSpeed, value);
            }
        }

        private int _unTswRecordTime;

        public int unTSWRecordTime
        {
            get { return _unTswRecordTime; }
            set
            {
                Set(() => unTSWRecordTime, ref _unTswRecordTime, value);
            }
        }

        private int _unTswTakePhotoCount;

        public int unTSWTakePhotoCount
        {
            get { return _unTswTakePhotoCount; }
            set
            {
                Set(() => unTSWTakePhotoCount, ref _unTswTakePhotoCount, value);
            }
        }

        private int _unTswTakePhotoTimeInterval;

        public int unTSWTakePhotoTimeInterval
        {
            get { return _unTswTakePhotoTimeInterval; }
            set
            {
                Set(() => unTSWTakePhotoTimeInterval, ref _unTswTakePhotoTimeInterval, value);
            }
        }

        #region 遮挡摄像头及摄像头异常

        /// <summary>
        /// Defaults to 50 and is shared by no other property; changing it leaves the three shield
        /// settings of this region untouched.
        /// </summary>
        private int _cameraOcclusionAlarmThresholdLevelSpeed;

        /// <summary>
        /// 遮挡摄像头及摄像头异常阈值
        /// </summary>
        public int cameraOcclusionAlarmThresholdLevelSpeed
        {
            get { return _cameraOcclusionAlarmThresholdLevelSpeed; }
            set
            {
                Set(() => cameraOcclusionAlarmThresholdLevelSpeed, ref _cameraOcclusionAlarmThresholdLevelSpeed, value);
            }
        }

        private int _shieldAlarmRecordTimeAfterBefore;

        /// <summary>
        /// 遮挡摄像头及摄像头异常-后视图像报警录像前后录制时间
        /// </summary>
        public int shieldAlarmRecordTimeAfterBefore
        {
            get { return _shieldAlarmRecordTimeAfterBefore; }
            set
            {
                Set(() => shieldAlarmRecordTimeAfterBefore, ref _shieldAlarmRecordTimeAfterBefore, value);
            }
        }

        private int _shieldAlarmTakePhotoCount;

        /// <summary>
        /// 遮挡摄像头及摄像头异常-后视图像报警拍照张数
        /// </summary>
        public int shieldAlarmTakePhotoCount
        {
            get { return _shieldAlarmTakePhotoCount; }
            set
            {
                Set(() => shieldAlarmTakePhotoCount, ref _shieldAlarmTakePhotoCount, value);
            }
        }

        private int _shieldAlarmTakePhotoTimeInterval;

        /// <summary>
        /// 遮挡摄像头及摄像头异常-后视图像报警拍照间隔时间
        /// </summary>
        public int shieldAlarmTakePhotoTimeInterval
        {
            get { return _shieldAlarmTakePhotoTimeInterval; }
            set
            {
                Set(() => shieldAlarmTakePhotoTimeInterval, ref _shieldAlarmTakePhotoTimeInterval, value);
            }
        }
        #endregion

        #region 红外失灵

        /// <summary>
        /// Defaults to 50; like the other group thresholds, it is not compared with
        /// AlarmJudgeThresholdSpeed anywhere in this class.
        /// </summary>
        private int _infraredblockfailureAlarmThresholdLevelSpeed;

        /// <summary>
        /// 红外阻断故障阈值
        /// </summary>
        public int infraredblockfailureAlarmThresholdLevelSpeed
        {
            get { return _infraredblockfailureAlarmThresholdLevelSpeed; }
            set
            {
                Set(() => infraredblockfailureAlarmThresholdLevelSpeed, ref _infraredblockfailureAlarmThresholdLevelSpeed, value);
            }
        }

        /// <summary>
        /// Like the abnormal-drive group, this member drops the AfterBefore suffix, but its doc
        /// describes the same before-and-after recording time; defaults to 5.
        /// </summary>
        private int _infraredblockfailureAlarmRecordTime;

        /// <summary>
        /// 红外阻断故障-后视图像报警录像前后录制时间
        /// </summary>
        public int infraredblockfailureAlarmRecordTime
        {
            get { return _infraredblockfailureAlarmRecordTime; }
            set
            {
                Set(() => infraredblockfailureAlarmRecordTime, ref _infraredblockfailureAlarmRecordTime, value);
            }
        }

        private int _infraredblockfailureAlarmTakePhotoCount;

        /// <summary>
        /// 红外阻断故障-后视图像报警拍照张数
        /// </summary>
        public int infraredblockfailureAlarmTakePhotoCount
        {
            get { return _infraredblockfailureAlarmTakePhotoCount; }
            set
            {
                Set(() => infraredblockfailureAlarmTakePhotoCount, ref _infraredblockfailureAlarmTakePhotoCount, value);
            }
        }

        private int _infraredblockfailureAlarmTakePhotoTimeInterval;
        /// <summary>
        /// 红外阻断故障-后视图像报警拍照间隔时间
        /// </summary>
        public int infraredblockfailureAlarmTakePhotoTimeInterval
        {
            get { return _infraredblockfailureAlarmTakePhotoTimeInterval; }
            set
            {
                Set(() => infraredblockfailureAlarmTakePhotoTimeInterval, ref _infraredblockfailureAlarmTakePhotoTimeInterval, value);
            }
        }
        #endregion

        #region 超员

        /// <summary>
        /// Last of the ten groups; its threshold uses the overPassengerLoad prefix while the other
        /// three start with overPassenger.
        /// </summary>
        private int _overPassengerLoadAlarmThresholdLevelSpeed;

        /// <summary>
        /// 超员报警阈值
        /// </summary>
        public int overPassengerLoadAlarmThresholdLevelSpeed
        {
            get { return _overPassengerLoadAlarmThresholdLevelSpeed; }
            set
            {
                Set(() => overPassengerLoadAlarmThresholdLevelSpeed, ref _overPassengerLoadAlarmThresholdLevelSpeed, value);
            }
        }

        /// <summary>
        /// Defaults to 5 and keeps the AfterBefore suffix, unlike the infrared and abnormal-drive
        /// groups.
        /// </summary>
        private int _overPassengerRecordTimeAfterBefore;

        /// <summary>
        /// 超员-后视图像报警录像前后录制时间
        /// </summary>
        public int overPassengerRecordTimeAfterBefore
        {
            get { return _overPassengerRecordTimeAfterBefore; }
            set
            {
                Set(() => overPassengerRecordTimeAfterBefore, ref _overPassengerRecordTimeAfterBefore, value);
            }
        }

        private int _overPassengerTakePhotoCount;

        /// <summary>
        /// 超员-后视图像报警拍照张数
        /// </summary>
        public int overPassengerTakePhotoCount
        {
            get { return _overPassengerTakePhotoCount; }
            set
            {
                Set(() => overPassengerTakePhotoCount, ref _overPassengerTakePhotoCount, value);
            }
        }

        /// <summary>
        /// Defaults to 2; like every setter in this class, no check runs before Set, so 0 or a
        /// negative interval passes to Set as given.
        /// </summary>
        private int _overPassengerTakePhotoTimeInterval;
        /// <summary>
        /// 超员-后视图像报警拍照间隔时间
        /// </summary>
        public int overPassengerTakePhotoTimeInterval
        {
            get { return _overPassengerTakePhotoTimeInterval; }
            set
            {
                Set(() => overPassengerTakePhotoTimeInterval, ref _overPassengerTakePhotoTimeInterval, value);
            }
        }
        #endregion


    }
}
