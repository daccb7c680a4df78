/*
 * Describes when a device wakes up or is kept awake. It has six trigger flags, seven weekday flags
 * and four time intervals. The constructor builds the four intervals and numbers them 1 to 4, so
 * Time1 to Time4 are never null on a new model. Each Jt1076TimeIntervalModel starts with its start
 * and end both set to midnight of the day it was created. Values go through the inherited Set
 * helper, except for the Time slots, which are plain auto-properties.
 */
using NewClientWpf.Infrastructure;
using System;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class Jt1076SleepAndWakeUpModel : ObservableBase
    {
        #region 唤醒、休眠条件

        /// <summary>
        /// The first three flags are generic triggers (alarm, schedule, manual). The next three are
        /// vehicle-specific triggers. All six are independent, so any combination can be set.
        /// </summary>
        private bool _byAlarm;
        /// <summary>
        /// 报警自动唤醒/介入
        /// </summary>
        public bool ByAlarm
        {
            get { return _byAlarm; }
            set { Set(() => ByAlarm, ref _byAlarm, value); }
        }

        private bool _byPlan;
        /// <summary>
        /// 定时唤醒
        /// </summary>
        public bool ByPlan
        {
            get { return _byPlan; }
            set { Set(() => ByPlan, ref _byPlan, value); }
        }

        private bool _byHand;
        /// <summary>
        /// 手动唤醒
        /// </summary>
        public bool ByHand
        {
            get { return _byHand; }
            set { Set(() => ByHand, ref _byHand, value); }
        }

        private bool _emergence;
        /// <summary>
        /// 汽车紧急自动报警唤醒/介入
        /// </summary>
        public bool Emergence
        {
            get { return _emergence; }
            set { Set(() => Emergence, ref _emergence, value); }
        }

        private bool _collision;
        /// <summary>
        /// 汽车碰撞报警唤醒/介入
        /// </summary>
        public bool Collision
        {
            get { return _collision; }
            set { Set(() => Collision, ref _collision, value); }
        }

        private bool _doorOpen;
        /// <summary>
        /// 汽车开门唤醒/介入
        /// </summary>
        public bool DoorOpen
        {
            get { return _doorOpen; }
            set { Set(() => DoorOpen, ref _doorOpen, value); }
        }

        /// <summary>
        /// One flag per weekday, Monday through Sunday, all independent and defaulting to false.
        /// </summary>
        private bool _monday;
        /// <summary>
        /// 周一
        /// </summary>
        public bool Monday
        {
            get { return _monday; }
            set { Set(() => Monday, ref _monday, value); }
        }

        private bool _tuesday;
        /// <summary>
        /// 周二
        /// </summary>
        public bool Tuesday
        {
            get { return _tuesday; }
            set { Set(() => Tuesday, ref _tuesday, value); }
        }

        private bool _wednesday;
        /// <summary>
        /// 周三
        /// </summary>
        public bool Wednesday
        {
            get { return _wednesday; }
            set { Set(() => Wednesday, ref _wednesday, value); }
        }

        private bool _thursday;
        /// <summary>
        /// 周四
        /// </summary>
        public bool ThursDay
        {
            get { return _thursday; }
            set { Set(() => ThursDay, ref _thursday, value); }
        }

        private bool _friday;
        /// <summary>
        /// 周五
        /// </summary>
        public bool Friday
        {
            get { return _friday; }
            set { Set(() => Friday, ref _friday, value); }
        }

        private bool _saturday;
        /// <summary>
        /// 周六
        /// </summary>
        public bool Saturday
        {
            get { return _saturday; }
            set { Set(() => Saturday, ref _saturday, value); }
        }

        private bool _sunday;
        /// <summary>
        /// 周日
        /// </summary>
        public bool Sunday
        {
            get { return _sunday; }
            set { Set(() => Sunday, ref _sunday, value); }
        }

        /// <summary>
        /// Time1 to Time4 bypass Set, so replacing a whole interval object does not go through the
        /// notification helper. Only changes to an interval's own properties do.
        /// </summary>
        public Jt1076TimeIntervalModel Time1 { get; set; }
        public Jt1076TimeIntervalModel Time2 { get; set; }
        public Jt1076TimeIntervalModel Time3 { get; set; }
        public Jt1076TimeIntervalModel Time4 { get; set; }

        public Jt1076SleepAndWakeUpModel()
        {
            // Index is set through the object initializer after the interval's constructor runs,
            // so each interval already has its dates filled in when Index is assigned.
            Time1 = new Jt1076TimeIntervalModel() { Index=1 };
            Time2 = new Jt1076TimeIntervalModel() { Index=2};
            Time3 = new Jt1076TimeIntervalModel() { Index=3};
            Time4 = new Jt1076TimeIntervalModel() { Index=4};
        }

        #endregion
    }

    /// <summary>
    /// One configurable time window, identified by Index, with an int flag and a start and end
    /// DateTime.
    /// </summary>
    public class Jt1076TimeIntervalModel:ObservableBase
    {
        public Jt1076TimeIntervalModel()
        {
            // DateTime.Now.Date keeps today's local date with the time cut to 00:00. An interval
            // created at 14:30 gets a start of 00:00 that day.
            StartTime = DateTime.Now.Date;
            // End is copied from Start, so a new interval has zero length until edited. Nothing
            // here checks that EndTime is at or after StartTime.
            EndTime = StartTime;
        }
        private int _index;
        public int Index
        {
            get { return _index; }
            set { Set(() => Index, ref _index, value); }
        }

        private int _wakeUpFlag;
        /// <summary>
        /// WakeUpFlag starts at 0, and this class places no limit on its range.
        /// </summary>
        public int WakeUpFlag
        {
            get { return _wakeUpFlag; }
            set { Set(() => WakeUpFlag, ref _wakeUpFlag, value); }
        }

        private DateTime _startTime;
        public DateTime StartTime
        {
            get { return _startTime; }
            set { Set(() => StartTime, ref _startTime, value); }
        }


        private DateTime _endTime;
        public DateTime EndTime
        {
            get { return _endTime; }
            set { Set(() => EndTime, ref _endTime, value); }
        }
        
    }
}
