/*
 * Holds the editable thresholds for a set of JT/T 808 driving-behaviour alarms as bindable integer
 * properties, with no logic of its own. Each property uses the same pattern: a private int backing
 * field, and a setter that goes through the inherited SetProperty and passes the property name as
 * a string, so views bound to the model can follow changes. The first region pairs a time
 * threshold with a gravity-force threshold for quick acceleration, deceleration and turning. The
 * second region gives each of four engine-state alarms a time threshold, a vehicle-speed threshold
 * and an engine-speed threshold.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Data;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// Derives from ObservableBase only to use SetProperty. With no constructor, every threshold
    /// starts at zero. The model checks no units or ranges, so the code that fills it or reads it
    /// must apply them.
    /// </summary>
    public class JtChuanIntenseDrivingModel : ObservableBase
    {
        private int _alarmEnabled;
        /// <summary>
        /// An int, not a bool. The model never limits or reads its value, so whatever encoding the
        /// caller stores passes through unchanged.
        /// </summary>
        public int AlarmEnabled
        {
            get { return _alarmEnabled; }
            // The third argument must spell the property name exactly. If the property is renamed
            // and this literal is not, change notifications carry the old name. The same rule
            // holds for every setter below.
            set { SetProperty(ref _alarmEnabled, value, "AlarmEnabled"); }
        }

        #region JTT/T 808-2011 紧急加、减、转弯报警

        private int _quickAccAlarmThresholdTime;
        /// <summary>
        /// Quick-acceleration pair of a duration threshold and a gravity-force threshold. The
        /// deceleration and turning pairs below copy this shape, so a change to one pair normally
        /// belongs in all three.
        /// </summary>
        public int QuickAccAlarmThresholdTime
        {
            get { return _quickAccAlarmThresholdTime; }
            set { SetProperty(ref _quickAccAlarmThresholdTime, value, "QuickAccAlarmThresholdTime"); }
        }


        private int _quickAccGravityForceThreshold;
        public int QuickAccGravityForceThreshold
        {
            get { return _quickAccGravityForceThreshold; }
            set { SetProperty(ref _quickAccGravityForceThreshold, value, "QuickAccGravityForceThreshold"); }
        }


        private int _quickDecAlarmThresholdTime;
        public int QuickDecAlarmThresholdTime
        {
            get { return _quickDecAlarmThresholdTime; }
            set { SetProperty(ref _quickDecAlarmThresholdTime, value, "QuickDecAlarmThresholdTime"); }
        }


        private int _quickDecGravityForceThreshold;
        public int QuickDecGravityForceThreshold
        {
            get { return _quickDecGravityForceThreshold; }
            set { SetProperty(ref _quickDecGravityForceThreshold, value, "QuickDecGravityForceThreshold"); }
        }


        private int _quickTurnAlarmThresholdTime;
        public int QuickTurnAlarmThresholdTime
        {
            get { return _quickTurnAlarmThresholdTime; }
            set { SetProperty(ref _quickTurnAlarmThresholdTime, value, "QuickTurnAlarmThresholdTime"); }
        }


        private int _quickTurnGravityForceThreshold;
        public int QuickTurnGravityForceThreshold
        {
            get { return _quickTurnGravityForceThreshold; }
            set { SetProperty(ref _quickTurnGravityForceThreshold, value, "QuickTurnGravityForceThreshold"); }
        }





        #endregion


        #region JTT/T 808-2011 怠速、异常熄火、空机滑行、超转超速报警


        private int _idleAlarmThresholdTime;
        /// <summary>
        /// Idle group of time, vehicle-speed and engine-speed thresholds. The abnormal-stall,
        /// neutral-gear and over-rotation groups below repeat this three-field layout with the same
        /// name suffixes.
        /// </summary>
        public int IdleAlarmThresholdTime
        {
            get { return _idleAlarmThresholdTime; }
            set { SetProperty(ref _idleAlarmThresholdTime, value, "IdleAlarmThresholdTime"); }
        }


        private int _idleAlarmThresholdSpeed;
        /// <summary>
        /// Speed and EngineSpeed are separate fields with similar names. Mixing them up when
        /// mapping values in or out would quietly swap the two thresholds.
        /// </summary>
        public int IdleAlarmThresholdSpeed
        {
            get { return _idleAlarmThresholdSpeed; }
            set { SetProperty(ref _idleAlarmThresholdSpeed, value, "IdleAlarmThresholdSpeed"); }
        }

        private int _idleAlarmThresholdEngineSpeed;
        public int IdleAlarmThresholdEngineSpeed
        {
            get { return _idleAlarmThresholdEngineSpeed; }
            set { SetProperty(ref _idleAlarmThresholdEngineSpeed, value, "IdleAlarmThresholdEngineSpeed"); }
        }



        private int _abnormalStalledAlarmThresholdTime;
        public int AbnormalStalledAlarmThresholdTime
        {
            get { return _abnormalStalledAlarmThresholdTime; }
            set { SetProperty(ref _abnormalStalledAlarmThresholdTime, value, "AbnormalStalledAlarmThresholdTime"); }
        }


        private int _abnormalStalledAlarmThresholdSpeed;
        public int AbnormalStalledAlarmThresholdSpeed
        {
            get { return _abnormalStalledAlarmThresholdSpeed; }
            set { SetProperty(ref _abnormalStalledAlarmThresholdSpeed, value, "AbnormalStalledAlarmThresholdSpeed"); }
        }

        private int _abnormalStalledAlarmThresholdEngineSpeed;
        public int AbnormalStalledAlarmThresholdEngineSpeed
        {
            get { return _abnormalStalledAlarmThresholdEngineSpeed; }
            set { SetProperty(ref _abnormalStalledAlarmThresholdEngineSpeed, value, "AbnormalStalledAlarmThresholdEngineSpeed"); }
        }



        private int _neutralGearAlarmThresholdTime;
        public int NeutralGearAlarmThresholdTime
        {
            get { return _neutralGearAlarmThresholdTime; }
            set { SetProperty(ref _neutralGearAlarmThresholdTime, value, "NeutralGearAlarmThresholdTime"); }
        }


        private int _neutralGearAlarmThresholdSpeed;
        public int NeutralGearAlarmThresholdSpeed
        {
            get { return _neutralGearAlarmThresholdSpeed; }
            set { SetProperty(ref _neutralGearAlarmThresholdSpeed, value, "NeutralGearAlarmThresholdSpeed"); }
        }

        private int _neutralGearAlarmThresholdEngineSpeed;
        public int NeutralGearAlarmThresholdEngineSpeed
        {
            get { return _neutralGearAlarmThresholdEngineSpeed; }
            set { SetProperty(ref _neutralGearAlarmThresholdEngineSpeed, value, "NeutralGearAlarmThresholdEngineSpeed"); }
        }



        private int _engineOverRotationAlarmThresholdTime;
        /// <summary>
        /// Over-rotation triple, which closes the second region. As with the other groups, its
        /// three values are stored independently, and the model does not check that they agree with
        /// each other.
        /// </summary>
        public int EngineOverRotationAlarmThresholdTime
        {
            get { return _engineOverRotationAlarmThresholdTime; }
            set { SetProperty(ref _engineOverRotationAlarmThresholdTime, value, "EngineOverRotationAlarmThresholdTime"); }
        }


        private int _engineOverRotationAlarmThresholdSpeed;
        public int EngineOverRotationAlarmThresholdSpeed
        {
            get { return _engineOverRotationAlarmThresholdSpeed; }
            set { SetProperty(ref _engineOverRotationAlarmThresholdSpeed, value, "EngineOverRotationAlarmThresholdSpeed"); }
        }

        private int _engineOverRotationAlarmThresholdEngineSpeed;
        public int EngineOverRotationAlarmThresholdEngineSpeed
        {
            get { return _engineOverRotationAlarmThresholdEngineSpeed; }
            set { SetProperty(ref _engineOverRotationAlarmThresholdEngineSpeed, value, "EngineOverRotationAlarmThresholdEngineSpeed"); }
        }

        #endregion
    }
}
