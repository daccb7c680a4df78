/*
 * Holds one device's GNSS alarm settings as observable integer properties that start with fixed
 * defaults. Each setter passes the backing field by ref, the new value and a lambda naming the
 * property to the inherited Set. The constructor writes every default through those same setters,
 * so it uses the same path as a later edit. The settings are a shared block (judge speed, prompt
 * volume, two resolutions, alarm and event enable values) plus four alarm groups: PDrive,
 * OverSpeed, Emergence and Shield.
 */
namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JtGnssAlarmModel : Infrastructure.ObservableBase
    {
        public JtGnssAlarmModel()
        {
            // All 18 properties get a value here, so no backing field is left at int's default of
            // 0 once construction ends.
            AlarmJudgeThresholdSpeed = 30;
            AlarmPromptVolume = 6;
            TakePhotoResolution = 1;
            VideoRecordResolution = 1;
            // AlarmEnabled starts at 63 and EventEnabled at 0. Both are plain int here, while the
            // ADAS model in the same namespace declares the matching pair as uint.
            AlarmEnabled = 63;
            EventEnabled = 0;
            // The four alarm groups get the same trio of defaults: record time 5, photo count 3,
            // interval 2. Each group has its own fields, so changing one group's default leaves
            // the others alone.
            PDriveAlarmRecordTimeAfterBefore = 5;
            PDriveAlarmTakePhotoCount = 3;
            PDriveAlarmTakePhotoTimeInterval = 2;
            OverSpeedAlarmRecordTimeAfterBefore = 5;
            OverSpeedAlarmTakePhotoCount = 3;
            OverSpeedAlarmTakePhotoTimeInterval = 2;
            EmergenceAlarmRecordTimeAfterBefore = 5;
            EmergenceAlarmTakePhotoCount = 3;
            EmergenceAlarmTakePhotoInterval = 2;
            ShieldAlarmRecordTimeAfterBefore = 5;
            ShieldAlarmTakePhotoCount = 3;
            ShieldAlarmTakePhotoInterval = 2;
        }

        /// <summary>
        /// There is one backing field per public property. In the shown code they are written only
        /// through Set via the properties, including from the constructor.
        /// </summary>
        private int _alarmEnabled;
        private int _alarmJudgeThresholdSpeed;
        private int _alarmPromptVolume;
        private int _eventEnabled;
        private int _takePhotoResolution;
        private int _videoRecordResolution;
        private int _pDriveAlarmRecordTimeAfterBefore;
        private int _pDriveAlarmTakePhotoCount;
        private int _pDriveAlarmTakePhotoTimeInterval;
        private int _overSpeedAlarmRecordTimeAfterBefore;
        private int _overSpeedAlarmTakePhotoCount;
        private int _overSpeedAlarmTakePhotoTimeInterval;
        private int _emergenceAlarmRecordTimeAfterBefore;
        private int _emergenceAlarmTakePhotoCount;
        private int _emergenceAlarmTakePhotoInterval;
        private int _shieldAlarmRecordTimeAfterBefore;
        private int _shieldAlarmTakePhotoCount;
        private int _shieldAlarmTakePhotoInterval;

        /// <summary>
        /// Every property uses the same pattern. The getter returns the field directly, and the
        /// setter checks no range itself. The lambda is checked at compile time, so renaming a
        /// property also changes the name handed to Set.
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

        public int AlarmEnabled
        {
            get { return _alarmEnabled; }
            set { Set(() => AlarmEnabled, ref _alarmEnabled, value); }
        }

        public int EventEnabled
        {
            get { return _eventEnabled; }
            set { Set(() => EventEnabled, ref _eventEnabled, value); }
        }

        /// <summary>
        /// The PDrive group's record time, photo count and photo interval are repeated, field for
        /// field, by the OverSpeed, Emergence and Shield groups below.
        /// </summary>
        public int PDriveAlarmRecordTimeAfterBefore
        {
            get { return _pDriveAlarmRecordTimeAfterBefore; }
            set { Set(() => PDriveAlarmRecordTimeAfterBefore, ref _pDriveAlarmRecordTimeAfterBefore, value); }
        }
        public int PDriveAlarmTakePhotoCount
        {
            get { return _pDriveAlarmTakePhotoCount; }
            set { Set(() => PDriveAlarmTakePhotoCount, ref _pDriveAlarmTakePhotoCount, value); }
        }
        public int PDriveAlarmTakePhotoTimeInterval
        {
            get { return _pDriveAlarmTakePhotoTimeInterval; }
            set { Set(() => PDriveAlarmTakePhotoTimeInterval, ref _pDriveAlarmTakePhotoTimeInterval, value); }
        }

        public int OverSpeedAlarmRecordTimeAfterBefore
        {
            get { return _overSpeedAlarmRecordTimeAfterBefore; }
            set { Set(() => OverSpeedAlarmRecordTimeAfterBefore, ref _overSpeedAlarmRecordTimeAfterBefore, value); }
        }
        public int OverSpeedAlarmTakePhotoCount
        {
            get { return _overSpeedAlarmTakePhotoCount; }
            set { Set(() => OverSpeedAlarmTakePhotoCount, ref _overSpeedAlarmTakePhotoCount, value); }
        }
        public int OverSpeedAlarmTakePhotoTimeInterval
        {
            get { return _overSpeedAlarmTakePhotoTimeInterval; }
            set { Set(() => OverSpeedAlarmTakePhotoTimeInterval, ref _overSpeedAlarmTakePhotoTimeInterval, value); }
        }

        public int EmergenceAlarmRecordTimeAfterBefore
        {
            get { return _emergenceAlarmRecordTimeAfterBefore; }
            set { Set(() => EmergenceAlarmRecordTimeAfterBefore, ref _emergenceAlarmRecordTimeAfterBefore, value); }
        }
        /// <summary>
        /// The Emergence group starts here and mirrors the PDrive and OverSpeed trios.
        /// </summary>
        public int EmergenceAlarmTakePhotoCount
        {
            get { return _emergenceAlarmTakePhotoCount; }
            set { Set(() => EmergenceAlarmTakePhotoCount, ref _emergenceAlarmTakePhotoCount, value); }
        }
        /// <summary>
        /// This property has the same role as the TimeInterval properties of the first two groups
        /// but is named without Time, as is its Shield counterpart. Bindings must use each name
        /// exactly as written.
        /// </summary>
        public int EmergenceAlarmTakePhotoInterval
        {
            get { return _emergenceAlarmTakePhotoInterval; }
            set { Set(() => EmergenceAlarmTakePhotoInterval, ref _emergenceAlarmTakePhotoInterval, value); }
        }

        public int ShieldAlarmRecordTimeAfterBefore
        {
            get { return _shieldAlarmRecordTimeAfterBefore; }
            set { Set(() => ShieldAlarmRecordTimeAfterBefore, ref _shieldAlarmRecordTimeAfterBefore, value); }
        }
        public int ShieldAlarmTakePhotoCount
        {
            get { return _shieldAlarmTakePhotoCount; }
            set { Set(() => ShieldAlarmTakePhotoCount, ref _shieldAlarmTakePhotoCount, value); }
        }
        /// <summary>
        /// This is the last Shield setting. Its default of 2 comes from the constructor, not from
        /// the field declaration.
        /// </summary>
        public int ShieldAlarmTakePhotoInterval
        {
            get { return _shieldAlarmTakePhotoInterval; }
            set { Set(() => ShieldAlarmTakePhotoInterval, ref _shieldAlarmTakePhotoInterval, value); }
        }
    }
}
