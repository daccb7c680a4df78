/*
 * Holds one set of integer settings for a device, grouped by alarm kind, as bindable state for a
 * UI. Each property pairs a private int field with a getter that returns it and a setter that
 * passes the property, the field by reference and the new value to the inherited Set. Storing the
 * value and any change notification are left to ObservableBase. No property reads or writes
 * another one, so the values can be assigned in any order and there is no derived state to keep in
 * step. Nothing here checks ranges: zero, negative or very large values are kept as given.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// Every property is an int, so a new instance starts with all twenty-three values at 0 until a
    /// caller assigns them.
    /// </summary>
    public class JtVehicleStatusModel:ObservableBase
    {
        /// <summary>
        /// The first four values stand alone; the groups after them repeat a pattern of record
        /// time, photo count and photo interval for each alarm kind.
        /// </summary>
        private int _alarmJudgeThresholdSpeed;
        public int AlarmJudgeThresholdSpeed
        {
            get { return _alarmJudgeThresholdSpeed; }
            // The lambda must name the property it sits in, because it is what tells Set which
            // property is being set, and a block copied without renaming it would report the wrong
            // name. The setter never assigns the field itself, so storing the value depends on Set
            // writing through the ref.
            set { Set(()=>AlarmJudgeThresholdSpeed,ref _alarmJudgeThresholdSpeed,value); }
        }
        private int _alarmPromptVolume;
        public int AlarmPromptVolume
        {
            get { return _alarmPromptVolume; }
            set { Set(()=>AlarmPromptVolume,ref _alarmPromptVolume,value); }
        }
        private int _takePhotoResolution;
        public int TakePhotoResolution
        {
            get { return _takePhotoResolution; }
            set { Set(()=>TakePhotoResolution,ref _takePhotoResolution,value); }
        }
        private int _videoRecordResolution;
        public int VideoRecordResolution
        {
            get { return _videoRecordResolution; }
            set { Set(()=>VideoRecordResolution,ref _videoRecordResolution,value); }
        }
        /// <summary>
        /// Only this group has three threshold times besides its record and photo settings; they
        /// are separate fields and the class keeps no order between them, so any ordering of the
        /// three values is accepted.
        /// </summary>
        private int _fCollisionAlarmWarningThresholdTime;
        public int FCollisionAlarmWarningThresholdTime
        {
            get { return _fCollisionAlarmWarningThresholdTime; }
            set { Set(()=>FCollisionAlarmWarningThresholdTime,ref _fCollisionAlarmWarningThresholdTime,value);  }
        }
        private int _fCollisionWarningThresholdTime;
        public int FCollisionWarningThresholdTime
        {
            get { return _fCollisionWarningThresholdTime; }
            set { Set(()=>FCollisionWarningThresholdTime,ref _fCollisionWarningThresholdTime,value); }
        }
        private int _fCollisionAlarmThresholdTime;
        public int FCollisionAlarmThresholdTime
        {
            get { return _fCollisionAlarmThresholdTime; }
            set { Set(()=>FCollisionAlarmThresholdTime,ref _fCollisionAlarmThresholdTime,value); }
        }
        private int _fCollisionAlarmRecordTimeAfterBefore;
        public int FCollisionAlarmRecordTimeAfterBefore
        {
            get { return _fCollisionAlarmRecordTimeAfterBefore; }
            set { Set(()=>FCollisionAlarmRecordTimeAfterBefore,ref _fCollisionAlarmRecordTimeAfterBefore,value); }
        }
        /// <summary>
        /// Photo count and photo interval are stored independently, so a count of 0 with a nonzero
        /// interval, or the reverse, is kept as is.
        /// </summary>
        private int _fCollisionAlarmTakePhotoCount;
        public int FCollisionAlarmTakePhotoCount
        {
            get { return _fCollisionAlarmTakePhotoCount; }
            set { Set(()=>FCollisionAlarmTakePhotoCount,ref _fCollisionAlarmTakePhotoCount,value); }
        }
        private int _fCollisionAlarmTakePhotoTimeInterval;
        public int FCollisionAlarmTakePhotoTimeInterval
        {
            get { return _fCollisionAlarmTakePhotoTimeInterval; }
            set { Set(()=>FCollisionAlarmTakePhotoTimeInterval,ref _fCollisionAlarmTakePhotoTimeInterval,value); }
        }

        /// <summary>
        /// The LanesOffset group adds one speed threshold ahead of the same record time, photo
        /// count and photo interval.
        /// </summary>
        private int _lanesOffsetAlarmWarningThresholdSpeed;
        public int LanesOffsetAlarmWarningThresholdSpeed
        {
            get { return _lanesOffsetAlarmWarningThresholdSpeed; }
            set { Set(()=>LanesOffsetAlarmWarningThresholdSpeed,ref _lanesOffsetAlarmWarningThresholdSpeed,value); }
        }
        
        private int _lanesOffsetAlarmRecordTimeAfterBefore;
        public int LanesOffsetAlarmRecordTimeAfterBefore
        {
            get { return _lanesOffsetAlarmRecordTimeAfterBefore; }
            set { Set(()=>LanesOffsetAlarmRecordTimeAfterBefore,ref _lanesOffsetAlarmRecordTimeAfterBefore,value); }
        }
        private int _lanesOffsetAlarmTakePhotoCount;
        public int LanesOffsetAlarmTakePhotoCount
        {
            get { return _lanesOffsetAlarmTakePhotoCount; }
            set { Set(()=>LanesOffsetAlarmTakePhotoCount,ref _lanesOffsetAlarmTakePhotoCount,value); }
        }
        private int _lanesOffsetAlarmTakePhotoTimeInterval;
        public int LanesOffsetAlarmTakePhotoTimeInterval
        {
            get { return _lanesOffsetAlarmTakePhotoTimeInterval; }
            set { Set(()=>LanesOffsetAlarmTakePhotoTimeInterval,ref _lanesOffsetAlarmTakePhotoTimeInterval,value); }
        }

        /// <summary>
        /// The OverSpeed group has only the shared triple of record time, photo count and photo
        /// interval.
        /// </summary>
        private int _overSpeedAlarmRecordTimeAfterBefore;
        public int OverSpeedAlarmRecordTimeAfterBefore
        {
            get { return _overSpeedAlarmRecordTimeAfterBefore; }
            set { Set(()=>OverSpeedAlarmRecordTimeAfterBefore,ref _overSpeedAlarmRecordTimeAfterBefore,value); }
        }
        private int _overSpeedAlarmTakePhotoCount;
        public int OverSpeedAlarmTakePhotoCount
        {
            get { return _overSpeedAlarmTakePhotoCount; }
            set { Set(()=>OverSpeedAlarmTakePhotoCount,ref _overSpeedAlarmTakePhotoCount,value); }
        }
        private int _overSpeedAlarmTakePhotoTimeInterval;
        public int OverSpeedAlarmTakePhotoTimeInterval
        {
            get { return _overSpeedAlarmTakePhotoTimeInterval; }
            set { Set(()=>OverSpeedAlarmTakePhotoTimeInterval,ref _overSpeedAlarmTakePhotoTimeInterval,value); }
        }
        
        /// <summary>
        /// LineOffset and LanesOffset are distinct groups with their own fields, so setting one
        /// never touches the other.
        /// </summary>
        private int _lineOffsetAlarmRecordTimeAfterBefore;
        public int LineOffsetAlarmRecordTimeAfterBefore
        {
            get { return _lineOffsetAlarmRecordTimeAfterBefore; }
            set { Set(()=>LineOffsetAlarmRecordTimeAfterBefore,ref _lineOffsetAlarmRecordTimeAfterBefore,value); }
        }
        private int _lineOffsetAlarmTakePhotoCount;
        public int LineOffsetAlarmTakePhotoCount
        {
            get { return _lineOffsetAlarmTakePhotoCount; }
            set { Set(()=>LineOffsetAlarmTakePhotoCount,ref _lineOffsetAlarmTakePhotoCount,value); }
        }
        private int _lineOffsetAlarmTakePhotoTimeInterval;
        public int LineOffsetAlarmTakePhotoTimeInterval
        {
            get { return _lineOffsetAlarmTakePhotoTimeInterval; }
            set { Set(()=>LineOffsetAlarmTakePhotoTimeInterval,ref _lineOffsetAlarmTakePhotoTimeInterval,value); }
        }

        /// <summary>
        /// The NoDrivingArea group follows the same triple shape as the groups above it.
        /// </summary>
        private int _noDrivingAreaAlarmRecordTimeAfterBefore;
        public int NoDrivingAreaAlarmRecordTimeAfterBefore
        {
            get { return _noDrivingAreaAlarmRecordTimeAfterBefore; }
            set { Set(()=>NoDrivingAreaAlarmRecordTimeAfterBefore,ref _noDrivingAreaAlarmRecordTimeAfterBefore,value); }
        }
        private int _noDrivingAreaAlarmTakePhotoCount;
        public int NoDrivingAreaAlarmTakePhotoCount
        {
            get { return _noDrivingAreaAlarmTakePhotoCount; }
            set { Set(()=>NoDrivingAreaAlarmTakePhotoCount,ref _noDrivingAreaAlarmTakePhotoCount,value); }
        }
        
        /// <summary>
        /// Like every other setting, this holds whatever int it is given, with no check on unit or
        /// range.
        /// </summary>
        private int _noDrivingAreaAlarmTakePhotoTimeInterval;
        public int NoDrivingAreaAlarmTakePhotoTimeInterval
        {
            get { return _noDrivingAreaAlarmTakePhotoTimeInterval; }
            set { Set(()=>NoDrivingAreaAlarmTakePhotoTimeInterval,ref _noDrivingAreaAlarmTakePhotoTimeInterval,value); }
        }
    }
}
