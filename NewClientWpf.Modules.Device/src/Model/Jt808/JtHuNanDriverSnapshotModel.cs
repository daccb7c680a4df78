/*
 * Holds snapshot settings for four triggers, Acc, Card, Time and LeaveBack, each with an enable
 * value, a minimum speed and a speed keep time, plus an interval that only the Time trigger has.
 * Every property reads its private field and writes through the base class's Set helper, so there
 * is no logic here beyond storing values. No constructor sets defaults, so all thirteen values
 * begin at 0.
 */
namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// Uses the same observable base and setter pattern as the other Jt808 models here, so adding a
    /// setting takes a field plus a property whose lambda names that same property.
    /// </summary>
    public class JtHuNanDriverSnapshotModel : NewClientWpf.Infrastructure.ObservableBase
    {
        /// <summary>
        /// Fields are grouped by trigger, while the properties below run Acc, Card, Time, then
        /// LeaveBack; the order differs, but each property still reads and writes only its own
        /// field.
        /// </summary>
        private int _accSnapshotEnable;

        private int _accSnapshotMinSpeed;

        private int _accSnapshotSpeedKeepTime;

        private int _cardSnapshotEnable;

        private int _cardSnapshotMinSpeed;

        private int _cardSnapshotSpeedKeepTime;

        private int _leaveBackSnapshotEnable;

        private int _leaveBackSnapshotMinSpeed;

        private int _leaveBackSnapshotSpeedKeepTime;

        private int _timeSnapshotEnable;

        private int _timeSnapshotMinSpeed;

        private int _timeSnapshotSpeedKeepTime;

        private int _timeSnapshotInterval;

        /// <summary>
        /// Enable, MinSpeed and SpeedKeepTime form one trio per trigger; values are stored exactly
        /// as given, so zero or negative numbers pass through unchanged.
        /// </summary>
        public int AccSnapshotEnable
        {
            get
            {
                return this._accSnapshotEnable;
            }
            set
            {
                // If this lambda named a different property than the one being set, the helper
                // would get the wrong name while still writing this field, so copied setters must
                // have both parts changed together.
                base.Set<int>(() => this.AccSnapshotEnable, ref this._accSnapshotEnable, value, false);
            }
        }

        public int AccSnapshotMinSpeed
        {
            get
            {
                return this._accSnapshotMinSpeed;
            }
            set
            {
                base.Set<int>(() => this.AccSnapshotMinSpeed, ref this._accSnapshotMinSpeed, value, false);
            }
        }

        public int AccSnapshotSpeedKeepTime
        {
            get
            {
                return this._accSnapshotSpeedKeepTime;
            }
            set
            {
                base.Set<int>(() => this.AccSnapshotSpeedKeepTime, ref this._accSnapshotSpeedKeepTime, value, false);
            }
        }

        public int CardSnapshotEnable
        {
            get
            {
                return this._cardSnapshotEnable;
            }
            set
            {
                base.Set<int>(() => this.CardSnapshotEnable, ref this._cardSnapshotEnable, value, false);
            }
        }

        public int CardSnapshotMinSpeed
        {
            get
            {
                return this._cardSnapshotMinSpeed;
            }
            set
            {
                base.Set<int>(() => this.CardSnapshotMinSpeed, ref this._cardSnapshotMinSpeed, value, false);
            }
        }

        public int CardSnapshotSpeedKeepTime
        {
            get
            {
                return this._cardSnapshotSpeedKeepTime;
            }
            set
            {
                base.Set<int>(() => this.CardSnapshotSpeedKeepTime, ref this._cardSnapshotSpeedKeepTime, value, false);
            }
        }

        /// <summary>
        /// The Time group has four properties rather than three; TimeSnapshotInterval follows its
        /// trio and has no counterpart in the other groups.
        /// </summary>
        public int TimeSnapshotEnable
        {
            get
            {
                return this._timeSnapshotEnable;
            }
            set
            {
                base.Set<int>(() => this.TimeSnapshotEnable, ref this._timeSnapshotEnable, value, false);
            }
        }

        public int TimeSnapshotMinSpeed
        {
            get
            {
                return this._timeSnapshotMinSpeed;
            }
            set
            {
                base.Set<int>(() => this.TimeSnapshotMinSpeed, ref this._timeSnapshotMinSpeed, value, false);
            }
        }

        public int TimeSnapshotSpeedKeepTime
        {
            get
            {
                return this._timeSnapshotSpeedKeepTime;
            }
            set
            {
                base.Set<int>(() => this.TimeSnapshotSpeedKeepTime, ref this._timeSnapshotSpeedKeepTime, value, false);
            }
        }

        /// <summary>
        /// Code that handles the four triggers alike must treat this extra value separately, since
        /// the Acc, Card and LeaveBack groups have nothing to match it.
        /// </summary>
        public int TimeSnapshotInterval
        {
            get
            {
                return this._timeSnapshotInterval;
            }
            set
            {
                base.Set<int>(() => this.TimeSnapshotInterval, ref this._timeSnapshotInterval, value, false);
            }
        }

        /// <summary>
        /// The LeaveBack trio is declared last, although its fields sit between Card and Time;
        /// moving either has no effect on behavior.
        /// </summary>
        public int LeaveBackSnapshotEnable
        {
            get
            {
                return this._leaveBackSnapshotEnable;
            }
            set
            {
                base.Set<int>(() => this.LeaveBackSnapshotEnable, ref this._leaveBackSnapshotEnable, value, false);
            }
        }

        public int LeaveBackSnapshotMinSpeed
        {
            get
            {
                return this._leaveBackSnapshotMinSpeed;
            }
            set
            {
                base.Set<int>(() => this.LeaveBackSnapshotMinSpeed, ref this._leaveBackSnapshotMinSpeed, value, false);
            }
        }

        public int LeaveBackSnapshotSpeedKeepTime
        {
            get
            {
                return this._leaveBackSnapshotSpeedKeepTime;
            }
            set
            {
                base.Set<int>(() => this.LeaveBackSnapshotSpeedKeepTime, ref this._leaveBackSnapshotSpeedKeepTime, value, false);
            }
        }
    }
}
