/*
 * Holds one editable set of ADAS alarm parameters as integer properties: general settings (speed
 * threshold, volume, active capture, resolutions, enable bit masks) plus per-alarm groups for
 * obstacles, frequent lane changes by the vehicle ahead, lane offset, forward collision,
 * pedestrian collision, following distance and lane-mark recognition. The constructor fills every
 * property with a default through its setter, so a new instance is complete before any caller
 * touches it. Each property reads its private backing field and writes through the inherited Set
 * helper. Nothing in this class checks ranges or units; those appear only in the comments beside
 * the defaults.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// ADAS参数设置模型
    /// </summary>
    public class JtAdasModel : ObservableBase
    {
        /// <summary>
        /// There is one backing field per public property below. Each field is read only by its
        /// property's getter and written only by that property's setter, including during
        /// construction, so no path in this class changes a value without going through Set.
        /// </summary>
        private int _alarmJudgeThresholdSpeed;
        private int _alarmPromptVolume;
        private int _videoRecordResolution;
        private int _takePhotoResolution;
        private int _activeTakePhotoPerTimeInterval;
        private int _activeTakePhotoCountPerTimes;
        private int _activeTakePhotoDistance;
        private int _activeTakePhotoTimeInterval;
        private int _activeTakePhotoStrategy;
        /// <summary>
        /// _eventEnabled and _alarmEnabled hold bit masks rather than counts; the constructor
        /// defaults show how their bits are laid out.
        /// </summary>
        private int _eventEnabled;
        private int _alarmEnabled;
        private int _barriersAlarmThresholdDistance;
        private int _barriersAlarmThresholdLevelSpeed;
        private int _barriersAlarmRecordTimeAfterBefore;
        private int _barriersAlarmTakePhotoCount;
        private int _barriersAlarmTakePhotoTimeInterval;
        private int _fcLanesAlarmJudgeTimes;
        private int _fcLanesAlarmJudgeCount;
        private int _fcLanesAlarmThresholdLevelSpeed;
        private int _fcLanesAlarmRecordTimeAfterBefore;
        private int _fcLanesAlarmTakePhotoCount;
        private int _fcLanesAlarmTakePhotoTimeInterval;
        private int _lanesOffsetAlarmThresholdLevelSpeed;
        private int _lanesOffsetAlarmRecordTimeAfterBefore;
        private int _lanesOffsetAlarmTakePhotoCount;
        private int _lanesOffsetAlarmTakePhotoTimeInterval;
        private int _fCollisionAlarmThresholdTime;
        private int _fCollisionAlarmThresholdLevelSpeed;
        private int _fCollisionAlarmRecordTimeAfterBefore;
        private int _fCollisionAlarmTakePhotoCount;
        private int _fCollisionAlarmTakePhotoTimeInterval;
        private int _pCollisionAlarmThresholdTime;
        private int _pCollisionAlarmEnabledThresholdSpeed;
        private int _pCollisionAlarmRecordTimeAfterBefore;
        private int _pCollisionAlarmTakePhotoCount;
        private int _pCollisionAlarmTakePhotoTimeInterval;
        private int _vdMonitorAlarmThresholdDistance;
        private int _vdMonitorAlarmThresholdLevelSpeed;
        private int _vdtcMonitorAlarmRecordTimeAfterBefore;
        private int _vdtcMonitorAlarmTakePhotoCount;
        private int _vDTCMonitorAlarmTakePhotoTimeInterval;
        private int _laneMarkIdTakePhotoCount;
        private int _laneMarkIdTakePhotoTimeInterval;
        /// <summary>
        /// Every default is assigned through the public property rather than the field, so each one
        /// passes through Set exactly as a later edit would. All 43 properties get a value here. A
        /// subclass that adds fields and declares no constructor inherits these defaults but leaves
        /// its own fields at 0.
        /// </summary>
        public JtAdasModel()
        {
            AlarmJudgeThresholdSpeed = 30; // 报警判定速度阈值(km/h)
            // Volume has eleven meaningful values, 0 through 10. The setter stores any int, so
            // keeping the value inside that range is up to the caller.
            AlarmPromptVolume = 6;         // 报警提示音量 0 - 静音，1-10
            // The time interval and the distance below both get defaults whatever the strategy is.
            // Switching ActiveTakePhotoStrategy between 0 and 1 later therefore always finds the
            // other parameter already populated.
            ActiveTakePhotoStrategy = 0; // 主动抓拍策略 0=定时拍照 1 = 定距拍照
            ActiveTakePhotoTimeInterval = 60; // 主动抓拍时间间隔(单位是s)
            ActiveTakePhotoDistance = 200;// 主动抓拍距离(单位是米)
            // Worked example with these defaults: 3 photos per capture with an interval of 2
            // between consecutive photos gives two gaps. The burst therefore spans 4 interval
            // units from the first photo to the last.
            ActiveTakePhotoCountPerTimes = 3;// 每次主动抓拍照片张数
            ActiveTakePhotoPerTimeInterval = 2;// 每张照片之间的间隔
            // Photo and video resolution share the same 0/1/2 code table and both start at 1, the
            // middle code; neither setter restricts the value to that table.
            TakePhotoResolution = 1; // 拍照分辨率 ：0 = QCIF 1 = CIF 2 = D1
            VideoRecordResolution = 1; // 录像分辨率 0 = QCIF 1 = CIF 2 = D1
            // 69631 is 0x10FFF: bit 16 in the 23–16 enable range is set, bits 0–11 of the low 16
            // alarm bits are set, and bits 12–15 are clear. The property stores the whole mask, so
            // changing one alarm means reading AlarmEnabled, setting or clearing one bit, and
            // writing the result back. For example, AlarmEnabled | (1 << 12) gives 0x11FFF, which
            // is 73727.
            AlarmEnabled = 69631;// 23-16:报警使能 0=关 ，1 = 开,15-0：对应16个报警报文
            // 3 is binary 11, so bit 0 (capture) and bit 1 (storage) both start on. A value of 1
            // would keep capture and drop storage; 2 would do the reverse.
            EventEnabled = 3;// 事件报警,第0位为1开始抓拍Event报警，第1位为1开启存储Event事件报警
            // The six threshold-based alarm groups that follow share one pattern: speed threshold,
            // record time around the alarm, photo count and photo interval. Every one of them
            // starts at 50 km/h, 5 s, 3 photos and 2 s. Only their extra threshold, where a group
            // has one, differs.
            BarriersAlarmThresholdDistance = 30; // 障碍物报警判定阈值距离
            BarriersAlarmThresholdLevelSpeed = 50;// 障碍物报警判定速度阈值(km/h)
            BarriersAlarmRecordTimeAfterBefore = 5;// 障碍物报警录像前后时间长度(单位s)
            BarriersAlarmTakePhotoCount = 3;//障碍物报警抓拍照片张数(单位是张)
            BarriersAlarmTakePhotoTimeInterval = 2; // 障碍物报警抓拍时间间隔(单位s)
            // This group alone adds a judge period and a judge count to the shared pattern.
            FCLanesAlarmJudgeTimes = 60; // 报警判定周期(单位s)
            FCLanesAlarmJudgeCount = 5; // 报警判定次数(单位次)
            FCLanesAlarmThresholdLevelSpeed = 50; // 前车频繁变道报警判定速度阈值(km/h)
            FCLanesAlarmRecordTimeAfterBefore = 5; // 前车频繁变道报警录像前后时间长度(单位s)
            FCLanesAlarmTakePhotoCount = 3; // 前车频繁变道报警抓拍照片张数(单位张)
            FCLanesAlarmTakePhotoTimeInterval = 2; // 前车频繁变道报警抓拍时间间隔(单位s)
            // Lane offset carries only the four shared settings, with no extra distance, time or
            // count threshold.
            LanesOffsetAlarmThresholdLevelSpeed = 50; // 车道偏移报警判定速度阈值(km/h)
            LanesOffsetAlarmRecordTimeAfterBefore = 5; // 车道偏移报警录像前后时间长度(单位s)
            LanesOffsetAlarmTakePhotoCount = 3; // 车道偏移拍照张数(单位张)
            LanesOffsetAlarmTakePhotoTimeInterval = 2; // 车道偏移报警抓拍时间间隔(单位s)
            // The forward-collision record time is 5, like every other alarm group.
            FCollisionAlarmThresholdTime = 27; // 前向碰撞报警警判定时间（单位s）
            FCollisionAlarmThresholdLevelSpeed = 50; // 前向碰撞报警判定速度阈值(km/h)
            FCollisionAlarmRecordTimeAfterBefore = 5; // 前向碰撞报警录像前后时间长度(单位s)
            FCollisionAlarmTakePhotoCount = 3; // 前向碰撞报警抓拍照片张数(单位张)
            FCollisionAlarmTakePhotoTimeInterval = 2; // 前向碰撞报警抓拍时间间隔(单位s)
            // Pedestrian collision uses a time threshold like forward collision. Its speed
            // property, however, is named PCollisionAlarmEnabledThresholdSpeed rather than
            // following the ThresholdLevelSpeed naming of the other groups.
            PCollisionAlarmThresholdTime = 30; // 行人碰撞报警判定时间(单位s)
            PCollisionAlarmEnabledThresholdSpeed = 50; // 行人碰撞判定速度阈值(km/h)
            PCollisionAlarmRecordTimeAfterBefore = 5; // 行人碰撞报警录像前后时间长度(单位s)
            PCollisionAlarmTakePhotoCount = 3; // 行人碰撞报警抓拍照张片数(单位张)
            PCollisionAlarmTakePhotoTimeInterval = 2; // 行人碰撞报警抓拍时间间隔(单位s)
            // Following distance uses a low-distance threshold in metres, starting at 10.
            VDMonitorAlarmThresholdDistance = 10; // 与前车距离低阈值(单位m)
            VDMonitorAlarmThresholdLevelSpeed = 50; // 车距监控报警判定速度阈值(km/h)
            VDTCMonitorAlarmRecordTimeAfterBefore = 5; // 车距监控报警录像前后时间长度(单位s)
            VDTCMonitorAlarmTakePhotoCount = 3; // 车距监控报警抓拍照片张数(单位张)
            VDTCMonitorAlarmTakePhotoTimeInterval = 2; // 车距监控报警抓拍时间间隔(单位s)
            // Lane-mark recognition has only a photo count and an interval here, with no speed
            // threshold or record time.
            LaneMarkIDTakePhotoCount = 3; // 车道标志识别报警抓拍照片张数(单位张)
            LaneMarkIDTakePhotoTimeInterval = 2; // 车道标志识别报警抓拍时间间隔(单位s)
        }

        /// <summary>
        /// 报警判定阈值速度
        /// </summary>
        public int AlarmJudgeThresholdSpeed
        {
            // Every property below follows this shape. The getter returns the backing field, and
            // the setter passes Set three things: a lambda naming the property, the field by ref,
            // and the new value. The lambda must name the same property whose setter contains it,
            // and the ref must point at that property's own field.
            get { return _alarmJudgeThresholdSpeed; }
            set { Set(() => AlarmJudgeThresholdSpeed, ref _alarmJudgeThresholdSpeed, value); }
        }

        /// <summary>
        /// 报警提示音量  0 -静音 ，1-10
        /// </summary>
        public int AlarmPromptVolume
        {
            get { return _alarmPromptVolume; }
            set { Set(() => AlarmPromptVolume, ref _alarmPromptVolume, value); }
        }

        /// <summary>
        /// 主动抓拍策略  0=定时拍照 1 = 定距拍照
        /// </summary>
        public int ActiveTakePhotoStrategy
        {
            // Only 0 and 1 are documented values; the getter returns whatever was last stored, so
            // any other value passes through unchanged.
            get { return _activeTakePhotoStrategy; }
            set { Set(() => ActiveTakePhotoStrategy, ref _activeTakePhotoStrategy, value); }
        }

        /// <summary>
        /// 主动抓拍时间间隔
        /// </summary>
        public int ActiveTakePhotoTimeInterval
        {
            get { return _activeTakePhotoTimeInterval; }
            set { Set(() => ActiveTakePhotoTimeInterval, ref _activeTakePhotoTimeInterval, value); }
        }

        /// <summary>
        /// 主动抓拍距离
        /// </summary>
        public int ActiveTakePhotoDistance
        {
            get { return _activeTakePhotoDistance; }
            set { Set(() => ActiveTakePhotoDistance, ref _activeTakePhotoDistance, value); }
        }

        /// <summary>
        /// 每次主动抓拍照片张数
        /// </summary>
        public int ActiveTakePhotoCountPerTimes
        {
            get { return _activeTakePhotoCountPerTimes; }
            set { Set(() => ActiveTakePhotoCountPerTimes, ref _activeTakePhotoCountPerTimes, value); }
        }

        /// <summary>
        /// 每张照片之间的间隔
        /// </summary>
        public int ActiveTakePhotoPerTimeInterval
        {
            get { return _activeTakePhotoPerTimeInterval; }
            set { Set(() => ActiveTakePhotoPerTimeInterval, ref _activeTakePhotoPerTimeInterval, value); }
        }

        /// <summary>
        /// 拍照分辨率 ：0 = QCIF 1 = CIF 2 = D1
        /// </summary>
        public int TakePhotoResolution
        {
            get { return _takePhotoResolution; }
            set { Set(() => TakePhotoResolution, ref _takePhotoResolution, value); }
        }

        /// <summary>
        /// 录像分辨率	0 = QCIF 1 = CIF 2 = D1
        /// </summary>
        public int VideoRecordResolution
        {
            get { return _videoRecordResolution; }
            set { Set(() => VideoRecordResolution, ref _videoRecordResolution, value); }
        }

        /// <summary>
        /// 23-16:报警使能 0=关 ，1 = 开,15-0：对应16个报警报文
        /// </summary>
        public int AlarmEnabled
        {
            // The whole 24-bit layout is held in one int. Bits above 23 have no documented
            // meaning, and a mask derived from the default 0x10FFF keeps them clear.
            get { return _alarmEnabled; }
            set { Set(() => AlarmEnabled, ref _alarmEnabled, value); }
        }

        /// <summary>
        /// eventEnabled	事件报警
        /// 第0位为1开始抓拍Event报警
        /// 第1位为1开启存储Event事件报警
        /// </summary>
        public int EventEnabled
        {
            // Bits are tested as (EventEnabled & 1) != 0 for capture and (EventEnabled & 2) != 0
            // for storage; other bits carry no documented meaning.
            get { return _eventEnabled; }
            set { Set(() => EventEnabled, ref _eventEnabled, value); }
        }

        // 障碍物报警参数

        /// <summary>
        /// 障碍物报警判定阈值距离
        /// </summary>
        public int BarriersAlarmThresholdDistance
        {
            // Distance threshold for obstacles. Unlike VDMonitorAlarmThresholdDistance, its unit
            // is not given anywhere in this class.
            get { return _barriersAlarmThresholdDistance; }
            set { Set(() => BarriersAlarmThresholdDistance, ref _barriersAlarmThresholdDistance, value); }
        }

        /// <summary>
        /// 障碍物报警判定速度阈值
        /// </summary>
        public int BarriersAlarmThresholdLevelSpeed
        {
            get { return _barriersAlarmThresholdLevelSpeed; }
            set { Set(() => BarriersAlarmThresholdLevelSpeed, ref _barriersAlarmThresholdLevelSpeed, value); }
        }

        /// <summary>
        /// 障碍物报警录像前后时间长度
        /// </summary>
        public int BarriersAlarmRecordTimeAfterBefore
        {
            get { return _barriersAlarmRecordTimeAfterBefore; }
            set { Set(() => BarriersAlarmRecordTimeAfterBefore, ref _barriersAlarmRecordTimeAfterBefore, value); }
        }

        /// <summary>
        /// 障碍物报警抓拍照片张数
        /// </summary>
        public int BarriersAlarmTakePhotoCount
        {
            get { return _barriersAlarmTakePhotoCount; }
            set { Set(() => BarriersAlarmTakePhotoCount, ref _barriersAlarmTakePhotoCount, value); }
        }

        /// <summary>
        /// 障碍物报警抓拍时间间隔
        /// </summary>
        public int BarriersAlarmTakePhotoTimeInterval
        {
            get { return _barriersAlarmTakePhotoTimeInterval; }
            set { Set(() => BarriersAlarmTakePhotoTimeInterval, ref _barriersAlarmTakePhotoTimeInterval, value); }
        }

        // 前车频繁变道报警参数

        /// <summary>
        /// 前车频繁变道判定周期
        /// </summary>
        public int FCLanesAlarmJudgeTimes
        {
            // Named Times, but holds the judge period in seconds (default 60); the number of
            // occurrences lives in FCLanesAlarmJudgeCount.
            get { return _fcLanesAlarmJudgeTimes; }
            set { Set(() => FCLanesAlarmJudgeTimes, ref _fcLanesAlarmJudgeTimes, value); }
        }

        /// <summary>
        /// 报警判定次数
        /// </summary>
        public int FCLanesAlarmJudgeCount
        {
            get { return _fcLanesAlarmJudgeCount; }
            set { Set(() => FCLanesAlarmJudgeCount, ref _fcLanesAlarmJudgeCount, value); }
        }

        /// <summary>
        /// 报警判定阈值速度
        /// </summary>
        public int FCLanesAlarmThresholdLevelSpeed
        {
            get { return _fcLanesAlarmThresholdLevelSpeed; }
            set { Set(() => FCLanesAlarmThresholdLevelSpeed, ref _fcLanesAlarmThresholdLevelSpeed, value); }
        }

        /// <summary>
        /// 报警录像前后时间长度
        /// </summary>
        public int FCLanesAlarmRecordTimeAfterBefore
        {
            get { return _fcLanesAlarmRecordTimeAfterBefore; }
            set { Set(() => FCLanesAlarmRecordTimeAfterBefore, ref _fcLanesAlarmRecordTimeAfterBefore, value); }
        }

        /// <summary>
        /// 报警抓拍张数
        /// </summary>
        public int FCLanesAlarmTakePhotoCount
        {
            get { return _fcLanesAlarmTakePhotoCount; }
            set { Set(() => FCLanesAlarmTakePhotoCount, ref _fcLanesAlarmTakePhotoCount, value); }
        }

        /// <summary>
        /// 报警抓拍时间间隔
        /// </summary>
        public int FCLanesAlarmTakePhotoTimeInterval
        {
            get { return _fcLanesAlarmTakePhotoTimeInterval; }
            set { Set(() => FCLanesAlarmTakePhotoTimeInterval, ref _fcLanesAlarmTakePhotoTimeInterval, value); }
        }

        // 车道偏离报警参数

        /// <summary>
        /// 报警判定阈值速度
        /// </summary>
        public int LanesOffsetAlarmThresholdLevelSpeed
        {
            get { return _lanesOffsetAlarmThresholdLevelSpeed; }
            set { Set(() => LanesOffsetAlarmThresholdLevelSpeed, ref _lanesOffsetAlarmThresholdLevelSpeed, value); }
        }

        /// <summary>
        /// 报警录像前后时间长度
        /// </summary>
        public int LanesOffsetAlarmRecordTimeAfterBefore
        {
            get { return _lanesOffsetAlarmRecordTimeAfterBefore; }
            set { Set(() => LanesOffsetAlarmRecordTimeAfterBefore, ref _lanesOffsetAlarmRecordTimeAfterBefore, value); }
        }

        /// <summary>
        /// 报警抓拍照片张数
        /// </summary>
        public int LanesOffsetAlarmTakePhotoCount
        {
            get { return _lanesOffsetAlarmTakePhotoCount; }
            set { Set(() => LanesOffsetAlarmTakePhotoCount, ref _lanesOffsetAlarmTakePhotoCount, value); }
        }

        /// <summary>
        /// 报警抓拍时间间隔
        /// </summary>
        public int LanesOffsetAlarmTakePhotoTimeInterval
        {
            get { return _lanesOffsetAlarmTakePhotoTimeInterval; }
            set { Set(() => LanesOffsetAlarmTakePhotoTimeInterval, ref _lanesOffsetAlarmTakePhotoTimeInterval, value); }
        }

        // 前向碰撞报警参数

        /// <summary>
        /// 报警判定时间
        /// </summary>
        public int FCollisionAlarmThresholdTime
        {
            // Time threshold in seconds per the constructor comment; the setter accepts any int.
            get { return _fCollisionAlarmThresholdTime; }
            set { Set(() => FCollisionAlarmThresholdTime, ref _fCollisionAlarmThresholdTime, value); }
        }

        /// <summary>
        /// 报警判定阈值速度
        /// </summary>
        public int FCollisionAlarmThresholdLevelSpeed
        {
            get { return _fCollisionAlarmThresholdLevelSpeed; }
            set { Set(() => FCollisionAlarmThresholdLevelSpeed, ref _fCollisionAlarmThresholdLevelSpeed, value); }
        }

        /// <summary>
        /// 报警录像前后时间长度
        /// </summary>
        public int FCollisionAlarmRecordTimeAfterBefore
        {
            get { return _fCollisionAlarmRecordTimeAfterBefore; }
            set { Set(() => FCollisionAlarmRecordTimeAfterBefore, ref _fCollisionAlarmRecordTimeAfterBefore, value); }
        }

        /// <summary>
        /// 报警抓拍照相张数
        /// </summary>
        public int FCollisionAlarmTakePhotoCount
        {
            get { return _fCollisionAlarmTakePhotoCount; }
            set { Set(() => FCollisionAlarmTakePhotoCount, ref _fCollisionAlarmTakePhotoCount, value); }
        }

        /// <summary>
        /// 报警抓拍时间间隔
        /// </summary>
        public int FCollisionAlarmTakePhotoTimeInterval
        {
            get { return _fCollisionAlarmTakePhotoTimeInterval; }
            set { Set(() => FCollisionAlarmTakePhotoTimeInterval, ref _fCollisionAlarmTakePhotoTimeInterval, value); }
        }

        // 行人碰撞报警参数

        /// <summary>
        /// 报警判定时间
        /// </summary>
        public int PCollisionAlarmThresholdTime
        {
            get { return _pCollisionAlarmThresholdTime; }
            set { Set(() => PCollisionAlarmThresholdTime, ref _pCollisionAlarmThresholdTime, value); }
        }

        /// <summary>
        /// 报警判定阈值速度
        /// </summary>
        public int PCollisionAlarmEnabledThresholdSpeed
        {
            // Despite Enabled in its name, this is the pedestrian group's speed threshold in km/h,
            // not an enable flag.
            get { return _pCollisionAlarmEnabledThresholdSpeed; }
            set { Set(() => PCollisionAlarmEnabledThresholdSpeed, ref _pCollisionAlarmEnabledThresholdSpeed, value); }
        }

        /// <summary>
        /// 报警录像前后时间长度
        /// </summary>
        public int PCollisionAlarmRecordTimeAfterBefore
        {
            get { return _pCollisionAlarmRecordTimeAfterBefore; }
            set { Set(() => PCollisionAlarmRecordTimeAfterBefore, ref _pCollisionAlarmRecordTimeAfterBefore, value); }
        }

        /// <summary>
        /// 报警抓拍照片张数
        /// </summary>
        public int PCollisionAlarmTakePhotoCount
        {
            get { return _pCollisionAlarmTakePhotoCount; }
            set { Set(() => PCollisionAlarmTakePhotoCount, ref _pCollisionAlarmTakePhotoCount, value); }
        }

        /// <summary>
        /// 报警抓拍时间间隔
        /// </summary>
        public int PCollisionAlarmTakePhotoTimeInterval
        {
            get { return _pCollisionAlarmTakePhotoTimeInterval; }
            set { Set(() => PCollisionAlarmTakePhotoTimeInterval, ref _pCollisionAlarmTakePhotoTimeInterval, value); }
        }

        // 车距监控报警参数

        /// <summary>
        /// 与前车距离低阈值
        /// </summary>
        public int VDMonitorAlarmThresholdDistance
        {
            // The first two properties of this group use the VDMonitor prefix, and the remaining
            // three use VDTCMonitor. Any code that matches these properties by name must accept
            // both prefixes.
            get { return _vdMonitorAlarmThresholdDistance; }
            set { Set(() => VDMonitorAlarmThresholdDistance, ref _vdMonitorAlarmThresholdDistance, value); }
        }

        /// <summary>
        /// 报警判定阈值速度
        /// </summary>
        public int VDMonitorAlarmThresholdLevelSpeed
        {
            get { return _vdMonitorAlarmThresholdLevelSpeed; }
            set { Set(() => VDMonitorAlarmThresholdLevelSpeed, ref _vdMonitorAlarmThresholdLevelSpeed, value); }
        }

        /// <summary>
        /// 报警录像前后时间长度
        /// </summary>
        public int VDTCMonitorAlarmRecordTimeAfterBefore
        {
            get { return _vdtcMonitorAlarmRecordTimeAfterBefore; }
            set { Set(() => VDTCMonitorAlarmRecordTimeAfterBefore, ref _vdtcMonitorAlarmRecordTimeAfterBefore, value); }
        }

        /// <summary>
        /// 报警抓拍照片
        /// </summary>
        public int VDTCMonitorAlarmTakePhotoCount
        {
            get { return _vdtcMonitorAlarmTakePhotoCount; }
            set { Set(() => VDTCMonitorAlarmTakePhotoCount, ref _vdtcMonitorAlarmTakePhotoCount, value); }
        }

        /// <summary>
        /// 报警抓拍时间间隔
        /// </summary>
        public int VDTCMonitorAlarmTakePhotoTimeInterval
        {
            // Backed by _vDTCMonitorAlarmTakePhotoTimeInterval, whose casing differs from its two
            // sibling fields; no other member touches that field.
            get { return _vDTCMonitorAlarmTakePhotoTimeInterval; }
            set { Set(() => VDTCMonitorAlarmTakePhotoTimeInterval, ref _vDTCMonitorAlarmTakePhotoTimeInterval, value); }
        }

        // 车道标志识别报警参数

        /// <summary>
        /// 车道标志抓拍张数
        /// </summary>
        public int LaneMarkIDTakePhotoCount
        {
            // The property spells ID while its field spells Id; the lambda passed to Set uses the
            // property name LaneMarkIDTakePhotoCount.
            get { return _laneMarkIdTakePhotoCount; }
            set { Set(() => LaneMarkIDTakePhotoCount, ref _laneMarkIdTakePhotoCount, value); }
        }

        /// <summary>
        /// 报警抓拍时间
        /// </summary>
        public int LaneMarkIDTakePhotoTimeInterval
        {
            // Despite its shorter summary, this holds the interval between lane-mark photos, which
            // defaults to 2 s.
            get { return _laneMarkIdTakePhotoTimeInterval; }
            set { Set(() => LaneMarkIDTakePhotoTimeInterval, ref _laneMarkIdTakePhotoTimeInterval, value); }
        }
    }
}
