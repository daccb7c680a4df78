/*
 * Holds the DSM settings as integer properties: alarm and event enables, photo and video
 * resolutions, active photo taking, per-alarm record and photo settings, and a main stream, sub
 * stream and capture channel for each of seven prefixed groups. Each property stores into its own
 * private field through the base class's Set helper. The constructor assigns 26 of the 54 values
 * through their setters; DriveIdentityRecognition, the DriverCameraOffset and noWSB trios and all
 * 21 stream and channel values stay at 0 until set.
 */
namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// Unlike the comparison, snapshot and vehicle-monitor models alongside it, this class has a
    /// constructor, so a fresh instance carries the constructor's values rather than all zeros.
    /// </summary>
    public class JtHuNanDsmModel : NewClientWpf.Infrastructure.ObservableBase
    {
        /// <summary>
        /// Fields are ordered by name, independent of the property order below; each one is read
        /// and written only by its own property.
        /// </summary>
        private int _absentMindeAlarmRecordTimeAfterBefore;

        private int _absentMindeAlarmTakePhotoCount;

        private int _absentMindeAlarmTakePhotoTimeInterval;

        /// <summary>
        /// The five ActiveTakePhoto fields get 3, 200, 2, 0 and 60 from the constructor, in the
        /// field order count per times, distance, per-time interval, strategy, time interval.
        /// </summary>
        private int _activeTakePhotoCountPerTimes;

        private int _activeTakePhotoDistance;

        private int _activeTakePhotoPerTimeInterval;

        private int _activeTakePhotoStrategy;

        private int _activeTakePhotoTimeInterval;

        /// <summary>
        /// The 21 fields ending in MainStream, SubStream or CaptureChn get no constructor value and
        /// read 0 on a new instance.
        /// </summary>
        private int _aDcoaauCaptureChn;

        private int _aDcoaauMainStream;

        private int _aDcoaauSubStream;

        /// <summary>
        /// _alarmEnabled starts at 69631 and _eventEnabled at 3; both are plain ints that this
        /// class only stores and returns.
        /// </summary>
        private int _alarmEnabled;

        private int _alarmJudgeThresholdSpeed;

        private int _alarmPromptVolume;

        private int _aMaauCaptureChn;

        private int _aMaauMainStream;

        private int _aMaauSubStream;

        /// <summary>
        /// This is one of the few fields outside the stream and channel groups that the constructor
        /// leaves at 0.
        /// </summary>
        private int _driveIdentityRecognition;

        private int _driverCameraOffsetRecordTime;

        private int _driverCameraOffsetTakePhotoCount;

        private int _driverCameraOffsetTakePhotoTimeInterval;

        private int _eventEnabled;

        private int _fDaauCaptureChn;

        private int _fDaauMainStream;

        private int _fDaauSubStream;

        private int _noWsbaauCaptureChn;

        private int _noWsbaauMainStream;

        private int _noWsbaauSubStream;

        private int _noWsbRecordTime;

        private int _noWsbTakePhotoCount;

        private int _noWsbTakePhotoTimeInterval;

        private int _pDriveAlarmRecordTimeAfterBefore;

        private int _pDriveAlarmTakePhotoCount;

        private int _pDriveAlarmTakePhotoTimeInterval;

        private int _pDriveAlarmThresholdLevelSpeed;

        private int _phoneAlarmJudgeTimeInterval;

        private int _phoneAlarmRecordTimeAfterBefore;

        private int _phoneAlarmTakePhotoCountForDriverFace;

        private int _phoneAlarmTakePhotoTimeIntervalForDriverFace;

        private int _smokingAauCaptureChn;

        private int _smokingAauMainStream;

        private int _smokingAauSubStream;

        private int _smokingAlarmRecordTimeAfterBefore;

        private int _smokingAlarmTakePhotoCountForDriverFace;

        private int _smokingAlarmTakePhotoTimeIntervalForDriverFace;

        private int _smokingAlarmTimeInterval;

        private int _takePhotoResolution;

        private int _tOaTelAauCaptureChn;

        private int _tOaTelAauMainStream;

        private int _tOaTelAauSubStream;

        private int _unPpaauCaptureChn;

        private int _unPpaauMainStream;

        private int _unPpaauSubStream;

        private int _videoRecordResolution;

        /// <summary>
        /// Starts at 30; PDriveAlarmThresholdLevelSpeed is a separate value starting at 50, and
        /// nothing here checks how the two compare.
        /// </summary>
        public int AlarmJudgeThresholdSpeed
        {
            get
            {
                return this._alarmJudgeThresholdSpeed;
            }
            set
            {
                // Every setter in this class hands the value, the field by reference and the
                // property as an expression to the base Set helper, so the constructor's
                // assignments take the same path as later edits.
                base.Set<int>(() => this.AlarmJudgeThresholdSpeed, ref this._alarmJudgeThresholdSpeed, value, false);
            }
        }

        /// <summary>
        /// Starts at 6; no range is enforced, so any int, negative ones included, is stored as
        /// given.
        /// </summary>
        public int AlarmPromptVolume
        {
            get
            {
                return this._alarmPromptVolume;
            }
            set
            {
                base.Set<int>(() => this.AlarmPromptVolume, ref this._alarmPromptVolume, value, false);
            }
        }

        /// <summary>
        /// The constructor sets this to 0, which is also the int default, so a new instance reads 0
        /// here either way.
        /// </summary>
        public int ActiveTakePhotoStrategy
        {
            get
            {
                return this._activeTakePhotoStrategy;
            }
            set
            {
                base.Set<int>(() => this.ActiveTakePhotoStrategy, ref this._activeTakePhotoStrategy, value, false);
            }
        }

        /// <summary>
        /// Starts at 60, and ActiveTakePhotoDistance starts at 200; this class stores both no
        /// matter what ActiveTakePhotoStrategy holds and ties neither to it.
        /// </summary>
        public int ActiveTakePhotoTimeInterval
        {
            get
            {
                return this._activeTakePhotoTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.ActiveTakePhotoTimeInterval, ref this._activeTakePhotoTimeInterval, value, false);
            }
        }

        public int ActiveTakePhotoDistance
        {
            get
            {
                return this._activeTakePhotoDistance;
            }
            set
            {
                base.Set<int>(() => this.ActiveTakePhotoDistance, ref this._activeTakePhotoDistance, value, false);
            }
        }

        /// <summary>
        /// Starts at 3, paired with ActiveTakePhotoPerTimeInterval at 2; the same 3 and 2 pair is
        /// the default photo count and interval for the PDrive, phone, smoking and AbsentMinde
        /// groups.
        /// </summary>
        public int ActiveTakePhotoCountPerTimes
        {
            get
            {
                return this._activeTakePhotoCountPerTimes;
            }
            set
            {
                base.Set<int>(() => this.ActiveTakePhotoCountPerTimes, ref this._activeTakePhotoCountPerTimes, value, false);
            }
        }

        public int ActiveTakePhotoPerTimeInterval
        {
            get
            {
                return this._activeTakePhotoPerTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.ActiveTakePhotoPerTimeInterval, ref this._activeTakePhotoPerTimeInterval, value, false);
            }
        }

        /// <summary>
        /// TakePhotoResolution and VideoRecordResolution both start at 1 and are stored separately,
        /// so changing one leaves the other as it was.
        /// </summary>
        public int TakePhotoResolution
        {
            get
            {
                return this._takePhotoResolution;
            }
            set
            {
                base.Set<int>(() => this.TakePhotoResolution, ref this._takePhotoResolution, value, false);
            }
        }

        public int VideoRecordResolution
        {
            get
            {
                return this._videoRecordResolution;
            }
            set
            {
                base.Set<int>(() => this.VideoRecordResolution, ref this._videoRecordResolution, value, false);
            }
        }

        /// <summary>
        /// Starts at 69631 and is kept as one int; EventEnabled beside it starts at 3, and the two
        /// are independent.
        /// </summary>
        public int AlarmEnabled
        {
            get
            {
                return this._alarmEnabled;
            }
            set
            {
                base.Set<int>(() => this.AlarmEnabled, ref this._alarmEnabled, value, false);
            }
        }

        public int EventEnabled
        {
            get
            {
                return this._eventEnabled;
            }
            set
            {
                base.Set<int>(() => this.EventEnabled, ref this._eventEnabled, value, false);
            }
        }

        /// <summary>
        /// Starts at 180, and PhoneAlarmJudgeTimeInterval starts at 120; both sit apart from the
        /// smoking and phone record and photo properties declared further down.
        /// </summary>
        public int SmokingAlarmTimeInterval
        {
            get
            {
                return this._smokingAlarmTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.SmokingAlarmTimeInterval, ref this._smokingAlarmTimeInterval, value, false);
            }
        }

        public int PhoneAlarmJudgeTimeInterval
        {
            get
            {
                return this._phoneAlarmJudgeTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.PhoneAlarmJudgeTimeInterval, ref this._phoneAlarmJudgeTimeInterval, value, false);
            }
        }

        /// <summary>
        /// Starts at 50, above AlarmJudgeThresholdSpeed's 30; if either is changed, nothing here
        /// keeps that ordering.
        /// </summary>
        public int PDriveAlarmThresholdLevelSpeed
        {
            get
            {
                return this._pDriveAlarmThresholdLevelSpeed;
            }
            set
            {
                base.Set<int>(() => this.PDriveAlarmThresholdLevelSpeed, ref this._pDriveAlarmThresholdLevelSpeed, value, false);
            }
        }

        /// <summary>
        /// First of a record-time, photo-count and photo-interval trio that repeats for PDrive,
        /// phone, smoking and AbsentMinde; the constructor gives each trio 5, 3 and 2.
        /// </summary>
        public int PDriveAlarmRecordTimeAfterBefore
        {
            get
            {
                return this._pDriveAlarmRecordTimeAfterBefore;
            }
            set
            {
                base.Set<int>(() => this.PDriveAlarmRecordTimeAfterBefore, ref this._pDriveAlarmRecordTimeAfterBefore, value, false);
            }
        }

        public int PDriveAlarmTakePhotoCount
        {
            get
            {
                return this._pDriveAlarmTakePhotoCount;
            }
            set
            {
                base.Set<int>(() => this.PDriveAlarmTakePhotoCount, ref this._pDriveAlarmTakePhotoCount, value, false);
            }
        }

        public int PDriveAlarmTakePhotoTimeInterval
        {
            get
            {
                return this._pDriveAlarmTakePhotoTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.PDriveAlarmTakePhotoTimeInterval, ref this._pDriveAlarmTakePhotoTimeInterval, value, false);
            }
        }

        /// <summary>
        /// The phone trio's photo properties carry a ForDriverFace suffix but are stored exactly
        /// like the PDrive ones; the constructor gives them the same 5, 3 and 2.
        /// </summary>
        public int PhoneAlarmRecordTimeAfterBefore
        {
            get
            {
                return this._phoneAlarmRecordTimeAfterBefore;
            }
            set
            {
                base.Set<int>(() => this.PhoneAlarmRecordTimeAfterBefore, ref this._phoneAlarmRecordTimeAfterBefore, value, false);
            }
        }

        public int PhoneAlarmTakePhotoCountForDriverFace
        {
            get
            {
                return this._phoneAlarmTakePhotoCountForDriverFace;
            }
            set
            {
                base.Set<int>(() => this.PhoneAlarmTakePhotoCountForDriverFace, ref this._phoneAlarmTakePhotoCountForDriverFace, value, false);
            }
        }

        public int PhoneAlarmTakePhotoTimeIntervalForDriverFace
        {
            get
            {
                return this._phoneAlarmTakePhotoTimeIntervalForDriverFace;
            }
            set
            {
                base.Set<int>(() => this.PhoneAlarmTakePhotoTimeIntervalForDriverFace, ref this._phoneAlarmTakePhotoTimeIntervalForDriverFace, value, false);
            }
        }

        /// <summary>
        /// The smoking trio starts at 5, 3 and 2 and is independent of SmokingAlarmTimeInterval and
        /// of the smokingAAU stream group.
        /// </summary>
        public int SmokingAlarmRecordTimeAfterBefore
        {
            get
            {
                return this._smokingAlarmRecordTimeAfterBefore;
            }
            set
            {
                base.Set<int>(() => this.SmokingAlarmRecordTimeAfterBefore, ref this._smokingAlarmRecordTimeAfterBefore, value, false);
            }
        }

        public int SmokingAlarmTakePhotoCountForDriverFace
        {
            get
            {
                return this._smokingAlarmTakePhotoCountForDriverFace;
            }
            set
            {
                base.Set<int>(() => this.SmokingAlarmTakePhotoCountForDriverFace, ref this._smokingAlarmTakePhotoCountForDriverFace, value, false);
            }
        }

        public int SmokingAlarmTakePhotoTimeIntervalForDriverFace
        {
            get
            {
                return this._smokingAlarmTakePhotoTimeIntervalForDriverFace;
            }
            set
            {
                base.Set<int>(() => this.SmokingAlarmTakePhotoTimeIntervalForDriverFace, ref this._smokingAlarmTakePhotoTimeIntervalForDriverFace, value, false);
            }
        }

        /// <summary>
        /// AbsentMinde is the last trio the constructor fills; the DriverCameraOffset and noWSB
        /// trios below have no constructor values.
        /// </summary>
        public int AbsentMindeAlarmRecordTimeAfterBefore
        {
            get
            {
                return this._absentMindeAlarmRecordTimeAfterBefore;
            }
            set
            {
                base.Set<int>(() => this.AbsentMindeAlarmRecordTimeAfterBefore, ref this._absentMindeAlarmRecordTimeAfterBefore, value, false);
            }
        }

        public int AbsentMindeAlarmTakePhotoCount
        {
            get
            {
                return this._absentMindeAlarmTakePhotoCount;
            }
            set
            {
                base.Set<int>(() => this.AbsentMindeAlarmTakePhotoCount, ref this._absentMindeAlarmTakePhotoCount, value, false);
            }
        }

        public int AbsentMindeAlarmTakePhotoTimeInterval
        {
            get
            {
                return this._absentMindeAlarmTakePhotoTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.AbsentMindeAlarmTakePhotoTimeInterval, ref this._absentMindeAlarmTakePhotoTimeInterval, value, false);
            }
        }

        /// <summary>
        /// Unlike the alarm trios above, this record time has no AfterBefore suffix; it and its
        /// count and interval start at 0.
        /// </summary>
        public int DriverCameraOffsetRecordTime
        {
            get
            {
                return this._driverCameraOffsetRecordTime;
            }
            set
            {
                base.Set<int>(() => this.DriverCameraOffsetRecordTime, ref this._driverCameraOffsetRecordTime, value, false);
            }
        }

        public int DriverCameraOffsetTakePhotoCount
        {
            get
            {
                return this._driverCameraOffsetTakePhotoCount;
            }
            set
            {
                base.Set<int>(() => this.DriverCameraOffsetTakePhotoCount, ref this._driverCameraOffsetTakePhotoCount, value, false);
            }
        }

        public int DriverCameraOffsetTakePhotoTimeInterval
        {
            get
            {
                return this._driverCameraOffsetTakePhotoTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.DriverCameraOffsetTakePhotoTimeInterval, ref this._driverCameraOffsetTakePhotoTimeInterval, value, false);
            }
        }

        /// <summary>
        /// The constructor does not assign this property, so it starts at 0.
        /// </summary>
        public int DriveIdentityRecognition
        {
            get
            {
                return this._driveIdentityRecognition;
            }
            set
            {
                base.Set<int>(() => this.DriveIdentityRecognition, ref this._driveIdentityRecognition, value, false);
            }
        }

        /// <summary>
        /// The noWSB properties start with a lowercase letter while their fields use _noWsb; the
        /// lambda must keep the property's exact spelling, because it names the property, not the
        /// field.
        /// </summary>
        public int noWSBRecordTime
        {
            get
            {
                return this._noWsbRecordTime;
            }
            set
            {
                base.Set<int>(() => this.noWSBRecordTime, ref this._noWsbRecordTime, value, false);
            }
        }

        public int noWSBTakePhotoCount
        {
            get
            {
                return this._noWsbTakePhotoCount;
            }
            set
            {
                base.Set<int>(() => this.noWSBTakePhotoCount, ref this._noWsbTakePhotoCount, value, false);
            }
        }

        public int noWSBTakePhotoTimeInterval
        {
            get
            {
                return this._noWsbTakePhotoTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.noWSBTakePhotoTimeInterval, ref this._noWsbTakePhotoTimeInterval, value, false);
            }
        }

        /// <summary>
        /// First of seven main stream, sub stream and capture channel groups, one per prefix; none
        /// has a constructor value, so all 21 read 0 on a new instance.
        /// </summary>
        public int fDAAUMainStream
        {
            get
            {
                return this._fDaauMainStream;
            }
            set
            {
                base.Set<int>(() => this.fDAAUMainStream, ref this._fDaauMainStream, value, false);
            }
        }

        public int fDAAUSubStream
        {
            get
            {
                return this._fDaauSubStream;
            }
            set
            {
                base.Set<int>(() => this.fDAAUSubStream, ref this._fDaauSubStream, value, false);
            }
        }

        public int fDAAUCaptureChn
        {
            get
            {
                return this._fDaauCaptureChn;
            }
            set
            {
                base.Set<int>(() => this.fDAAUCaptureChn, ref this._fDaauCaptureChn, value, false);
            }
        }

        /// <summary>
        /// Property and field casing differ here (tOATelAAU and _tOaTelAau); each getter and setter
        /// pairs them by hand, so a rename must update both sides.
        /// </summary>
        public int tOATelAAUMainStream
        {
            get
            {
                return this._tOaTelAauMainStream;
            }
            set
            {
                base.Set<int>(() => this.tOATelAAUMainStream, ref this._tOaTelAauMainStream, value, false);
            }
        }

        public int tOATelAAUSubStream
        {
            get
            {
                return this._tOaTelAauSubStream;
            }
            set
            {
                base.Set<int>(() => this.tOATelAAUSubStream, ref this._tOaTelAauSubStream, value, false);
            }
        }

        public int tOATelAAUCaptureChn
        {
            get
            {
                return this._tOaTelAauCaptureChn;
            }
            set
            {
                base.Set<int>(() => this.tOATelAAUCaptureChn, ref this._tOaTelAauCaptureChn, value, false);
            }
        }

        /// <summary>
        /// The smokingAAU group is stored apart from the smoking alarm trio and interval above;
        /// changing one leaves the other untouched.
        /// </summary>
        public int smokingAAUMainStream
        {
            get
            {
                return this._smokingAauMainStream;
            }
            set
            {
                base.Set<int>(() => this.smokingAAUMainStream, ref this._smokingAauMainStream, value, false);
            }
        }

        public int smokingAAUSubStream
        {
            get
            {
                return this._smokingAauSubStream;
            }
            set
            {
                base.Set<int>(() => this.smokingAAUSubStream, ref this._smokingAauSubStream, value, false);
            }
        }

        public int smokingAAUCaptureChn
        {
            get
            {
                return this._smokingAauCaptureChn;
            }
            set
            {
                base.Set<int>(() => this.smokingAAUCaptureChn, ref this._smokingAauCaptureChn, value, false);
            }
        }

        /// <summary>
        /// The aMAAU group follows the same three-property shape, with each property writing only
        /// its own field.
        /// </summary>
        public int aMAAUMainStream
        {
            get
            {
                return this._aMaauMainStream;
            }
            set
            {
                base.Set<int>(() => this.aMAAUMainStream, ref this._aMaauMainStream, value, false);
            }
        }

        public int aMAAUSubStream
        {
            get
            {
                return this._aMaauSubStream;
            }
            set
            {
                base.Set<int>(() => this.aMAAUSubStream, ref this._aMaauSubStream, value, false);
            }
        }

        public int aMAAUCaptureChn
        {
            get
            {
                return this._aMaauCaptureChn;
            }
            set
            {
                base.Set<int>(() => this.aMAAUCaptureChn, ref this._aMaauCaptureChn, value, false);
            }
        }

        /// <summary>
        /// The noWSBAAU group is split: its SubStream and CaptureChn are declared here, and its
        /// MainStream is the last property in the class.
        /// </summary>
        public int noWSBAAUSubStream
        {
            get
            {
                return this._noWsbaauSubStream;
            }
            set
            {
                base.Set<int>(() => this.noWSBAAUSubStream, ref this._noWsbaauSubStream, value, false);
            }
        }

        public int noWSBAAUCaptureChn
        {
            get
            {
                return this._noWsbaauCaptureChn;
            }
            set
            {
                base.Set<int>(() => this.noWSBAAUCaptureChn, ref this._noWsbaauCaptureChn, value, false);
            }
        }

        /// <summary>
        /// The aDCOAAU properties map to fields spelled _aDcoaau, so searching by either spelling
        /// finds only one side.
        /// </summary>
        public int aDCOAAUMainStream
        {
            get
            {
                return this._aDcoaauMainStream;
            }
            set
            {
                base.Set<int>(() => this.aDCOAAUMainStream, ref this._aDcoaauMainStream, value, false);
            }
        }

        public int aDCOAAUSubStream
        {
            get
            {
                return this._aDcoaauSubStream;
            }
            set
            {
                base.Set<int>(() => this.aDCOAAUSubStream, ref this._aDcoaauSubStream, value, false);
            }
        }

        public int aDCOAAUCaptureChn
        {
            get
            {
                return this._aDcoaauCaptureChn;
            }
            set
            {
                base.Set<int>(() => this.aDCOAAUCaptureChn, ref this._aDcoaauCaptureChn, value, false);
            }
        }

        /// <summary>
        /// The unPPAAU group maps to fields spelled _unPpaau and, like the other stream groups, has
        /// no default.
        /// </summary>
        public int unPPAAUMainStream
        {
            get
            {
                return this._unPpaauMainStream;
            }
            set
            {
                base.Set<int>(() => this.unPPAAUMainStream, ref this._unPpaauMainStream, value, false);
            }
        }

        public int unPPAAUSubStream
        {
            get
            {
                return this._unPpaauSubStream;
            }
            set
            {
                base.Set<int>(() => this.unPPAAUSubStream, ref this._unPpaauSubStream, value, false);
            }
        }

        public int unPPAAUCaptureChn
        {
            get
            {
                return this._unPpaauCaptureChn;
            }
            set
            {
                base.Set<int>(() => this.unPPAAUCaptureChn, ref this._unPpaauCaptureChn, value, false);
            }
        }

        /// <summary>
        /// Completes the noWSBAAU group begun above, so all three of its values must be looked for
        /// in both places.
        /// </summary>
        public int noWSBAAUMainStream
        {
            get
            {
                return this._noWsbaauMainStream;
            }
            set
            {
                base.Set<int>(() => this.noWSBAAUMainStream, ref this._noWsbaauMainStream, value, false);
            }
        }

        /// <summary>
        /// Assigns through the public properties rather than the fields, so each default goes
        /// through the base Set helper; any property not named here keeps 0.
        /// </summary>
        public JtHuNanDsmModel()
        {
            // The two speed values come first: 30 for AlarmJudgeThresholdSpeed here and 50 for
            // PDriveAlarmThresholdLevelSpeed further down.
            this.AlarmJudgeThresholdSpeed = 30;
            this.AlarmPromptVolume = 6;
            this.ActiveTakePhotoStrategy = 0;
            this.ActiveTakePhotoTimeInterval = 60;
            this.ActiveTakePhotoDistance = 200;
            this.ActiveTakePhotoCountPerTimes = 3;
            this.ActiveTakePhotoPerTimeInterval = 2;
            this.TakePhotoResolution = 1;
            this.VideoRecordResolution = 1;
            // 69631 is stored whole; this class neither splits nor checks it.
            this.AlarmEnabled = 69631;
            this.EventEnabled = 3;
            // From here each alarm kind gets its own interval or speed, then the record and photo
            // trios follow.
            this.SmokingAlarmTimeInterval = 180;
            this.PhoneAlarmJudgeTimeInterval = 120;
            this.PDriveAlarmThresholdLevelSpeed = 50;
            // Each of the four trios below is set to 5, 3 and 2 in record, count, interval order;
            // changing one group's defaults does not affect the others.
            this.PDriveAlarmRecordTimeAfterBefore = 5;
            this.PDriveAlarmTakePhotoCount = 3;
            this.PDriveAlarmTakePhotoTimeInterval = 2;
            this.PhoneAlarmRecordTimeAfterBefore = 5;
            this.PhoneAlarmTakePhotoCountForDriverFace = 3;
            this.PhoneAlarmTakePhotoTimeIntervalForDriverFace = 2;
            this.SmokingAlarmRecordTimeAfterBefore = 5;
            this.SmokingAlarmTakePhotoCountForDriverFace = 3;
            this.SmokingAlarmTakePhotoTimeIntervalForDriverFace = 2;
            this.AbsentMindeAlarmRecordTimeAfterBefore = 5;
            this.AbsentMindeAlarmTakePhotoCount = 3;
            this.AbsentMindeAlarmTakePhotoTimeInterval = 2;
        }
    }
}
