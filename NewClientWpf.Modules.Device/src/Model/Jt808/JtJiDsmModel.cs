/*
 * Holds one set of driver-monitoring alarm settings as 43 integer properties, two of them unsigned
 * masks. Each property is backed by a private field and is written only through the base class Set
 * helper. The constructor seeds 34 of them by assigning through the properties, so those defaults
 * take the same Set path as any later edit. The remaining nine, in the camera occlusion,
 * NoSeatbelt and Infraredblockfailure groups, start at zero. No property checks or clamps its
 * value, so whatever a caller assigns is stored as it is.
 */
using NewClientWpf.Infrastructure;
using System.Runtime.CompilerServices;
namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// Derives from ObservableBase for its generic Set helper, which every setter below calls with
    /// a lambda naming the property, the backing field by reference and the new value.
    /// </summary>
    public class JtJiDsmModel : ObservableBase
    {
        /// <summary>
        /// Seeds defaults through the properties rather than the fields, so each default goes
        /// through Set. Nine properties are never assigned here and keep the int default of 0 until
        /// a caller sets them.
        /// </summary>
        public JtJiDsmModel()
        {
            // The general threshold is seeded 30, apart from the per-alarm ThresholdLevelSpeed
            // values further down, which are seeded 50.
            this.AlarmJudgeThresholdSpeed = 30;
            this.AlarmPromptVolume = 6;
            // Assigning 0 leaves the field at the value it already held, but still goes through
            // Set like the other defaults.
            this.ActiveTakePhotoStrategy = 0;
            // The active photo settings are seeded 60, 200, 3 and 2. The last pair, count 3 and
            // interval 2, recurs in every alarm group below.
            this.ActiveTakePhotoTimeInterval = 60;
            this.ActiveTakePhotoDistance = 200;
            this.ActiveTakePhotoCountPerTimes = 3;
            this.ActiveTakePhotoPerTimeInterval = 2;
            this.TakePhotoResolution = 1;
            this.VideoRecordResolution = 1;
            // 0xFFFFF sets the low 20 bits of the 32-bit mask and leaves the upper 12 clear. A
            // test such as (AlarmEnabled & (1u << n)) != 0 is true for n from 0 to 19 and false
            // for n from 20 to 31.
            this.AlarmEnabled = 0xFFFFF;
            // 3 sets only bits 0 and 1 of the event mask, so (EventEnabled & (1u << 2)) is 0 by
            // default.
            this.EventEnabled = 3;
            // Smoking and phone each have a judge interval seeded 180 and 120, separate from their
            // photo intervals, which are seeded 2 further down.
            this.SmokingAlarmTimeInterval = 180;
            this.PhoneAlarmJudgeTimeInterval = 120;
            // From here each alarm group is seeded with the same four values: threshold speed 50,
            // record time 5, photo count 3 and photo interval 2. The abnormal-drive group also
            // gets IdentityRecognition 1.
            this.PDriveAlarmThresholdLevelSpeed = 50;
            this.PDriveAlarmRecordTimeAfterBefore = 5;
            this.PDriveAlarmTakePhotoCount = 3;
            this.PDriveAlarmTakePhotoTimeInterval = 2;
            this.PhoneAlarmThresholdLevelSpeed = 50;
            this.PhoneAlarmRecordTimeAfterBefore = 5;
            this.PhoneAlarmTakePhotoCountForDriverFace = 3;
            this.PhoneAlarmTakePhotoTimeIntervalForDriverFace = 2;
            this.SmokingAlarmThresholdLevelSpeed = 50;
            this.SmokingAlarmRecordTimeAfterBefore = 5;
            this.SmokingAlarmTakePhotoCountForDriverFace = 3;
            this.SmokingAlarmTakePhotoTimeIntervalForDriverFace = 2;
            this.AbsentMindeAlarmThresholdLevelSpeed = 50;
            this.AbsentMindeAlarmRecordTimeAfterBefore = 5;
            this.AbsentMindeAlarmTakePhotoCount = 3;
            this.AbsentMindeAlarmTakePhotoTimeInterval = 2;
            this.AbnormalDriveThresholdLevelSpeed = 50;
            this.AbnormalDriveRecordTime = 5;
            this.AbnormalDriveTakePhotoCount = 3;
            this.AbnormalDriveTakePhotoTimeInterval = 2;
            // This is the last seeded value. The CameraOcclusion, NoSeatbelt and
            // Infraredblockfailure properties stay at 0 because the constructor ends here.
            this.AbnormalDriveIdentityRecognition = 1;
        }

        /// <summary>
        /// Every property follows one pattern: the getter returns the private field, and the setter
        /// passes Set a lambda for this same property plus that field by ref. When a setter is
        /// copied from a neighbour, change the lambda and the ref field together, or Set receives
        /// one property's expression with another property's field.
        /// </summary>
        public int AlarmJudgeThresholdSpeed
        {
            get
            {
                return this._alarmJudgeThresholdSpeed;
            }
            set
            {
                // The type argument must match the field's type because the field is passed by
                // ref. The two uint mask properties use Set<uint> for the same reason.
                base.Set<int>(() => this.AlarmJudgeThresholdSpeed, ref this._alarmJudgeThresholdSpeed, value);
            }
        }

        /// <summary>
        /// Seeded 6. No range is enforced, so any int, negative included, is stored.
        /// </summary>
        public int AlarmPromptVolume
        {
            get
            {
                return this._alarmPromptVolume;
            }
            set
            {
                base.Set<int>(() => this.AlarmPromptVolume, ref this._alarmPromptVolume, value);
            }
        }

        /// <summary>
        /// Starts at 0 and accepts any int without a check.
        /// </summary>
        public int ActiveTakePhotoStrategy
        {
            get
            {
                return this._activeTakePhotoStrategy;
            }
            set
            {
                base.Set<int>(() => this.ActiveTakePhotoStrategy, ref this._activeTakePhotoStrategy, value);
            }
        }

        public int ActiveTakePhotoTimeInterval
        {
            get
            {
                return this._activeTakePhotoTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.ActiveTakePhotoTimeInterval, ref this._activeTakePhotoTimeInterval, value);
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
                base.Set<int>(() => this.ActiveTakePhotoDistance, ref this._activeTakePhotoDistance, value);
            }
        }

        /// <summary>
        /// Seeded 3, with ActiveTakePhotoPerTimeInterval seeded 2, the same count and interval pair
        /// each alarm group uses.
        /// </summary>
        public int ActiveTakePhotoCountPerTimes
        {
            get
            {
                return this._activeTakePhotoCountPerTimes;
            }
            set
            {
                base.Set<int>(() => this.ActiveTakePhotoCountPerTimes, ref this._activeTakePhotoCountPerTimes, value);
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
                base.Set<int>(() => this.ActiveTakePhotoPerTimeInterval, ref this._activeTakePhotoPerTimeInterval, value);
            }
        }

        /// <summary>
        /// Both resolution properties are seeded 1 and are plain ints with no bounds check.
        /// </summary>
        public int TakePhotoResolution
        {
            get
            {
                return this._takePhotoResolution;
            }
            set
            {
                base.Set<int>(() => this.TakePhotoResolution, ref this._takePhotoResolution, value);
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
                base.Set<int>(() => this.VideoRecordResolution, ref this._videoRecordResolution, value);
            }
        }

        /// <summary>
        /// Declared uint, so setting the top bit gives a large positive value rather than a
        /// negative one; for example, 1u &lt;&lt; 31 is 2147483648.
        /// </summary>
        public uint AlarmEnabled
        {
            get
            {
                return this._alarmEnabled;
            }
            set
            {
                // Set<uint> here matches the uint field passed by ref; Set<int> would not compile
                // against this field.
                base.Set<uint>(() => this.AlarmEnabled, ref this._alarmEnabled, value);
            }
        }

        /// <summary>
        /// Same uint pattern as AlarmEnabled. The constructor seeds it with 3, so only the two
        /// lowest bits start set.
        /// </summary>
        public uint EventEnabled
        {
            get
            {
                return this._eventEnabled;
            }
            set
            {
                base.Set<uint>(() => this.EventEnabled, ref this._eventEnabled, value);
            }
        }

        /// <summary>
        /// Seeded 180. This is distinct from SmokingAlarmTakePhotoTimeIntervalForDriverFace, which
        /// is seeded 2.
        /// </summary>
        public int SmokingAlarmTimeInterval
        {
            get
            {
                return this._smokingAlarmTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.SmokingAlarmTimeInterval, ref this._smokingAlarmTimeInterval, value);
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
                base.Set<int>(() => this.PhoneAlarmJudgeTimeInterval, ref this._phoneAlarmJudgeTimeInterval, value);
            }
        }

        /// <summary>
        /// The PDrive group has threshold speed, record time, photo count and photo interval,
        /// seeded 50, 5, 3 and 2.
        /// </summary>
        public int PDriveAlarmThresholdLevelSpeed
        {
            get
            {
                return this._pDriveAlarmThresholdLevelSpeed;
            }
            set
            {
                base.Set<int>(() => this.PDriveAlarmThresholdLevelSpeed, ref this._pDriveAlarmThresholdLevelSpeed, value);
            }
        }

        public int PDriveAlarmRecordTimeAfterBefore
        {
            get
            {
                return this._pDriveAlarmRecordTimeAfterBefore;
            }
            set
            {
                base.Set<int>(() => this.PDriveAlarmRecordTimeAfterBefore, ref this._pDriveAlarmRecordTimeAfterBefore, value);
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
                base.Set<int>(() => this.PDriveAlarmTakePhotoCount, ref this._pDriveAlarmTakePhotoCount, value);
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
                base.Set<int>(() => this.PDriveAlarmTakePhotoTimeInterval, ref this._pDriveAlarmTakePhotoTimeInterval, value);
            }
        }

        /// <summary>
        /// The phone group has the same four settings as PDrive; its count and interval carry the
        /// ForDriverFace suffix. Seeded 50, 5, 3 and 2.
        /// </summary>
        public int PhoneAlarmThresholdLevelSpeed
        {
            get
            {
                return this._phoneAlarmThresholdLevelSpeed;
            }
            set
            {
                base.Set<int>(() => this.PhoneAlarmThresholdLevelSpeed, ref this._phoneAlarmThresholdLevelSpeed, value);
            }
        }

        public int PhoneAlarmRecordTimeAfterBefore
        {
            get
            {
                return this._phoneAlarmRecordTimeAfterBefore;
            }
            set
            {
                base.Set<int>(() => this.PhoneAlarmRecordTimeAfterBefore, ref this._phoneAlarmRecordTimeAfterBefore, value);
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
                base.Set<int>(() => this.PhoneAlarmTakePhotoCountForDriverFace, ref this._phoneAlarmTakePhotoCountForDriverFace, value);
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
                base.Set<int>(() => this.PhoneAlarmTakePhotoTimeIntervalForDriverFace, ref this._phoneAlarmTakePhotoTimeIntervalForDriverFace, value);
            }
        }

        /// <summary>
        /// The smoking group mirrors the phone group's four settings and 50, 5, 3, 2 defaults.
        /// </summary>
        public int SmokingAlarmThresholdLevelSpeed
        {
            get
            {
                return this._smokingAlarmThresholdLevelSpeed;
            }
            set
            {
                base.Set<int>(() => this.SmokingAlarmThresholdLevelSpeed, ref this._smokingAlarmThresholdLevelSpeed, value);
            }
        }

        public int SmokingAlarmRecordTimeAfterBefore
        {
            get
            {
                return this._smokingAlarmRecordTimeAfterBefore;
            }
            set
            {
                base.Set<int>(() => this.SmokingAlarmRecordTimeAfterBefore, ref this._smokingAlarmRecordTimeAfterBefore, value);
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
                base.Set<int>(() => this.SmokingAlarmTakePhotoCountForDriverFace, ref this._smokingAlarmTakePhotoCountForDriverFace, value);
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
                base.Set<int>(() => this.SmokingAlarmTakePhotoTimeIntervalForDriverFace, ref this._smokingAlarmTakePhotoTimeIntervalForDriverFace, value);
            }
        }

        /// <summary>
        /// The AbsentMinde group has the same four settings and the same 50, 5, 3, 2 defaults.
        /// </summary>
        public int AbsentMindeAlarmThresholdLevelSpeed
        {
            get
            {
                return this._absentMindeAlarmThresholdLevelSpeed;
            }
            set
            {
                base.Set<int>(() => this.AbsentMindeAlarmThresholdLevelSpeed, ref this._absentMindeAlarmThresholdLevelSpeed, value);
            }
        }

        public int AbsentMindeAlarmRecordTimeAfterBefore
        {
            get
            {
                return this._absentMindeAlarmRecordTimeAfterBefore;
            }
            set
            {
                base.Set<int>(() => this.AbsentMindeAlarmRecordTimeAfterBefore, ref this._absentMindeAlarmRecordTimeAfterBefore, value);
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
                base.Set<int>(() => this.AbsentMindeAlarmTakePhotoCount, ref this._absentMindeAlarmTakePhotoCount, value);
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
                base.Set<int>(() => this.AbsentMindeAlarmTakePhotoTimeInterval, ref this._absentMindeAlarmTakePhotoTimeInterval, value);
            }
        }

        /// <summary>
        /// The abnormal-drive group is seeded 50, 5, 3, 2 plus IdentityRecognition 1. Its record
        /// time property is named RecordTime without AfterBefore.
        /// </summary>
        public int AbnormalDriveThresholdLevelSpeed
        {
            get
            {
                return this._abnormalDriveThresholdLevelSpeed;
            }
            set
            {
                base.Set<int>(() => this.AbnormalDriveThresholdLevelSpeed, ref this._abnormalDriveThresholdLevelSpeed, value);
            }
        }

        public int AbnormalDriveRecordTime
        {
            get
            {
                return this._abnormalDriveRecordTime;
            }
            set
            {
                base.Set<int>(() => this.AbnormalDriveRecordTime, ref this._abnormalDriveRecordTime, value);
            }
        }

        public int AbnormalDriveTakePhotoCount
        {
            get
            {
                return this._abnormalDriveTakePhotoCount;
            }
            set
            {
                base.Set<int>(() => this.AbnormalDriveTakePhotoCount, ref this._abnormalDriveTakePhotoCount, value);
            }
        }

        public int AbnormalDriveTakePhotoTimeInterval
        {
            get
            {
                return this._abnormalDriveTakePhotoTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.AbnormalDriveTakePhotoTimeInterval, ref this._abnormalDriveTakePhotoTimeInterval, value);
            }
        }

        /// <summary>
        /// This is the only identity recognition setting in the class; the constructor seeds it 1.
        /// </summary>
        public int AbnormalDriveIdentityRecognition
        {
            get
            {
                return this._abnormalDriveIdentityRecognition;
            }
            set
            {
                base.Set<int>(() => this.AbnormalDriveIdentityRecognition, ref this._abnormalDriveIdentityRecognition, value);
            }
        }

        /// <summary>
        /// Never assigned by the constructor, so a new instance reports 0. This group has only a
        /// threshold speed, with no record time, count or interval.
        /// </summary>
        public int CameraOcclusionAlarmThresholdLevelSpeed
        {
            get
            {
                return this._cameraOcclusionAlarmThresholdLevelSpeed;
            }
            set
            {
                base.Set<int>(() => this.CameraOcclusionAlarmThresholdLevelSpeed, ref this._cameraOcclusionAlarmThresholdLevelSpeed, value);
            }
        }

        /// <summary>
        /// All four NoSeatbelt settings start at 0, unlike the 50, 5, 3, 2 defaults of the earlier
        /// groups.
        /// </summary>
        public int NoSeatbeltAlarmThresholdLevelSpeed
        {
            get
            {
                return this._noSeatbeltAlarmThresholdLevelSpeed;
            }
            set
            {
                base.Set<int>(() => this.NoSeatbeltAlarmThresholdLevelSpeed, ref this._noSeatbeltAlarmThresholdLevelSpeed, value);
            }
        }

        public int NoSeatbeltAlarmRecordTime
        {
            get
            {
                return this._noSeatbeltAlarmRecordTime;
            }
            set
            {
                base.Set<int>(() => this.NoSeatbeltAlarmRecordTime, ref this._noSeatbeltAlarmRecordTime, value);
            }
        }

        public int NoSeatbeltAlarmTakePhotoCount
        {
            get
            {
                return this._noSeatbeltAlarmTakePhotoCount;
            }
            set
            {
                base.Set<int>(() => this.NoSeatbeltAlarmTakePhotoCount, ref this._noSeatbeltAlarmTakePhotoCount, value);
            }
        }

        public int NoSeatbeltAlarmTakePhotoTimeInterval
        {
            get
            {
                return this._noSeatbeltAlarmTakePhotoTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.NoSeatbeltAlarmTakePhotoTimeInterval, ref this._noSeatbeltAlarmTakePhotoTimeInterval, value);
            }
        }

        /// <summary>
        /// The four Infraredblockfailure settings also start at 0 because the constructor never
        /// assigns them.
        /// </summary>
        public int InfraredblockfailureAlarmThresholdLevelSpeed
        {
            get
            {
                return this._infraredblockfailureAlarmThresholdLevelSpeed;
            }
            set
            {
                base.Set<int>(() => this.InfraredblockfailureAlarmThresholdLevelSpeed, ref this._infraredblockfailureAlarmThresholdLevelSpeed, value);
            }
        }

        public int InfraredblockfailureAlarmRecordTime
        {
            get
            {
                return this._infraredblockfailureAlarmRecordTime;
            }
            set
            {
                base.Set<int>(() => this.InfraredblockfailureAlarmRecordTime, ref this._infraredblockfailureAlarmRecordTime, value);
            }
        }

        public int InfraredblockfailureAlarmTakePhotoCount
        {
            get
            {
                return this._infraredblockfailureAlarmTakePhotoCount;
            }
            set
            {
                base.Set<int>(() => this.InfraredblockfailureAlarmTakePhotoCount, ref this._infraredblockfailureAlarmTakePhotoCount, value);
            }
        }

        public int InfraredblockfailureAlarmTakePhotoTimeInterval
        {
            get
            {
                return this._infraredblockfailureAlarmTakePhotoTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.InfraredblockfailureAlarmTakePhotoTimeInterval, ref this._infraredblockfailureAlarmTakePhotoTimeInterval, value);
            }
        }

        /// <summary>
        /// Backing fields, one per property. Each is read only by its getter and written only by
        /// reference through Set.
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
        /// These two uint fields pair with the Set&lt;uint&gt; setters of AlarmEnabled and
        /// EventEnabled.
        /// </summary>
        private uint _alarmEnabled;
        private uint _eventEnabled;
        private int _smokingAlarmTimeInterval;
        private int _phoneAlarmJudgeTimeInterval;
        private int _pDriveAlarmThresholdLevelSpeed;
        private int _pDriveAlarmRecordTimeAfterBefore;
        private int _pDriveAlarmTakePhotoCount;
        private int _pDriveAlarmTakePhotoTimeInterval;
        private int _phoneAlarmRecordTimeAfterBefore;
        private int _phoneAlarmTakePhotoCountForDriverFace;
        private int _phoneAlarmTakePhotoTimeIntervalForDriverFace;
        private int _smokingAlarmRecordTimeAfterBefore;
        private int _smokingAlarmTakePhotoCountForDriverFace;
        private int _smokingAlarmTakePhotoTimeIntervalForDriverFace;
        private int _absentMindeAlarmRecordTimeAfterBefore;
        private int _absentMindeAlarmTakePhotoCount;
        private int _absentMindeAlarmTakePhotoTimeInterval;
        private int _abnormalDriveThresholdLevelSpeed;
        private int _abnormalDriveRecordTime;
        private int _abnormalDriveTakePhotoCount;
        private int _abnormalDriveTakePhotoTimeInterval;
        private int _abnormalDriveIdentityRecognition;
        private int _cameraOcclusionAlarmThresholdLevelSpeed;
        private int _noSeatbeltAlarmThresholdLevelSpeed;
        private int _noSeatbeltAlarmRecordTime;
        private int _noSeatbeltAlarmTakePhotoCount;
        private int _noSeatbeltAlarmTakePhotoTimeInterval;
        private int _infraredblockfailureAlarmThresholdLevelSpeed;
        private int _infraredblockfailureAlarmRecordTime;
        private int _infraredblockfailureAlarmTakePhotoCount;
        private int _infraredblockfailureAlarmTakePhotoTimeInterval;
        /// <summary>
        /// These three threshold-speed fields are declared apart from their groups. Order has no
        /// effect: there are no field initializers, and each field is reached only through its own
        /// property.
        /// </summary>
        private int _phoneAlarmThresholdLevelSpeed;
        private int _smokingAlarmThresholdLevelSpeed;
        private int _absentMindeAlarmThresholdLevelSpeed;
    }
}
