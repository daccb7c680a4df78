/*
 * Extends JtAdasModel with a collision-rollover alarm block and sets defaults for both the
 * inherited ADAS properties and its own five. The base constructor runs before this one, so these
 * assignments replace any values it gave the same properties. Each default shared with
 * JtHuNanAdasModel has the same value there; this class also sets the Barriers and FCLanes blocks
 * and per-alarm LevelSpeed thresholds, which JtHuNanAdasModel does not have.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// 四川交通部adas参数(0x0201/0x0202)
    /// </summary>
    public class JtSiChuanAdasModel: JtAdasModel
    {
        public JtSiChuanAdasModel()
        {
            AlarmJudgeThresholdSpeed = 30;
            AlarmPromptVolume = 6;
            ActiveTakePhotoStrategy = 0;
            ActiveTakePhotoTimeInterval = 60;
            ActiveTakePhotoDistance = 200;
            ActiveTakePhotoCountPerTimes = 3;
            ActiveTakePhotoPerTimeInterval = 2;
            TakePhotoResolution = 1;
            VideoRecordResolution = 1;
            AlarmEnabled = 69631;
            EventEnabled = 3;
            // Barriers starts at 30 for its distance threshold, with the same 50 speed gate and 5,
            // 3, 2 recording and photo trio as the other blocks.
            BarriersAlarmThresholdDistance = 30;
            BarriersAlarmThresholdLevelSpeed = 50;
            BarriersAlarmRecordTimeAfterBefore = 5;
            BarriersAlarmTakePhotoCount = 3;
            BarriersAlarmTakePhotoTimeInterval = 2;
            FCLanesAlarmJudgeTimes = 60;
            FCLanesAlarmJudgeCount = 5;
            FCLanesAlarmThresholdLevelSpeed = 50;
            FCLanesAlarmRecordTimeAfterBefore = 5;
            FCLanesAlarmTakePhotoCount = 3;
            FCLanesAlarmTakePhotoTimeInterval = 2;
            // Every LevelSpeed threshold starts at 50, the same as
            // PCollisionAlarmEnabledThresholdSpeed, while the shared AlarmJudgeThresholdSpeed
            // starts at 30.
            LanesOffsetAlarmThresholdLevelSpeed = 50;
            LanesOffsetAlarmRecordTimeAfterBefore = 5;
            LanesOffsetAlarmTakePhotoCount = 3;
            LanesOffsetAlarmTakePhotoTimeInterval = 2;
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
            VDMonitorAlarmThresholdDistance = 10;
            VDMonitorAlarmThresholdLevelSpeed = 50;
            VDTCMonitorAlarmRecordTimeAfterBefore = 5;
            VDTCMonitorAlarmTakePhotoCount = 3;
            VDTCMonitorAlarmTakePhotoTimeInterval = 2;
            LaneMarkIDTakePhotoCount = 3;
            LaneMarkIDTakePhotoTimeInterval = 2;
            // At the documented 0.10 s per unit, 10 means a 1.0 s threshold; a value entered in
            // seconds would be ten times too small, e.g. 1 would mean 0.1 s.
            CollisionOverturnAlarmThresholdTime = 10;
            CollisionOverturnAlarmThresholdLevelSpeed = 50;
            CollisionOverturnAlarmRecordTimeAfterBefore = 5;
            CollisionOverturnAlarmTakePhotoCount = 3;
            CollisionOverturnAlarmTakePhotoTimeInterval = 2;
        }
        #region 所有属性

        /// <summary>
        /// 碰撞侧翻报警时间阈值  0.10s/bit
        /// </summary>
        private int _collisionOverturnAlarmThresholdTime;
        /// <summary>
        /// Stored in 0.10 s steps, so a value shown in seconds is this divided by 10, and seconds
        /// are multiplied by 10 before assignment: 2.5 s is stored as 25.
        /// </summary>
        public int CollisionOverturnAlarmThresholdTime
        {
            get { return _collisionOverturnAlarmThresholdTime; }
            set { Set(() => CollisionOverturnAlarmThresholdTime, ref _collisionOverturnAlarmThresholdTime, value); }
        }
        /// <summary>
        /// 碰撞侧翻报警启用速度阈值 单位为 km/h
        /// </summary>
        private int _collisionOverturnAlarmThresholdLevelSpeed;
        public int CollisionOverturnAlarmThresholdLevelSpeed
        {
            get { return _collisionOverturnAlarmThresholdLevelSpeed; }
            set { Set(() => CollisionOverturnAlarmThresholdLevelSpeed, ref _collisionOverturnAlarmThresholdLevelSpeed, value); }
        }

        /// <summary>
        /// 碰撞侧翻报警录像时间 单位：秒（s）
        /// </summary>
        private int _collisionOverturnAlarmRecordTimeAfterBefore;
        public int CollisionOverturnAlarmRecordTimeAfterBefore
        {
            get { return _collisionOverturnAlarmRecordTimeAfterBefore; }
            set { Set(() => CollisionOverturnAlarmRecordTimeAfterBefore, ref _collisionOverturnAlarmRecordTimeAfterBefore, value); }
        }

        /// <summary>
        /// 碰撞侧翻报警拍照张数
        /// </summary>
        private int _collisionOverturnAlarmTakePhotoCount;
        public int CollisionOverturnAlarmTakePhotoCount
        {
            get { return _collisionOverturnAlarmTakePhotoCount; }
            set { Set(() => CollisionOverturnAlarmTakePhotoCount, ref _collisionOverturnAlarmTakePhotoCount, value); }
        }

        /// <summary>
        /// 碰撞侧翻报警拍照时间间隔   s
        /// </summary>
        private int _collisionOverturnAlarmTakePhotoTimeInterval;
        /// <summary>
        /// With the defaults the rollover block takes 3 photos 2 s apart, the last 4 s after the
        /// first: (3 - 1) × 2.
        /// </summary>
        public int CollisionOverturnAlarmTakePhotoTimeInterval
        {
            get { return _collisionOverturnAlarmTakePhotoTimeInterval; }
            set { Set(() => CollisionOverturnAlarmTakePhotoTimeInterval, ref _collisionOverturnAlarmTakePhotoTimeInterval, value); }
        }
        #endregion
    }
}
