/*
 * Holds the ADAS settings of a JT808 device as a bindable object. Each setting is an int or uint
 * property whose setter passes the new value, its backing field and a lambda naming the property
 * to the Set method inherited from ObservableBase. The constructor loads defaults through those
 * same setters, so a new instance already has a value in every property. The settings repeat one
 * pattern per alarm group: speed threshold, record time, photo count and photo interval. Two uint
 * bitmasks switch alarms and event uploads. No property reads or checks another, so callers must
 * keep related values consistent themselves.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// adas配置信息
    /// </summary>
    public class JtYueAdasModel : ObservableBase
    {
        /// <summary>
        /// Backing fields, one per property. Only that property's getter and setter touch each
        /// field, and the constructor fills them through the setters rather than directly.
        /// </summary>
        private int _activeTakePhotoCountPerTimes;
        private int _activeTakePhotoDistance;
        private int _activeTakePhotoPerTimeInterval;
        private int _activeTakePhotoStrategy;
        private int _activeTakePhotoTimeInterval;
        /// <summary>
        /// Kept unsigned so the mask bits listed on AlarmEnabled are handled as plain bits, never
        /// as a sign.
        /// </summary>
        private uint _alarmEnabled;
        private int _alarmJudgeThresholdSpeed;
        private int _alarmPromptVolume;
        private int _barriersAlarmRecordTimeAfterBefore;
        private int _barriersAlarmTakePhotoCount;
        private int _barriersAlarmTakePhotoTimeInterval;
        private int _barriersAlarmThresholdDistance;
        private int _barriersAlarmThresholdLevelSpeed;
        /// <summary>
        /// Unsigned for the same reason as _alarmEnabled; it holds the event-upload bitmask listed
        /// on EventEnabled.
        /// </summary>
        private uint _eventEnabled;
        private int _fcLanesAlarmJudgeCount;
        private int _fcLanesAlarmJudgeTimes;
        private int _fcLanesAlarmRecordTimeAfterBefore;
        private int _fcLanesAlarmTakePhotoCount;
        private int _fcLanesAlarmTakePhotoTimeInterval;
        private int _fcLanesAlarmThresholdLevelSpeed;
        private int  _fCollisionAlarmRecordTimeAfterBefore;
        private int _fCollisionAlarmTakePhotoCount;
        private int _fCollisionAlarmTakePhotoTimeInterval;
        private int _fCollisionAlarmThresholdLevelSpeed;
        private int _fCollisionAlarmThresholdTime;
        private int _laneMarkIdTakePhotoCount;
        private int _laneMarkIdTakePhotoTimeInterval;
        private int _lanesOffsetAlarmRecordTimeAfterBefore;
        private int _lanesOffsetAlarmTakePhotoCount;
        private int _lanesOffsetAlarmTakePhotoTimeInterval;
        private int _lanesOffsetAlarmThresholdLevelSpeed;
        private int _pCollisionAlarmEnabledThresholdSpeed;
        private int _pCollisionAlarmRecordTimeAfterBefore;
        private int _pCollisionAlarmTakePhotoCount;
        private int _pCollisionAlarmTakePhotoTimeInterval;
        private int _pCollisionAlarmThresholdTime;
        /// <summary>
        /// Resolution codes are stored as raw ints with no mapping in this class; the same holds
        /// for _videoRecordResolution below.
        /// </summary>
        private int _takePhotoResolution;
        private int _vdMonitorAlarmThresholdDistance;

        /// <summary>
        /// The distance and speed thresholds use the VDMonitor prefix, but the record and photo
        /// fields of that same monitor use VDTC; both spellings must be kept when binding or
        /// renaming.
        /// </summary>
        private int _vdMonitorAlarmThresholdLevelSpeed;
        private int _vdtcMonitorAlarmRecordTimeAfterBefore;
        private int _vdtcMonitorAlarmTakePhotoCount;
        private int _vDTCMonitorAlarmTakePhotoTimeInterval;
        private int _videoRecordResolution;

        /// <summary>
        /// This group of four follows the per-alarm pattern (speed threshold, record time, photo
        /// count, photo interval) and has no distance or time threshold.
        /// </summary>
        private int _solidLineChangeAlarmThresholdLevelSpeed;
        private int _solidLineChangeAlarmRecordTimeAfterBefore;
        private int _solidLineChangeAlarmTakePhotoCount;
        private int _solidLineChangeAlarmTakePhotoTimeInterval;

        /// <summary>
        /// This group of four has the same shape as the solid-line group above: speed threshold,
        /// record time, photo count and photo interval.
        /// </summary>
        private int _pCarAisleAlarmThresholdLevelSpeed;
        private int _pCarAisleAlarmRecordTimeAfterBefore;
        private int _pCarAisleAlarmTakePhotoCount;
        private int _pCarAisleAlarmTakePhotoTimeInterval;

        /// <summary>
        /// Assigns defaults through the public properties, not the fields, so each default goes
        /// through the same Set path as a later edit.
        /// </summary>
        public JtYueAdasModel()
        {
            // The general speed threshold defaults to 30 km/h. Each alarm group below carries its
            // own speed threshold, mostly 50, and nothing here relates the two.
            AlarmJudgeThresholdSpeed=30;
            AlarmPromptVolume=6;
            // Timed and distance photo intervals are filled in whatever the strategy value is;
            // this class does not tie them to it.
            ActiveTakePhotoStrategy=0;
            // With these defaults a timed photo comes every 60 s, a distance photo every 200 m,
            // and each capture takes 3 pictures.
            ActiveTakePhotoTimeInterval=60;
            ActiveTakePhotoDistance=200;
            ActiveTakePhotoCountPerTimes=3;
            ActiveTakePhotoPerTimeInterval=2;
            TakePhotoResolution=1;
            VideoRecordResolution=1;
            // The literal is cast to uint to fit the unsigned property. It is a whole mask, laid
            // out as in the AlarmEnabled summary.
            AlarmEnabled=(uint)987135;
            // 3 sets bit0 and bit1 and leaves every higher bit clear. By the EventEnabled summary,
            // only collision and lane-departure photo events are uploaded by default.
            EventEnabled=(uint)3;
            // Obstacle defaults: 30 m gap, 50 km/h, 5 s recording, 3 photos, 2 units apart. Three
            // photos with two gaps of 2 span 4 units from first to last.
            BarriersAlarmThresholdDistance=30;
            BarriersAlarmThresholdLevelSpeed=50;
            BarriersAlarmRecordTimeAfterBefore=5;
            BarriersAlarmTakePhotoCount=3;
            BarriersAlarmTakePhotoTimeInterval=2;
            // Period and count work as a pair. With 60 s and 5, the count is checked once each 60
            // s window ends.
            FCLanesAlarmJudgeTimes = 60;
            FCLanesAlarmJudgeCount = 5;
            FCLanesAlarmThresholdLevelSpeed = 50;
            FCLanesAlarmRecordTimeAfterBefore = 5;
            FCLanesAlarmTakePhotoCount = 3;
            FCLanesAlarmTakePhotoTimeInterval = 2;
            LanesOffsetAlarmThresholdLevelSpeed=50;
            LanesOffsetAlarmRecordTimeAfterBefore=5;
            LanesOffsetAlarmTakePhotoCount=3;
            LanesOffsetAlarmTakePhotoTimeInterval=2;
            // The collision time threshold defaults to 27, unlike the 30 used by the pedestrian
            // group below. The two values are set independently.
            FCollisionAlarmThresholdTime=27;
            FCollisionAlarmThresholdLevelSpeed=50;
            FCollisionAlarmRecordTimeAfterBefore=5;
            FCollisionAlarmTakePhotoCount=3;
            FCollisionAlarmTakePhotoTimeInterval=2;
            // The pedestrian group names its speed EnabledThresholdSpeed rather than
            // ThresholdLevelSpeed, so generic code matching names by suffix would miss it.
            PCollisionAlarmThresholdTime=30;
            PCollisionAlarmEnabledThresholdSpeed=50;
            PCollisionAlarmRecordTimeAfterBefore=5;
            PCollisionAlarmTakePhotoCount=3;
            PCollisionAlarmTakePhotoTimeInterval=2;
            // The following-distance alarm defaults to 10 m, separate from the 30 m obstacle
            // distance. Nothing checks their order.
            VDMonitorAlarmThresholdDistance=10;
            VDMonitorAlarmThresholdLevelSpeed=50;
            VDTCMonitorAlarmRecordTimeAfterBefore=5;
            VDTCMonitorAlarmTakePhotoCount=3;
            VDTCMonitorAlarmTakePhotoTimeInterval=2;
            // Sign recognition has only a photo count and interval here, with no speed threshold
            // or record time.
            LaneMarkIDTakePhotoCount = 3;
            LaneMarkIDTakePhotoTimeInterval = 2;

            // Solid-line change defaults match the other groups: 50 km/h, 5 s, 3 photos, 2 apart.
            SolidLineChangeAlarmThresholdLevelSpeed = 50;
            SolidLineChangeAlarmRecordTimeAfterBefore = 5;
            SolidLineChangeAlarmTakePhotoCount = 3;
            SolidLineChangeAlarmTakePhotoTimeInterval = 2;

            // These defaults are the same as the solid-line group's.
            PCarAisleAlarmThresholdLevelSpeed = 50;
            PCarAisleAlarmRecordTimeAfterBefore = 5;
            PCarAisleAlarmTakePhotoCount = 3;
            PCarAisleAlarmTakePhotoTimeInterval = 2;
        }
        /// <summary>
        /// 报警判定阈值速度 km/h
        /// </summary>
        public int AlarmJudgeThresholdSpeed
        {
            // Getter returns the field directly. The setter lambda lets Set learn the property
            // name from an expression, so renaming the property keeps that name in step.
            get { return _alarmJudgeThresholdSpeed; }
            // The setter passes the value on unchanged. Neither negatives nor zero are refused
            // here; the same holds for every setter below.
            set { Set(() => AlarmJudgeThresholdSpeed, ref _alarmJudgeThresholdSpeed, value); }
        }
        /// <summary>
        /// 报警提示音量
        /// </summary>
        public int AlarmPromptVolume
        {
            get { return _alarmPromptVolume; }
            set { Set(() => AlarmPromptVolume, ref _alarmPromptVolume, value); }
        }
        /// <summary>
        /// 主动拍照策略
        /// </summary>
        public int ActiveTakePhotoStrategy
        {
            get { return _activeTakePhotoStrategy; }
            // Stored as a raw int code. The interval and distance properties below are kept
            // whatever code this holds.
            set { Set(() => ActiveTakePhotoStrategy, ref _activeTakePhotoStrategy, value); }
        }
        /// <summary>
        /// 定时拍照间隔 s
        /// </summary>
        public int ActiveTakePhotoTimeInterval
        {
            get { return _activeTakePhotoTimeInterval; }
            set { Set(() => ActiveTakePhotoTimeInterval, ref _activeTakePhotoTimeInterval, value); }
        }
        /// <summary>
        /// 定距拍照间隔 m
        /// </summary>
        public int ActiveTakePhotoDistance
        {
            get { return _activeTakePhotoDistance; }
            set { Set(() => ActiveTakePhotoDistance, ref _activeTakePhotoDistance, value); }
        }
        /// <summary>
        /// 单次拍照张数
        /// </summary>
        public int ActiveTakePhotoCountPerTimes
        {
            get { return _activeTakePhotoCountPerTimes; }
            set { Set(() => ActiveTakePhotoCountPerTimes, ref _activeTakePhotoCountPerTimes, value); }
        }
        /// <summary>
        /// 单次拍照间隔时间 r 段;单次拍照所属张数达到 n 张后，拍照间隔时间为 00，终端不再拍摄，
        /// n 为单次拍照张数的设置更改，此计数会重置,该计数在每次 ACC 启动后从 0 开始计算。
        /// </summary>
        public int ActiveTakePhotoPerTimeInterval
        {
            // The summary describes device-side counting. This model only stores the number and
            // keeps no count of its own.
            get { return _activeTakePhotoPerTimeInterval; }
            set { Set(() => ActiveTakePhotoPerTimeInterval, ref _activeTakePhotoPerTimeInterval, value); }
        }
        /// <summary>
        /// 拍照分辨率
        /// </summary>
        public int TakePhotoResolution
        {
            get { return _takePhotoResolution; }
            set { Set(() => TakePhotoResolution, ref _takePhotoResolution, value); }
        }
        /// <summary>
        /// 视频分辨率
        /// </summary>
        public int VideoRecordResolution
        {
            get { return _videoRecordResolution; }
            set { Set(() => VideoRecordResolution, ref _videoRecordResolution, value); }
        }
        /// <summary>
        /// bit0-碰撞报警（默认为 1，不支持设置）
        /// bit1-车道偏离报警（1-屏蔽报警，0-开启报警）
        /// bit2-前向则畳报警（默认为 1，不支持设置）
        /// bit3-行人碰掳报警（1-屏蔽报警，0-开启报警）
        /// bit4-路标识别报警（默认为 1，不支持设置）
        /// bit5-疲劳驾辙预警（默认为 1，不支持设置）
        /// bit6-分神驾鞑报警（1-屏蔽报警，0-开启报警）
        /// bit7-不支持
        /// bit8-不支持
        /// bit9-不支持
        /// bit10-道路标志超速报警（默认为 1，不支持设置）
        /// bit11-不支持
        /// bit12- 人脸识别报警（默认为 1，不支持设置）
        /// bit13-屏蔽保留
        /// bit14-屏蔽保留
        /// bit15-车辆出站提示(默认为 1，不支持设置）
        /// bit16-屏蔽保留
        /// bit17-屏蔽保留
        /// bit18-屏蔽保留
        /// bit19-屏蔽保留
        /// 04
        /// </summary>
        public uint AlarmEnabled
        {
            get { return _alarmEnabled; }
            // The whole mask is replaced in one assignment. To change one alarm, compute the new
            // mask first, for example AlarmEnabled & ~(1u << 1) to clear bit1, then assign it.
            set { Set(() => AlarmEnabled, ref _alarmEnabled, value); }
        }
        /// <summary>
        /// bit0-碰撞拍照（1-上传事件，0-不上传事件）
        /// bit1-车道偏离拍照（1-上传事件，0-不上传事件）
        /// bit2-前向则畳拍照（1-上传事件，0-不上传事件）
        /// bit3-行人碰掳拍照（1-上传事件，0-不上传事件）
        /// bit4-路标识别拍照（1-上传事件，0-不上传事件）
        /// bit5-疲劳驾辙预警拍照（1-上传事件，0-不上传事件）
        /// bit6-分神驾鞑预警拍照（1-上传事件，0-不上传事件）
        /// bit7-不支持
        /// bit8-不支持
        /// bit9-不支持
        /// bit10-道路标志超速拍照（1-上传事件，0-不上传事件）
        /// bit11-不支持
        /// bit12- 人脸识别（1-上传事件，0-不上传事件）
        /// bit13-屏蔽保留
        /// bit14-屏蔽保留
        /// bit15-车辆出站提示（1-上传事件，0-不上传事件）
        /// bit16-屏蔽保留
        /// bit17-屏蔽保留
        /// bit18-屏蔽保留
        /// bit19-屏蔽保留
        /// 00
        /// </summary>
        public uint EventEnabled
        {
            get { return _eventEnabled; }
            // Same whole-mask replacement as AlarmEnabled. Setting bit3 on the default 3 gives 3 |
            // 8 = 11.
            set { Set(() => EventEnabled, ref _eventEnabled, value); }
        }
        /// <summary>
        /// 障碍物距离阈值;障碍物报警，主车与前车的距离阈值，单位：米
        /// </summary>
        public int BarriersAlarmThresholdDistance
        {
            get { return _barriersAlarmThresholdDistance; }
            // A metre distance, kept separately from the speed threshold below. Both are stored
            // even when the alarm bit is masked.
            set { Set(() => BarriersAlarmThresholdDistance, ref _barriersAlarmThresholdDistance, value); }
        }
        /// <summary>
        /// 车速阈值;障碍物报警，车速阈值，单位：公里每小时
        /// </summary>
        public int BarriersAlarmThresholdLevelSpeed
        {
            get { return _barriersAlarmThresholdLevelSpeed; }
            set { Set(() => BarriersAlarmThresholdLevelSpeed, ref _barriersAlarmThresholdLevelSpeed, value); }
        }
        /// <summary>
        /// 报警前后录像时间 s
        /// 前 5s
        /// </summary>
        public int BarriersAlarmRecordTimeAfterBefore
        {
            get { return _barriersAlarmRecordTimeAfterBefore; }
            // A single value serves both the time before and the time after the alarm; there is no
            // separate field for each side.
            set { Set(() => BarriersAlarmRecordTimeAfterBefore, ref _barriersAlarmRecordTimeAfterBefore, value); }
        }
        /// <summary>
        /// 报警时拍照个数
        /// </summary>
        public int BarriersAlarmTakePhotoCount
        {
            get { return _barriersAlarmTakePhotoCount; }
            set { Set(() => BarriersAlarmTakePhotoCount, ref _barriersAlarmTakePhotoCount, value); }
        }
        /// <summary>
        /// 报警时每次拍照的间隔时间
        /// </summary>
        public int BarriersAlarmTakePhotoTimeInterval
        {
            get { return _barriersAlarmTakePhotoTimeInterval; }
            set { Set(() => BarriersAlarmTakePhotoTimeInterval, ref _barriersAlarmTakePhotoTimeInterval, value); }
        }
        /// <summary>
        /// 次数预警判定周期;车道偏离预警，报警判定周期，单位：秒
        /// </summary>
        public int FCLanesAlarmJudgeTimes
        {
            get { return _fcLanesAlarmJudgeTimes; }
            // Read with FCLanesAlarmJudgeCount. Changing one without the other changes how often
            // alarms must happen within the window.
            set { Set(() => FCLanesAlarmJudgeTimes, ref _fcLanesAlarmJudgeTimes, value); }
        }
        /// <summary>
        /// 预警判定次数;分心预警，报警次数，判定周期达到之后，检查当前周期内发生报警的次数
        /// </summary>
        public int FCLanesAlarmJudgeCount
        {
            get { return _fcLanesAlarmJudgeCount; }
            // With the defaults, 5 alarms within one 60 s period is the tested count; a count of
            // zero is stored as given.
            set { Set(() => FCLanesAlarmJudgeCount, ref _fcLanesAlarmJudgeCount, value); }
        }
        /// <summary>
        /// 车速阈值;车道偏离预警，车速阈值，单位：公里每小时
        /// </summary>
        public int FCLanesAlarmThresholdLevelSpeed
        {
            get { return _fcLanesAlarmThresholdLevelSpeed; }
            set { Set(() => FCLanesAlarmThresholdLevelSpeed, ref _fcLanesAlarmThresholdLevelSpeed, value); }
        }
        /// <summary>
        /// 报警前后录象时间 s
        /// </summary>
        public int FCLanesAlarmRecordTimeAfterBefore
        {
            get { return _fcLanesAlarmRecordTimeAfterBefore; }
            set { Set(() => FCLanesAlarmRecordTimeAfterBefore, ref _fcLanesAlarmRecordTimeAfterBefore, value); }
        }
        /// <summary>
        /// 存储图片数量
        /// </summary>
        public int FCLanesAlarmTakePhotoCount
        {
            get { return _fcLanesAlarmTakePhotoCount; }
            set { Set(() => FCLanesAlarmTakePhotoCount, ref _fcLanesAlarmTakePhotoCount, value); }
        }
        /// <summary>
        /// 每次拍照间隔时间 s
        /// </summary>
        public int FCLanesAlarmTakePhotoTimeInterval
        {
            get { return _fcLanesAlarmTakePhotoTimeInterval; }
            set { Set(() => FCLanesAlarmTakePhotoTimeInterval, ref _fcLanesAlarmTakePhotoTimeInterval, value); }
        }
        /// <summary>
        /// 车速阈值
        /// 车道偏离报警，车速阈值，单位：公里每小时
        /// </summary>
        public int LanesOffsetAlarmThresholdLevelSpeed
        {
            get { return _lanesOffsetAlarmThresholdLevelSpeed; }
            // A second lane-departure speed threshold, independent of
            // FCLanesAlarmThresholdLevelSpeed; both default to 50.
            set { Set(() => LanesOffsetAlarmThresholdLevelSpeed, ref _lanesOffsetAlarmThresholdLevelSpeed, value); }
        }
        /// <summary>
        /// 前后 5S
        /// </summary>
        public int LanesOffsetAlarmRecordTimeAfterBefore
        {
            get { return _lanesOffsetAlarmRecordTimeAfterBefore; }
            set { Set(() => LanesOffsetAlarmRecordTimeAfterBefore, ref _lanesOffsetAlarmRecordTimeAfterBefore, value); }
        }
        /// <summary>
        /// 报警时拍照个数
        /// 3 张
        /// </summary>
        public int LanesOffsetAlarmTakePhotoCount
        {
            get { return _lanesOffsetAlarmTakePhotoCount; }
            set { Set(() => LanesOffsetAlarmTakePhotoCount, ref _lanesOffsetAlarmTakePhotoCount, value); }
        }
        /// <summary>
        /// 报警时每次拍照的间隔时间
        /// </summary>
        public int LanesOffsetAlarmTakePhotoTimeInterval
        {
            get { return _lanesOffsetAlarmTakePhotoTimeInterval; }
            set { Set(() => LanesOffsetAlarmTakePhotoTimeInterval, ref _lanesOffsetAlarmTakePhotoTimeInterval, value); }
        }
        /// <summary>
        /// 车辆碰掳时间阈值;前向碰掳预警，与前车碰撞时间阈值，单位：秒
        /// </summary>
        public int FCollisionAlarmThresholdTime
        {
            get { return _fCollisionAlarmThresholdTime; }
            // Measured in seconds per the summary. It defaults to 27, and no range is enforced.
            set { Set(() => FCollisionAlarmThresholdTime, ref _fCollisionAlarmThresholdTime, value); }
        }
        /// <summary>
        /// 车速阈值;前向碰撞预警，车速阈值，单位：公里每小时
        /// </summary>
        public int FCollisionAlarmThresholdLevelSpeed
        {
            get { return _fCollisionAlarmThresholdLevelSpeed; }
            set { Set(() => FCollisionAlarmThresholdLevelSpeed, ref _fCollisionAlarmThresholdLevelSpeed, value); }
        }
        /// <summary>
        /// 报警前后录像时间 s
        /// 前 5s
        /// </summary>
        public int FCollisionAlarmRecordTimeAfterBefore
        {
            get { return _fCollisionAlarmRecordTimeAfterBefore; }
            set { Set(() => FCollisionAlarmRecordTimeAfterBefore, ref _fCollisionAlarmRecordTimeAfterBefore, value); }
        }

        /// <summary>
        /// 报警时拍照个数
        /// 3 张
        /// </summary>
        public int FCollisionAlarmTakePhotoCount
        {
            get { return _fCollisionAlarmTakePhotoCount; }
            set { Set(() => FCollisionAlarmTakePhotoCount, ref _fCollisionAlarmTakePhotoCount, value); }
        }
        /// <summary>
        /// 报警时每次拍照的间隔时间
        /// </summary>
        public int FCollisionAlarmTakePhotoTimeInterval
        {
            get { return _fCollisionAlarmTakePhotoTimeInterval; }
            set { Set(() => FCollisionAlarmTakePhotoTimeInterval, ref _fCollisionAlarmTakePhotoTimeInterval, value); }
        }
        /// <summary>
        /// 车辆碰掳时间阈值
        /// 行人碰撞预警，与行人碰撞时间阈值，单位：秒
        /// </summary>
        public int PCollisionAlarmThresholdTime
        {
            get { return _pCollisionAlarmThresholdTime; }
            set { Set(() => PCollisionAlarmThresholdTime, ref _pCollisionAlarmThresholdTime, value); }
        }
        /// <summary>
        /// 报警有效车速阈值
        /// 行人碰撞预警，报警有效车速阈值，单位：公里每小时
        /// </summary>
        public int PCollisionAlarmEnabledThresholdSpeed
        {
            get { return _pCollisionAlarmEnabledThresholdSpeed; }
            // This is the pedestrian group's speed threshold despite its different suffix; it
            // defaults to 50.
            set { Set(() => PCollisionAlarmEnabledThresholdSpeed, ref _pCollisionAlarmEnabledThresholdSpeed, value); }
        }
        /// <summary>
        /// 报警前后录象时间 s
        /// 前 5s.
        /// </summary>
        public int PCollisionAlarmRecordTimeAfterBefore
        {
            get { return _pCollisionAlarmRecordTimeAfterBefore; }
            set { Set(() => PCollisionAlarmRecordTimeAfterBefore, ref _pCollisionAlarmRecordTimeAfterBefore, value); }
        }
        /// <summary>
        /// 报警时拍照个数
        /// 3 张
        /// </summary>
        public int PCollisionAlarmTakePhotoCount
        {
            get { return _pCollisionAlarmTakePhotoCount; }
            set { Set(() => PCollisionAlarmTakePhotoCount, ref _pCollisionAlarmTakePhotoCount, value); }
        }
        /// <summary>
        /// 报警时每次拍照的间隔时间
        /// </summary>
        public int PCollisionAlarmTakePhotoTimeInterval
        {
            get { return _pCollisionAlarmTakePhotoTimeInterval; }
            set { Set(() => PCollisionAlarmTakePhotoTimeInterval, ref _pCollisionAlarmTakePhotoTimeInterval, value); }
        }
        /// <summary>
        /// 前车过近报警阈值;车距监控预警，与前车距离阈值，单位：米
        /// </summary>
        public int VDMonitorAlarmThresholdDistance
        {
            get { return _vdMonitorAlarmThresholdDistance; }
            // A metre threshold that belongs with VDMonitorAlarmThresholdLevelSpeed; the record
            // and photo settings for this monitor use the VDTC prefix.
            set { Set(() => VDMonitorAlarmThresholdDistance, ref _vdMonitorAlarmThresholdDistance, value); }
        }
        /// <summary>
        /// 车速阈值;车距监控预警，车速阈值，单位：公里每小时
        /// </summary>
        public int VDMonitorAlarmThresholdLevelSpeed
        {
            get { return _vdMonitorAlarmThresholdLevelSpeed; }
            set { Set(() => VDMonitorAlarmThresholdLevelSpeed, ref _vdMonitorAlarmThresholdLevelSpeed, value); }
        }
        /// <summary>
        /// 报警前后录像时间 s
        /// 前 5s
        /// </summary>
        public int VDTCMonitorAlarmRecordTimeAfterBefore
        {
            get { return _vdtcMonitorAlarmRecordTimeAfterBefore; }
            // This backing field is spelled _vdtc... while the photo-interval field is _vDTC...;
            // each setter must keep its own field.
            set { Set(() => VDTCMonitorAlarmRecordTimeAfterBefore, ref _vdtcMonitorAlarmRecordTimeAfterBefore, value); }
        }
        /// <summary>
        /// 报警时拍照个数
        /// 3 张
        /// </summary>
        public int VDTCMonitorAlarmTakePhotoCount
        {
            get { return _vdtcMonitorAlarmTakePhotoCount; }
            set { Set(() => VDTCMonitorAlarmTakePhotoCount, ref _vdtcMonitorAlarmTakePhotoCount, value); }
        }
        /// <summary>
        /// 报警时每次拍照的间隔时间
        /// </summary>
        public int VDTCMonitorAlarmTakePhotoTimeInterval
        {
            get { return _vDTCMonitorAlarmTakePhotoTimeInterval; }
            set { Set(() => VDTCMonitorAlarmTakePhotoTimeInterval, ref _vDTCMonitorAlarmTakePhotoTimeInterval, value); }
        }
        /// <summary>
        /// 标识牌识别报警拍照个数
        /// 3 张
        /// </summary>
        public int LaneMarkIDTakePhotoCount
        {
            get { return _laneMarkIdTakePhotoCount; }
            // The property says ID while its backing field says Id; the ref must name
            // _laneMarkIdTakePhotoCount.
            set { Set(() => LaneMarkIDTakePhotoCount, ref _laneMarkIdTakePhotoCount, value); }
        }
        /// <summary>
        /// 标识牌识别报警时每次拍照的间隔时间
        /// </summary>
        public int LaneMarkIDTakePhotoTimeInterval
        {
            get { return _laneMarkIdTakePhotoTimeInterval; }
            set { Set(() => LaneMarkIDTakePhotoTimeInterval, ref _laneMarkIdTakePhotoTimeInterval, value); }
        }

        /// <summary>
        ///阈值速度
        /// </summary>
        public int SolidLineChangeAlarmThresholdLevelSpeed
        {
            get { return _solidLineChangeAlarmThresholdLevelSpeed; }
            // Follows the same unchecked Set path as the others; it defaults to 50.
            set { Set(() => SolidLineChangeAlarmThresholdLevelSpeed, ref _solidLineChangeAlarmThresholdLevelSpeed, value); }
        }
        /// <summary>
        /// 报警前后录像时间 s
        /// 前 5s
        /// </summary>
        public int SolidLineChangeAlarmRecordTimeAfterBefore
        {
            get { return _solidLineChangeAlarmRecordTimeAfterBefore; }
            set { Set(() => SolidLineChangeAlarmRecordTimeAfterBefore, ref _solidLineChangeAlarmRecordTimeAfterBefore, value); }
        }
        /// <summary>
        /// 验证拍照个数
        /// </summary>
        public int SolidLineChangeAlarmTakePhotoCount
        {
            get { return _solidLineChangeAlarmTakePhotoCount; }
            // Defaults to 3. With 2 between photos that spans 4 from first to last.
            set { Set(() => SolidLineChangeAlarmTakePhotoCount, ref _solidLineChangeAlarmTakePhotoCount, value); }
        }
        /// <summary>
        /// 报警时每次拍照的间隔时间
        /// </summary>
        public int SolidLineChangeAlarmTakePhotoTimeInterval
        {
            get { return _solidLineChangeAlarmTakePhotoTimeInterval; }
            set { Set(() => SolidLineChangeAlarmTakePhotoTimeInterval, ref _solidLineChangeAlarmTakePhotoTimeInterval, value); }
        }

        /// <summary>
        ///阈值速度
        /// </summary>
        public int PCarAisleAlarmThresholdLevelSpeed
        {
            get { return _pCarAisleAlarmThresholdLevelSpeed; }
            // Independent of the solid-line speed threshold even though both default to 50.
            set { Set(() => PCarAisleAlarmThresholdLevelSpeed, ref _pCarAisleAlarmThresholdLevelSpeed, value); }
        }
        /// <summary>
        /// 报警前后录像时间 s
        /// 前 5s
        /// </summary>
        public int PCarAisleAlarmRecordTimeAfterBefore
        {
            get { return _pCarAisleAlarmRecordTimeAfterBefore; }
            set { Set(() => PCarAisleAlarmRecordTimeAfterBefore, ref _pCarAisleAlarmRecordTimeAfterBefore, value); }
        }
        /// <summary>
        /// 验证拍照个数
        /// </summary>
        public int PCarAisleAlarmTakePhotoCount
        {
            get { return _pCarAisleAlarmTakePhotoCount; }
            // Defaults to 3 and is read with the interval below.
            set { Set(() => PCarAisleAlarmTakePhotoCount, ref _pCarAisleAlarmTakePhotoCount, value); }
        }
        /// <summary>
        /// 报警时每次拍照的间隔时间
        /// </summary>
        public int PCarAisleAlarmTakePhotoTimeInterval
        {
            get { return _pCarAisleAlarmTakePhotoTimeInterval; }
            // Last group member. It defaults to 2, like every other photo interval in this class.
            set { Set(() => PCarAisleAlarmTakePhotoTimeInterval, ref _pCarAisleAlarmTakePhotoTimeInterval, value); }
        }
    }
}
