/*
 * Holds one ADAS parameter set as bindable properties: speed and volume settings, periodic photo
 * settings, photo and video resolution, two enable bitmasks, and per-alarm blocks of threshold,
 * recording time, photo count and photo interval for lane departure, forward collision, pedestrian
 * collision, vehicle distance and lane marking, followed by four groups of MainStream, SubStream
 * and CaptureChn values. The constructor gives every documented property a default through its
 * setter, while the twelve stream and channel values keep 0. Each setter passes its backing field
 * to the inherited Set helper with a lambda naming the property.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JtHuNanAdasModel : ObservableBase
    {
        /// <summary>
        /// Defaults are assigned through the properties rather than the fields, so each passes
        /// through Set the same way a later edit does. Every value here equals the one the
        /// JtSiChuanAdasModel constructor gives the property of the same name.
        /// </summary>
        public JtHuNanAdasModel()
        {
            // 30 is the start value of the shared speed gate; this class attaches no unit to it,
            // unlike the km/h stated for the collision-rollover speed gate in JtSiChuanAdasModel.
            AlarmJudgeThresholdSpeed = 30;
            AlarmPromptVolume = 6;
            // 0 is also an int's default; the explicit assignment keeps the full default list in
            // one place and still routes the value through Set.
            ActiveTakePhotoStrategy = 0;
            ActiveTakePhotoTimeInterval = 60;
            ActiveTakePhotoDistance = 200;
            ActiveTakePhotoCountPerTimes = 3;
            // With these defaults one active capture takes 3 photos spaced 2 apart in the field's
            // own unit, so the last comes 4 after the first: (3 - 1) × 2.
            ActiveTakePhotoPerTimeInterval = 2;
            TakePhotoResolution = 1;
            VideoRecordResolution = 1;
            // AlarmEnabled starts from this fixed mask; which features it turns on is read bit by
            // bit against the list on the property.
            AlarmEnabled = 69631;
            // 3 is binary 011: bit 0 and bit 1 are set, turning on the forward-collision and
            // lane-departure prompt sounds, while bit 2, the road-sign sound, stays off.
            EventEnabled = 3;
            LanesOffsetAlarmRecordTimeAfterBefore = 5;
            LanesOffsetAlarmTakePhotoCount = 3;
            LanesOffsetAlarmTakePhotoTimeInterval = 2;
            // Forward collision's time threshold starts at 27 and pedestrian collision's at 30;
            // this class states no scale for either.
            FCollisionAlarmThresholdTime = 27;
            FCollisionAlarmRecordTimeAfterBefore = 5;
            FCollisionAlarmTakePhotoCount = 3;
            FCollisionAlarmTakePhotoTimeInterval = 2;
            PCollisionAlarmThresholdTime = 30;
            // This pedestrian-collision speed gate starts at 50, higher than the shared
            // AlarmJudgeThresholdSpeed of 30 set at the top.
            PCollisionAlarmEnabledThresholdSpeed = 50;
            PCollisionAlarmRecordTimeAfterBefore = 5;
            PCollisionAlarmTakePhotoCount = 3;
            PCollisionAlarmTakePhotoTimeInterval = 2;
            VDMonitorAlarmThresholdDistance = 10;
            VDTCMonitorAlarmRecordTimeAfterBefore = 5;
            VDTCMonitorAlarmTakePhotoCount = 3;
            VDTCMonitorAlarmTakePhotoTimeInterval = 2;
            // The lane-marking block has only a photo count and interval; this class has no
            // threshold or recording time for it.
            LaneMarkIDTakePhotoCount = 3;
            LaneMarkIDTakePhotoTimeInterval = 2;
        }

        #region 所有属性

            /// <summary>
            /// 报警判断阈值车速 
            /// </summary>
            private int _alarmJudgeThresholdSpeed;
            public int AlarmJudgeThresholdSpeed
            {
                get { return _alarmJudgeThresholdSpeed; }
                set { Set(() => AlarmJudgeThresholdSpeed, ref _alarmJudgeThresholdSpeed, value); }
            }

            /// <summary>
            /// 报警提示音量
            /// </summary>
            private int _alarmPromptVolume;
            /// <summary>
            /// Starts at 6; no range is enforced here, so Set takes any int, negative ones
            /// included.
            /// </summary>
            public int AlarmPromptVolume
            {
                get { return _alarmPromptVolume; }
                set { Set(() => AlarmPromptVolume, ref _alarmPromptVolume, value); }
            }

            /// <summary>
            /// 主动拍照策略 
            /// </summary>
            private int _activeTakePhotoStrategy;
            /// <summary>
            /// A value of 0 cannot be told apart from a strategy that was never set, since both
            /// read as 0.
            /// </summary>
            public int ActiveTakePhotoStrategy
            {
                get { return _activeTakePhotoStrategy; }
                set { Set(() => ActiveTakePhotoStrategy, ref _activeTakePhotoStrategy, value); }
            }

            /// <summary>
            /// 主动拍照时间间隔
            /// </summary>
            private int _activeTakePhotoTimeInterval;
            /// <summary>
            /// Stored independently of ActiveTakePhotoDistance; nothing in this class ties either
            /// one to the value of ActiveTakePhotoStrategy.
            /// </summary>
            public int ActiveTakePhotoTimeInterval
            {
                get { return _activeTakePhotoTimeInterval; }
                set { Set(() => ActiveTakePhotoTimeInterval, ref _activeTakePhotoTimeInterval, value); }
            }

            /// <summary>
            /// 主动拍照距离间隔
            /// </summary>
            private int _activeTakePhotoDistance;
            public int ActiveTakePhotoDistance
            {
                get { return _activeTakePhotoDistance; }
                set { Set(() => ActiveTakePhotoDistance, ref _activeTakePhotoDistance, value); }
            }

            /// <summary>
            /// 单次主动拍照张数
            /// </summary>
            private int _activeTakePhotoCountPerTimes;
            public int ActiveTakePhotoCountPerTimes
            {
                get { return _activeTakePhotoCountPerTimes; }
                set { Set(() => ActiveTakePhotoCountPerTimes, ref _activeTakePhotoCountPerTimes, value); }
            }

            /// <summary>
            /// 单次拍照时间间隔
            /// </summary>
            private int _activeTakePhotoPerTimeInterval;
            public int ActiveTakePhotoPerTimeInterval
            {
                get { return _activeTakePhotoPerTimeInterval; }
                set { Set(() => ActiveTakePhotoPerTimeInterval, ref _activeTakePhotoPerTimeInterval, value); }
            }

            /// <summary>
            /// 图像/视频分辨率 
            /// </summary>
            private int _takePhotoResolution;
            /// <summary>
            /// TakePhotoResolution and VideoRecordResolution share one description but are separate
            /// fields, so photo and video resolution can hold different values; both start at 1.
            /// </summary>
            public int TakePhotoResolution
            {
                get { return _takePhotoResolution; }
                set { Set(() => TakePhotoResolution, ref _takePhotoResolution, value); }
            }
            /// <summary>
            /// 图像/视频分辨率 
            /// </summary>
            private int _videoRecordResolution;
            public int VideoRecordResolution
            {
                get { return _videoRecordResolution; }
                set { Set(() => VideoRecordResolution, ref _videoRecordResolution, value); }
            }


            /// <summary>
            /// 报警开关 
            /// bit0：是否开启前向碰撞预警功能，0不开启，1开启
            /// bit1：是否开启车道偏离预警功能，0不开启，1开启
            /// bit2：是否开启车间距过近预警功能，0不开启，1开启
            /// bit3：是否开启行人碰撞预警功能，0不开启，1开启
            /// bit4：是否开启频繁变道预警功能，0不开启，1开启
            /// bit5：是否开启道路标识违规上报功能，0不开启，1开启
            /// bit6：是否开启障碍物报警功能，0不开启，1开启
            /// bit7：是否开启道路标线识别功能，0不开启，1开启
            /// bit8-31：保留
            /// </summary>
            private int _alarmEnabled;
            /// <summary>
            /// Because this is an int rather than a uint, setting bit 31 makes the value negative.
            /// A feature is tested by masking its bit, for example (AlarmEnabled &amp; (1 &lt;&lt;
            /// 3)) != 0 is true when pedestrian collision warning is on.
            /// </summary>
            public int AlarmEnabled
            {
                get { return _alarmEnabled; }
                set { Set(() => AlarmEnabled, ref _alarmEnabled, value); }
            }

            /// <summary>
            /// 事件信息开关 
            /// bit0：是否开启前向碰撞预警提示音，0不开启，1开启
            /// bit1：是否开启车道偏离预警提示音，0不开启，1开启
            /// bit2：是否开启道路标识识别事件提示音，0不开启，1开启
            /// bit3-31：保留
            /// </summary>
            private int _eventEnabled;
            /// <summary>
            /// A sound is turned on by OR-ing in its bit: EventEnabled | (1 &lt;&lt; 2) adds the
            /// road-sign prompt to the default 3, giving 7; AND with the inverted bit turns it off
            /// again.
            /// </summary>
            public int EventEnabled
            {
                get { return _eventEnabled; }
                set { Set(() => EventEnabled, ref _eventEnabled, value); }
            }

            /// <summary>
            /// 车道偏离报警录像时间
            /// </summary>
            private int _lanesOffsetAlarmRecordTimeAfterBefore;
            /// <summary>
            /// The lane departure, forward collision, pedestrian collision and vehicle-distance
            /// blocks each carry the same trio of recording time, photo count and photo interval,
            /// all starting at 5, 3 and 2.
            /// </summary>
            public int LanesOffsetAlarmRecordTimeAfterBefore
            {
                get { return _lanesOffsetAlarmRecordTimeAfterBefore; }
                set { Set(() => LanesOffsetAlarmRecordTimeAfterBefore, ref _lanesOffsetAlarmRecordTimeAfterBefore, value); }
            }

            /// <summary>
            /// 车道偏离报警拍照张数
            /// </summary>
            private int _lanesOffsetAlarmTakePhotoCount;
            public int LanesOffsetAlarmTakePhotoCount
            {
                get { return _lanesOffsetAlarmTakePhotoCount; }
                set { Set(() => LanesOffsetAlarmTakePhotoCount, ref _lanesOffsetAlarmTakePhotoCount, value); }
            }

            /// <summary>
            /// 车道偏离报警拍照时间间隔
            /// </summary>
            private int _lanesOffsetAlarmTakePhotoTimeInterval;
            public int LanesOffsetAlarmTakePhotoTimeInterval
            {
                get { return _lanesOffsetAlarmTakePhotoTimeInterval; }
                set { Set(() => LanesOffsetAlarmTakePhotoTimeInterval, ref _lanesOffsetAlarmTakePhotoTimeInterval, value); }
            }


            /// <summary>
            /// 前向碰撞预警报警时间阈值
            /// </summary>
            private int _fCollisionAlarmThresholdTime;
            /// <summary>
            /// Forward collision has only a time threshold here; the only per-alarm speed threshold
            /// in this class is PCollisionAlarmEnabledThresholdSpeed.
            /// </summary>
            public int FCollisionAlarmThresholdTime
            {
                get { return _fCollisionAlarmThresholdTime; }
                set { Set(() => FCollisionAlarmThresholdTime, ref _fCollisionAlarmThresholdTime, value); }
            }
            /// <summary>
            /// 前向碰撞报警录像时间
            /// </summary>
            private int _fCollisionAlarmRecordTimeAfterBefore;
            public int FCollisionAlarmRecordTimeAfterBefore
            {
                get { return _fCollisionAlarmRecordTimeAfterBefore; }
                set { Set(() => FCollisionAlarmRecordTimeAfterBefore, ref _fCollisionAlarmRecordTimeAfterBefore, value); }
            }

            /// <summary>
            /// 前向碰撞报警拍照张数
            /// </summary>
            private int _fCollisionAlarmTakePhotoCount;
            public int FCollisionAlarmTakePhotoCount
            {
                get { return _fCollisionAlarmTakePhotoCount; }
                set { Set(() => FCollisionAlarmTakePhotoCount, ref _fCollisionAlarmTakePhotoCount, value); }
            }

            /// <summary>
            /// 前向碰撞报警拍照时间间隔
            /// </summary>
            private int _fCollisionAlarmTakePhotoTimeInterval;
            public int FCollisionAlarmTakePhotoTimeInterval
            {
                get { return _fCollisionAlarmTakePhotoTimeInterval; }
                set { Set(() => FCollisionAlarmTakePhotoTimeInterval, ref _fCollisionAlarmTakePhotoTimeInterval, value); }
            }

            /// <summary>
            /// 行人碰撞预警报警时间阈值
            /// </summary>
            private int _pCollisionAlarmThresholdTime;
            public int PCollisionAlarmThresholdTime
            {
                get { return _pCollisionAlarmThresholdTime; }
                set { Set(() => PCollisionAlarmThresholdTime, ref _pCollisionAlarmThresholdTime, value); }
            }
            /// <summary>
            /// 行人碰撞预警报警启用速度阈值
            /// </summary>
            private int _pCollisionAlarmEnabledThresholdSpeed;
            public int PCollisionAlarmEnabledThresholdSpeed
            {
                get { return _pCollisionAlarmEnabledThresholdSpeed; }
                set { Set(() => PCollisionAlarmEnabledThresholdSpeed, ref _pCollisionAlarmEnabledThresholdSpeed, value); }
            }

            /// <summary>
            /// 行人碰撞报警录像时间
            /// </summary>
            private int _pCollisionAlarmRecordTimeAfterBefore;
            public int PCollisionAlarmRecordTimeAfterBefore
            {
                get { return _pCollisionAlarmRecordTimeAfterBefore; }
                set { Set(() => PCollisionAlarmRecordTimeAfterBefore, ref _pCollisionAlarmRecordTimeAfterBefore, value); }
            }

            /// <summary>
            /// 行人碰撞报警拍照张数
            /// </summary>
            private int _pCollisionAlarmTakePhotoCount;
            public int PCollisionAlarmTakePhotoCount
            {
                get { return _pCollisionAlarmTakePhotoCount; }
                set { Set(() => PCollisionAlarmTakePhotoCount, ref _pCollisionAlarmTakePhotoCount, value); }
            }

            /// <summary>
            /// 行人碰撞报警拍照时间间隔
            /// </summary>
            private int _pCollisionAlarmTakePhotoTimeInterval;
            public int PCollisionAlarmTakePhotoTimeInterval
            {
                get { return _pCollisionAlarmTakePhotoTimeInterval; }
                set { Set(() => PCollisionAlarmTakePhotoTimeInterval, ref _pCollisionAlarmTakePhotoTimeInterval, value); }
            }



            /// <summary>
            /// 车间距监控预警报警阈值
            /// </summary>
            private int _vdMonitorAlarmThresholdDistance;
            /// <summary>
            /// Starts at 10; this property keeps the VDMonitor prefix while the three that follow
            /// use VDTCMonitor, though all four belong to the vehicle-distance block by their
            /// descriptions.
            /// </summary>
            public int VDMonitorAlarmThresholdDistance
            {
                get { return _vdMonitorAlarmThresholdDistance; }
                set { Set(() => VDMonitorAlarmThresholdDistance, ref _vdMonitorAlarmThresholdDistance, value); }
            }

            /// <summary>
            /// 车间距监控报警录像时间
            /// </summary>
            private int _vdtcMonitorAlarmRecordTimeAfterBefore;
            public int VDTCMonitorAlarmRecordTimeAfterBefore
            {
                get { return _vdtcMonitorAlarmRecordTimeAfterBefore; }
                set { Set(() => VDTCMonitorAlarmRecordTimeAfterBefore, ref _vdtcMonitorAlarmRecordTimeAfterBefore, value); }
            }

            /// <summary>
            /// 车间距监控报警拍照张数
            /// </summary>
            private int _vdtcMonitorAlarmTakePhotoCount;
            public int VDTCMonitorAlarmTakePhotoCount
            {
                get { return _vdtcMonitorAlarmTakePhotoCount; }
                set { Set(() => VDTCMonitorAlarmTakePhotoCount, ref _vdtcMonitorAlarmTakePhotoCount, value); }
            }

            /// <summary>
            /// 车间距监控报警拍照时间间隔
            /// </summary>
            private int _vDTCMonitorAlarmTakePhotoTimeInterval;
            public int VDTCMonitorAlarmTakePhotoTimeInterval
            {
                get { return _vDTCMonitorAlarmTakePhotoTimeInterval; }
                set { Set(() => VDTCMonitorAlarmTakePhotoTimeInterval, ref _vDTCMonitorAlarmTakePhotoTimeInterval, value); }
            }



            /// <summary>
            /// 车道线识别违规拍照张数
            /// </summary>
            private int _laneMarkIdTakePhotoCount;
            public int LaneMarkIDTakePhotoCount
            {
                get { return _laneMarkIdTakePhotoCount; }
                set { Set(() => LaneMarkIDTakePhotoCount, ref _laneMarkIdTakePhotoCount, value); }
            }

            /// <summary>
            /// 车道线识别违规拍照时间间隔
            /// </summary>
            private int _laneMarkIdTakePhotoTimeInterval;
            public int LaneMarkIDTakePhotoTimeInterval
            {
                get { return _laneMarkIdTakePhotoTimeInterval; }
                set { Set(() => LaneMarkIDTakePhotoTimeInterval, ref _laneMarkIdTakePhotoTimeInterval, value); }
            }

            #region 

            /// <summary>
            /// This and the eleven properties after it have no description and no constructor
            /// default, so each starts at 0. Their names start with a lower-case letter and the Set
            /// lambda passes them as spelled, so any binding path must use that exact casing.
            /// </summary>
            private int _lOAAUMainStream;
            public int lOAAUMainStream
            {
                get { return _lOAAUMainStream; }
                set { Set(() => lOAAUMainStream, ref _lOAAUMainStream, value); }
            }

            private int _lOAAUSubStream;
            public int lOAAUSubStream
            {
                get { return _lOAAUSubStream; }
                set { Set(() => lOAAUSubStream, ref _lOAAUSubStream, value); }
            }
            private int _lOAAUCaptureChn;
            public int lOAAUCaptureChn
            {
                get { return _lOAAUCaptureChn; }
                set { Set(() => lOAAUCaptureChn, ref _lOAAUCaptureChn, value); }
            }


            /// <summary>
            /// Second MainStream, SubStream and CaptureChn trio, under the fCAAU prefix; like the
            /// first it starts at 0.
            /// </summary>
            private int _fCAAUMainStream;
            public int fCAAUMainStream
            {
                get { return _fCAAUMainStream; }
                set { Set(() => fCAAUMainStream, ref _fCAAUMainStream, value); }
            }

            private int _fCAAUSubStream;
            public int fCAAUSubStream
            {
                get { return _fCAAUSubStream; }
                set { Set(() => fCAAUSubStream, ref _fCAAUSubStream, value); }
            }

            private int _fCAAUCaptureChn;
            public int fCAAUCaptureChn
            {
                get { return _fCAAUCaptureChn; }
                set { Set(() => fCAAUCaptureChn, ref _fCAAUCaptureChn, value); }
            }

            /// <summary>
            /// Third trio, under the pCAAU prefix, also starting at 0.
            /// </summary>
            private int _pCAAUMainStream;
            public int pCAAUMainStream
            {
                get { return _pCAAUMainStream; }
                set { Set(() => pCAAUMainStream, ref _pCAAUMainStream, value); }
            }
            private int _pCAAUSubStream;
            public int pCAAUSubStream
            {
                get { return _pCAAUSubStream; }
                set { Set(() => pCAAUSubStream, ref _pCAAUSubStream, value); }
            }

            private int _pCAAUCaptureChn;
            public int pCAAUCaptureChn
            {
                get { return _pCAAUCaptureChn; }
                set { Set(() => pCAAUCaptureChn, ref _pCAAUCaptureChn, value); }
            }

            /// <summary>
            /// Fourth and last trio, under the vDTCMAAU prefix, also starting at 0.
            /// </summary>
            private int _vDTCMAAUMainStream;
            public int vDTCMAAUMainStream
            {
                get { return _vDTCMAAUMainStream; }
                set { Set(() => vDTCMAAUMainStream, ref _vDTCMAAUMainStream, value); }
            }

            private int _vDTCMAAUSubStream;
            public int vDTCMAAUSubStream
            {
                get { return _vDTCMAAUSubStream; }
                set { Set(() => vDTCMAAUSubStream, ref _vDTCMAAUSubStream, value); }
            }

            private int _vDTCMAAUCaptureChn;
            public int vDTCMAAUCaptureChn
            {
                get { return _vDTCMAAUCaptureChn; }
                set { Set(() => vDTCMAAUCaptureChn, ref _vDTCMAAUCaptureChn, value); }
            }

            #endregion

            #endregion
        }
    }
