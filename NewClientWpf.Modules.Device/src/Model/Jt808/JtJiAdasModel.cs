/*
 * Holds one device's ADAS alarm parameters as observable properties with constructor defaults, in
 * the same shape as the GNSS alarm model. Each setter passes its backing field by ref, the new
 * value and a lambda naming the property to the inherited Set. Besides the shared block, it adds
 * active photo settings and groups for Barriers, FCLanes, LanesOffset, FCollision, PCollision, the
 * VD/VDTC monitor, LaneMarkID and SolidLineChange. Most groups end with the same record time,
 * photo count and photo interval trio. AlarmEnabled and EventEnabled are uint here, unlike the int
 * pair in the GNSS model.
 */
namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JtJiAdasModel : Infrastructure.ObservableBase
    {
        /// <summary>
        /// Defaults go through the property setters, so each raises a notification before any
        /// listener can attach. Every record time starts at 5.
        /// </summary>
        public JtJiAdasModel()
        {
            // The 47 assignments match the 47 backing fields one for one, so every setting leaves
            // construction with an explicit value.
            AlarmJudgeThresholdSpeed = 30;
            AlarmPromptVolume = 6;
            // ActiveTakePhotoStrategy starts at 0, while the four active settings after it get
            // nonzero defaults (60, 200, 3, 2). Nothing in this class links those values to the
            // strategy.
            ActiveTakePhotoStrategy = 0;
            ActiveTakePhotoTimeInterval = 60;
            ActiveTakePhotoDistance = 200;
            ActiveTakePhotoCountPerTimes = 3;
            ActiveTakePhotoPerTimeInterval = 2;
            TakePhotoResolution = 1;
            VideoRecordResolution = 1;
            // These int literals convert implicitly to the uint properties only because they are
            // non-negative constants that fit the type. A negative literal on either line would
            // not compile.
            AlarmEnabled = 987135;
            EventEnabled = 3;
            // The Barriers group is a distance of 30 and a speed threshold of 50, followed by the
            // record and photo trio.
            BarriersAlarmThresholdDistance = 30;
            BarriersAlarmThresholdLevelSpeed = 50;
            BarriersAlarmRecordTimeAfterBefore = 5;
            BarriersAlarmTakePhotoCount = 3;
            BarriersAlarmTakePhotoTimeInterval = 2;
            // FCLanes adds JudgeTimes 60 and JudgeCount 5 ahead of its speed threshold of 50 and
            // its record and photo trio.
            FCLanesAlarmJudgeTimes = 60;
            FCLanesAlarmJudgeCount = 5;
            FCLanesAlarmThresholdLevelSpeed = 50;
            FCLanesAlarmRecordTimeAfterBefore = 5;
            FCLanesAlarmTakePhotoCount = 3;
            FCLanesAlarmTakePhotoTimeInterval = 2;
            // LanesOffset has no distance, time or judge settings, only the speed threshold and
            // the trio.
            LanesOffsetAlarmThresholdLevelSpeed = 50;
            LanesOffsetAlarmRecordTimeAfterBefore = 5;
            LanesOffsetAlarmTakePhotoCount = 3;
            LanesOffsetAlarmTakePhotoTimeInterval = 2;
            // FCollision's threshold time defaults to 27 and PCollision's to 30. The two groups
            // are otherwise set alike, apart from the name of PCollision's speed property.
            FCollisionAlarmThresholdTime = 27;
            FCollisionAlarmThresholdLevelSpeed = 50;
            FCollisionAlarmRecordTimeAfterBefore = 5;
            FCollisionAlarmTakePhotoCount = 3;
            FCollisionAlarmTakePhotoTimeInterval = 2;
            PCollisionAlarmThresholdTime = 30;
            PCollisionAlarmEnabledThresholdSpeed = 50;
            PCollisionAlarmRecordTimeAfterBefore = 5;
            PCollisionAlarmTakePhotoCount = 3;
            PCollisionAlarmTakePhotoTimeInterval = 2;
            // The VD group sets its distance and speed through VDMonitor-prefixed properties and
            // its trio through VDTCMonitor-prefixed ones. All five are still set here.
            VDMonitorAlarmThresholdDistance = 10;
            VDMonitorAlarmThresholdLevelSpeed = 50;
            VDTCMonitorAlarmRecordTimeAfterBefore = 5;
            VDTCMonitorAlarmTakePhotoCount = 3;
            VDTCMonitorAlarmTakePhotoTimeInterval = 2;
            // LaneMarkID gets only a photo count and an interval, with no threshold speed or
            // record time.
            LaneMarkIDTakePhotoCount = 3;
            LaneMarkIDTakePhotoTimeInterval = 2;
            // SolidLineChange is the last group and follows the LanesOffset shape: a speed
            // threshold of 50 and the trio.
            SolidLineChangeAlarmThresholdLevelSpeed = 50;
            SolidLineChangeAlarmRecordTimeAfterBefore = 5;
            SolidLineChangeAlarmTakePhotoCount = 3;
            SolidLineChangeAlarmTakePhotoTimeInterval = 2;
        }

        /// <summary>
        /// There is one backing field per public property. In the shown code each changes only
        /// through Set inside its property's setter.
        /// </summary>
        private int _alarmJudgeThresholdSpeed;
        private int _alarmPromptVolume;
        private int _activeTakePhotoStrategy;
        private int _activeTakePhotoTimeInterval;
        private int _activeTakePhotoDistance;
        private int _activeTakePhotoCountPerTimes;
        private int _activeTakePhotoPerTimeInterval;
        private int _takePhotoResolution;
        private int _videoRecordResolution;
        /// <summary>
        /// These are unsigned to match the uint AlarmEnabled and EventEnabled properties that wrap
        /// them.
        /// </summary>
        private uint _alarmEnabled;
        private uint _eventEnabled;
        private int _barriersAlarmThresholdDistance;
        private int _barriersAlarmThresholdLevelSpeed;
        private int _barriersAlarmRecordTimeAfterBefore;
        private int _barriersAlarmTakePhotoCount;
        private int _barriersAlarmTakePhotoTimeInterval;
        /// <summary>
        /// The FCLanes fields use a lowercase fc prefix, while the FCollision fields below use
        /// fCollision. Each property points at its own field, so keep the pairing when editing.
        /// </summary>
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
        /// <summary>
        /// Part of the FCollision group. The constructor gives it a default of 5.
        /// </summary>
        private int _fCollisionAlarmRecordTimeAfterBefore;
        private int _fCollisionAlarmTakePhotoCount;
        private int _fCollisionAlarmTakePhotoTimeInterval;
        private int _pCollisionAlarmThresholdTime;
        private int _pCollisionAlarmEnabledThresholdSpeed;
        private int _pCollisionAlarmRecordTimeAfterBefore;
        private int _pCollisionAlarmTakePhotoCount;
        private int _pCollisionAlarmTakePhotoTimeInterval;
        /// <summary>
        /// These VD fields back the VDMonitor properties, and the three after them back the
        /// VDTCMonitor ones.
        /// </summary>
        private int _vdMonitorAlarmThresholdDistance;
        private int _vdMonitorAlarmThresholdLevelSpeed;
        private int _vdtcMonitorAlarmRecordTimeAfterBefore;
        private int _vdtcMonitorAlarmTakePhotoCount;
        /// <summary>
        /// This field backs VDTCMonitorAlarmTakePhotoTimeInterval. Its prefix casing differs from
        /// the two VDTC fields above it, so match it by the property's getter and setter.
        /// </summary>
        private int _vDTCMonitorAlarmTakePhotoTimeInterval;
        private int _laneMarkIdTakePhotoCount;
        private int _laneMarkIdTakePhotoTimeInterval;
        private int _solidLineChangeAlarmThresholdLevelSpeed;
        private int _solidLineChangeAlarmRecordTimeAfterBefore;
        private int _solidLineChangeAlarmTakePhotoCount;
        private int _solidLineChangeAlarmTakePhotoTimeInterval;

        /// <summary>
        /// Every property below has the same shape. The getter returns the field, and the setter
        /// does no range check of its own before calling Set.
        /// </summary>
        public int AlarmJudgeThresholdSpeed
        {
            get { return _alarmJudgeThresholdSpeed; }
            set { Set(() => AlarmJudgeThresholdSpeed, ref _alarmJudgeThresholdSpeed, value); }
        }

        public int AlarmPromptVolume
        {
            get { return _alarmPromptVolume; }
            set { Set(() => AlarmPromptVolume, ref _alarmPromptVolume, value); }
        }

        /// <summary>
        /// Any int reaches Set unchanged here. The class holds no list of allowed strategy values.
        /// </summary>
        public int ActiveTakePhotoStrategy
        {
            get { return _activeTakePhotoStrategy; }
            set { Set(() => ActiveTakePhotoStrategy, ref _activeTakePhotoStrategy, value); }
        }

        /// <summary>
        /// The active photo group starts here with a time interval (60), a distance (200), a
        /// per-round count (3) and a per-shot spacing (2).
        /// </summary>
        public int ActiveTakePhotoTimeInterval
        {
            get { return _activeTakePhotoTimeInterval; }
            set { Set(() => ActiveTakePhotoTimeInterval, ref _activeTakePhotoTimeInterval, value); }
        }

        public int ActiveTakePhotoDistance
        {
            get { return _activeTakePhotoDistance; }
            set { Set(() => ActiveTakePhotoDistance, ref _activeTakePhotoDistance, value); }
        }

        public int ActiveTakePhotoCountPerTimes
        {
            get { return _activeTakePhotoCountPerTimes; }
            set { Set(() => ActiveTakePhotoCountPerTimes, ref _activeTakePhotoCountPerTimes, value); }
        }

        public int ActiveTakePhotoPerTimeInterval
        {
            get { return _activeTakePhotoPerTimeInterval; }
            set { Set(() => ActiveTakePhotoPerTimeInterval, ref _activeTakePhotoPerTimeInterval, value); }
        }

        public int TakePhotoResolution
        {
            get { return _takePhotoResolution; }
            set { Set(() => TakePhotoResolution, ref _takePhotoResolution, value); }
        }

        public int VideoRecordResolution
        {
            get { return _videoRecordResolution; }
            set { Set(() => VideoRecordResolution, ref _videoRecordResolution, value); }
        }

        /// <summary>
        /// As a uint property it takes no negative value without an explicit cast. In an unchecked
        /// context such a cast wraps, so -1 would arrive as 4294967295.
        /// </summary>
        public uint AlarmEnabled
        {
            get { return _alarmEnabled; }
            set { Set(() => AlarmEnabled, ref _alarmEnabled, value); }
        }

        /// <summary>
        /// This is the second unsigned property. Its default of 3 converts implicitly in the
        /// constructor like AlarmEnabled's.
        /// </summary>
        public uint EventEnabled
        {
            get { return _eventEnabled; }
            set { Set(() => EventEnabled, ref _eventEnabled, value); }
        }

        /// <summary>
        /// The Barriers group runs from here through BarriersAlarmTakePhotoTimeInterval, with
        /// distance and speed thresholds ahead of the trio.
        /// </summary>
        public int BarriersAlarmThresholdDistance
        {
            get { return _barriersAlarmThresholdDistance; }
            set { Set(() => BarriersAlarmThresholdDistance, ref _barriersAlarmThresholdDistance, value); }
        }

        public int BarriersAlarmThresholdLevelSpeed
        {
            get { return _barriersAlarmThresholdLevelSpeed; }
            set { Set(() => BarriersAlarmThresholdLevelSpeed, ref _barriersAlarmThresholdLevelSpeed, value); }
        }

        public int BarriersAlarmRecordTimeAfterBefore
        {
            get { return _barriersAlarmRecordTimeAfterBefore; }
            set { Set(() => BarriersAlarmRecordTimeAfterBefore, ref _barriersAlarmRecordTimeAfterBefore, value); }
        }

        public int BarriersAlarmTakePhotoCount
        {
            get { return _barriersAlarmTakePhotoCount; }
            set { Set(() => BarriersAlarmTakePhotoCount, ref _barriersAlarmTakePhotoCount, value); }
        }

        public int BarriersAlarmTakePhotoTimeInterval
        {
            get { return _barriersAlarmTakePhotoTimeInterval; }
            set { Set(() => BarriersAlarmTakePhotoTimeInterval, ref _barriersAlarmTakePhotoTimeInterval, value); }
        }

        /// <summary>
        /// FCLanes is the only group with a judge time and judge count pair. They default to 60 and
        /// 5.
        /// </summary>
        public int FCLanesAlarmJudgeTimes
        {
            get { return _fcLanesAlarmJudgeTimes; }
            set { Set(() => FCLanesAlarmJudgeTimes, ref _fcLanesAlarmJudgeTimes, value); }
        }

        public int FCLanesAlarmJudgeCount
        {
            get { return _fcLanesAlarmJudgeCount; }
            set { Set(() => FCLanesAlarmJudgeCount, ref _fcLanesAlarmJudgeCount, value); }
        }

        public int FCLanesAlarmThresholdLevelSpeed
        {
            get { return _fcLanesAlarmThresholdLevelSpeed; }
            set { Set(() => FCLanesAlarmThresholdLevelSpeed, ref _fcLanesAlarmThresholdLevelSpeed, value); }
        }

        public int FCLanesAlarmRecordTimeAfterBefore
        {
            get { return _fcLanesAlarmRecordTimeAfterBefore; }
            set { Set(() => FCLanesAlarmRecordTimeAfterBefore, ref _fcLanesAlarmRecordTimeAfterBefore, value); }
        }

        public int FCLanesAlarmTakePhotoCount
        {
            get { return _fcLanesAlarmTakePhotoCount; }
            set { Set(() => FCLanesAlarmTakePhotoCount, ref _fcLanesAlarmTakePhotoCount, value); }
        }

        public int FCLanesAlarmTakePhotoTimeInterval
        {
            get { return _fcLanesAlarmTakePhotoTimeInterval; }
            set { Set(() => FCLanesAlarmTakePhotoTimeInterval, ref _fcLanesAlarmTakePhotoTimeInterval, value); }
        }

        /// <summary>
        /// LanesOffset begins directly with its speed threshold because it has no distance or time
        /// setting.
        /// </summary>
        public int LanesOffsetAlarmThresholdLevelSpeed
        {
            get { return _lanesOffsetAlarmThresholdLevelSpeed; }
            set { Set(() => LanesOffsetAlarmThresholdLevelSpeed, ref _lanesOffsetAlarmThresholdLevelSpeed, value); }
        }

        public int LanesOffsetAlarmRecordTimeAfterBefore
        {
            get { return _lanesOffsetAlarmRecordTimeAfterBefore; }
            set { Set(() => LanesOffsetAlarmRecordTimeAfterBefore, ref _lanesOffsetAlarmRecordTimeAfterBefore, value); }
        }

        public int LanesOffsetAlarmTakePhotoCount
        {
            get { return _lanesOffsetAlarmTakePhotoCount; }
            set { Set(() => LanesOffsetAlarmTakePhotoCount, ref _lanesOffsetAlarmTakePhotoCount, value); }
        }

        public int LanesOffsetAlarmTakePhotoTimeInterval
        {
            get { return _lanesOffsetAlarmTakePhotoTimeInterval; }
            set { Set(() => LanesOffsetAlarmTakePhotoTimeInterval, ref _lanesOffsetAlarmTakePhotoTimeInterval, value); }
        }

        /// <summary>
        /// This is FCollision's time threshold, with a default of 27. It is stored as a plain int
        /// like every other value in the class.
        /// </summary>
        public int FCollisionAlarmThresholdTime
        {
            get { return _fCollisionAlarmThresholdTime; }
            set { Set(() => FCollisionAlarmThresholdTime, ref _fCollisionAlarmThresholdTime, value); }
        }

        public int FCollisionAlarmThresholdLevelSpeed
        {
            get { return _fCollisionAlarmThresholdLevelSpeed; }
            set { Set(() => FCollisionAlarmThresholdLevelSpeed, ref _fCollisionAlarmThresholdLevelSpeed, value); }
        }

        /// <summary>
        /// The constructor initialises this property to 5, like the other record times.
        /// </summary>
        public int FCollisionAlarmRecordTimeAfterBefore
        {
            get { return _fCollisionAlarmRecordTimeAfterBefore; }
            set { Set(() => FCollisionAlarmRecordTimeAfterBefore, ref _fCollisionAlarmRecordTimeAfterBefore, value); }
        }

        public int FCollisionAlarmTakePhotoCount
        {
            get { return _fCollisionAlarmTakePhotoCount; }
            set { Set(() => FCollisionAlarmTakePhotoCount, ref _fCollisionAlarmTakePhotoCount, value); }
        }

        public int FCollisionAlarmTakePhotoTimeInterval
        {
            get { return _fCollisionAlarmTakePhotoTimeInterval; }
            set { Set(() => FCollisionAlarmTakePhotoTimeInterval, ref _fCollisionAlarmTakePhotoTimeInterval, value); }
        }

        /// <summary>
        /// PCollision's time threshold defaults to 30.
        /// </summary>
        public int PCollisionAlarmThresholdTime
        {
            get { return _pCollisionAlarmThresholdTime; }
            set { Set(() => PCollisionAlarmThresholdTime, ref _pCollisionAlarmThresholdTime, value); }
        }

        /// <summary>
        /// This plays the speed role that other groups call ThresholdLevelSpeed. Bindings must use
        /// the EnabledThresholdSpeed name.
        /// </summary>
        public int PCollisionAlarmEnabledThresholdSpeed
        {
            get { return _pCollisionAlarmEnabledThresholdSpeed; }
            set { Set(() => PCollisionAlarmEnabledThresholdSpeed, ref _pCollisionAlarmEnabledThresholdSpeed, value); }
        }

        public int PCollisionAlarmRecordTimeAfterBefore
        {
            get { return _pCollisionAlarmRecordTimeAfterBefore; }
            set { Set(() => PCollisionAlarmRecordTimeAfterBefore, ref _pCollisionAlarmRecordTimeAfterBefore, value); }
        }

        public int PCollisionAlarmTakePhotoCount
        {
            get { return _pCollisionAlarmTakePhotoCount; }
            set { Set(() => PCollisionAlarmTakePhotoCount, ref _pCollisionAlarmTakePhotoCount, value); }
        }

        public int PCollisionAlarmTakePhotoTimeInterval
        {
            get { return _pCollisionAlarmTakePhotoTimeInterval; }
            set { Set(() => PCollisionAlarmTakePhotoTimeInterval, ref _pCollisionAlarmTakePhotoTimeInterval, value); }
        }

        /// <summary>
        /// These two use the VDMonitor prefix with defaults of 10 and 50, while the trio after them
        /// uses VDTCMonitor.
        /// </summary>
        public int VDMonitorAlarmThresholdDistance
        {
            get { return _vdMonitorAlarmThresholdDistance; }
            set { Set(() => VDMonitorAlarmThresholdDistance, ref _vdMonitorAlarmThresholdDistance, value); }
        }

        public int VDMonitorAlarmThresholdLevelSpeed
        {
            get { return _vdMonitorAlarmThresholdLevelSpeed; }
            set { Set(() => VDMonitorAlarmThresholdLevelSpeed, ref _vdMonitorAlarmThresholdLevelSpeed, value); }
        }

        /// <summary>
        /// The VDTCMonitor trio belongs with the two VDMonitor thresholds above and is initialised
        /// in the same constructor block.
        /// </summary>
        public int VDTCMonitorAlarmRecordTimeAfterBefore
        {
            get { return _vdtcMonitorAlarmRecordTimeAfterBefore; }
            set { Set(() => VDTCMonitorAlarmRecordTimeAfterBefore, ref _vdtcMonitorAlarmRecordTimeAfterBefore, value); }
        }

        public int VDTCMonitorAlarmTakePhotoCount
        {
            get { return _vdtcMonitorAlarmTakePhotoCount; }
            set { Set(() => VDTCMonitorAlarmTakePhotoCount, ref _vdtcMonitorAlarmTakePhotoCount, value); }
        }

        public int VDTCMonitorAlarmTakePhotoTimeInterval
        {
            get { return _vDTCMonitorAlarmTakePhotoTimeInterval; }
            set { Set(() => VDTCMonitorAlarmTakePhotoTimeInterval, ref _vDTCMonitorAlarmTakePhotoTimeInterval, value); }
        }

        /// <summary>
        /// LaneMarkID exposes only these two photo settings, defaulting to 3 and 2.
        /// </summary>
        public int LaneMarkIDTakePhotoCount
        {
            get { return _laneMarkIdTakePhotoCount; }
            set { Set(() => LaneMarkIDTakePhotoCount, ref _laneMarkIdTakePhotoCount, value); }
        }

        public int LaneMarkIDTakePhotoTimeInterval
        {
            get { return _laneMarkIdTakePhotoTimeInterval; }
            set { Set(() => LaneMarkIDTakePhotoTimeInterval, ref _laneMarkIdTakePhotoTimeInterval, value); }
        }

        /// <summary>
        /// SolidLineChange's speed threshold defaults to 50, the same as every other group's speed
        /// setting.
        /// </summary>
        public int SolidLineChangeAlarmThresholdLevelSpeed
        {
            get { return _solidLineChangeAlarmThresholdLevelSpeed; }
            set { Set(() => SolidLineChangeAlarmThresholdLevelSpeed, ref _solidLineChangeAlarmThresholdLevelSpeed, value); }
        }

        public int SolidLineChangeAlarmRecordTimeAfterBefore
        {
            get { return _solidLineChangeAlarmRecordTimeAfterBefore; }
            set { Set(() => SolidLineChangeAlarmRecordTimeAfterBefore, ref _solidLineChangeAlarmRecordTimeAfterBefore, value); }
        }

        public int SolidLineChangeAlarmTakePhotoCount
        {
            get { return _solidLineChangeAlarmTakePhotoCount; }
            set { Set(() => SolidLineChangeAlarmTakePhotoCount, ref _solidLineChangeAlarmTakePhotoCount, value); }
        }

        /// <summary>
        /// This is the last property. Its default of 2 is the final assignment in the constructor.
        /// </summary>
        public int SolidLineChangeAlarmTakePhotoTimeInterval
        {
            get { return _solidLineChangeAlarmTakePhotoTimeInterval; }
            set { Set(() => SolidLineChangeAlarmTakePhotoTimeInterval, ref _solidLineChangeAlarmTakePhotoTimeInterval, value); }
        }
    }
}
