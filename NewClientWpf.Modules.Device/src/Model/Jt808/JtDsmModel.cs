using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// Bindable copy of the driver-monitoring parameters (DsmParamsModel); the settings page fills
    /// it from a query and copies it back into the request by property name.
    /// </summary>
    public class JtDsmModel : ObservableBase
    {
        private int _alarmJudgeThresholdSpeed;
        public int AlarmJudgeThresholdSpeed
        {
            get { return _alarmJudgeThresholdSpeed; }
            set { Set(() => AlarmJudgeThresholdSpeed, ref _alarmJudgeThresholdSpeed, value); }
        }

        private int _alarmPromptVolume;
        public int AlarmPromptVolume
        {
            get { return _alarmPromptVolume; }
            set { Set(() => AlarmPromptVolume, ref _alarmPromptVolume, value); }
        }

        private int _activeTakePhotoStrategy;
        public int ActiveTakePhotoStrategy
        {
            get { return _activeTakePhotoStrategy; }
            set { Set(() => ActiveTakePhotoStrategy, ref _activeTakePhotoStrategy, value); }
        }

        private int _activeTakePhotoTimeInterval;
        public int ActiveTakePhotoTimeInterval
        {
            get { return _activeTakePhotoTimeInterval; }
            set { Set(() => ActiveTakePhotoTimeInterval, ref _activeTakePhotoTimeInterval, value); }
        }

        private int _activeTakePhotoDistance;
        public int ActiveTakePhotoDistance
        {
            get { return _activeTakePhotoDistance; }
            set { Set(() => ActiveTakePhotoDistance, ref _activeTakePhotoDistance, value); }
        }

        private int _activeTakePhotoCountPerTimes;
        public int ActiveTakePhotoCountPerTimes
        {
            get { return _activeTakePhotoCountPerTimes; }
            set { Set(() => ActiveTakePhotoCountPerTimes, ref _activeTakePhotoCountPerTimes, value); }
        }

        private int _activeTakePhotoPerTimeInterval;
        public int ActiveTakePhotoPerTimeInterval
        {
            get { return _activeTakePhotoPerTimeInterval; }
            set { Set(() => ActiveTakePhotoPerTimeInterval, ref _activeTakePhotoPerTimeInterval, value); }
        }

        private int _takePhotoResolution;
        public int TakePhotoResolution
        {
            get { return _takePhotoResolution; }
            set { Set(() => TakePhotoResolution, ref _takePhotoResolution, value); }
        }

        private int _videoRecordResolution;
        public int VideoRecordResolution
        {
            get { return _videoRecordResolution; }
            set { Set(() => VideoRecordResolution, ref _videoRecordResolution, value); }
        }

        private int _alarmEnabled;
        public int AlarmEnabled
        {
            get { return _alarmEnabled; }
            set { Set(() => AlarmEnabled, ref _alarmEnabled, value); }
        }

        private int _eventEnabled;
        public int EventEnabled
        {
            get { return _eventEnabled; }
            set { Set(() => EventEnabled, ref _eventEnabled, value); }
        }

        private int _smokingAlarmTimeInterval;
        public int SmokingAlarmTimeInterval
        {
            get { return _smokingAlarmTimeInterval; }
            set { Set(() => SmokingAlarmTimeInterval, ref _smokingAlarmTimeInterval, value); }
        }

        private int _phoneAlarmJudgeTimeInterval;
        public int PhoneAlarmJudgeTimeInterval
        {
            get { return _phoneAlarmJudgeTimeInterval; }
            set { Set(() => PhoneAlarmJudgeTimeInterval, ref _phoneAlarmJudgeTimeInterval, value); }
        }

        private int _pDriveAlarmThresholdLevelSpeed;
        public int PDriveAlarmThresholdLevelSpeed
        {
            get { return _pDriveAlarmThresholdLevelSpeed; }
            set { Set(() => PDriveAlarmThresholdLevelSpeed, ref _pDriveAlarmThresholdLevelSpeed, value); }
        }

        private int _pDriveAlarmRecordTimeAfterBefore;
        public int PDriveAlarmRecordTimeAfterBefore
        {
            get { return _pDriveAlarmRecordTimeAfterBefore; }
            set { Set(() => PDriveAlarmRecordTimeAfterBefore, ref _pDriveAlarmRecordTimeAfterBefore, value); }
        }

        private int _pDriveAlarmTakePhotoCount;
        public int PDriveAlarmTakePhotoCount
        {
            get { return _pDriveAlarmTakePhotoCount; }
            set { Set(() => PDriveAlarmTakePhotoCount, ref _pDriveAlarmTakePhotoCount, value); }
        }

        private int _pDriveAlarmTakePhotoTimeInterval;
        public int PDriveAlarmTakePhotoTimeInterval
        {
            get { return _pDriveAlarmTakePhotoTimeInterval; }
            set { Set(() => PDriveAlarmTakePhotoTimeInterval, ref _pDriveAlarmTakePhotoTimeInterval, value); }
        }

        private int _phoneAlarmThresholdLevelSpeed;
        public int PhoneAlarmThresholdLevelSpeed
        {
            get { return _phoneAlarmThresholdLevelSpeed; }
            set { Set(() => PhoneAlarmThresholdLevelSpeed, ref _phoneAlarmThresholdLevelSpeed, value); }
        }

        private int _phoneAlarmRecordTimeAfterBefore;
        public int PhoneAlarmRecordTimeAfterBefore
        {
            get { return _phoneAlarmRecordTimeAfterBefore; }
            set { Set(() => PhoneAlarmRecordTimeAfterBefore, ref _phoneAlarmRecordTimeAfterBefore, value); }
        }

        private int _phoneAlarmTakePhotoCountForDriverFace;
        public int PhoneAlarmTakePhotoCountForDriverFace
        {
            get { return _phoneAlarmTakePhotoCountForDriverFace; }
            set { Set(() => PhoneAlarmTakePhotoCountForDriverFace, ref _phoneAlarmTakePhotoCountForDriverFace, value); }
        }

        private int _phoneAlarmTakePhotoTimeIntervalForDriverFace;
        public int PhoneAlarmTakePhotoTimeIntervalForDriverFace
        {
            get { return _phoneAlarmTakePhotoTimeIntervalForDriverFace; }
            set { Set(() => PhoneAlarmTakePhotoTimeIntervalForDriverFace, ref _phoneAlarmTakePhotoTimeIntervalForDriverFace, value); }
        }

        private int _smokingAlarmThresholdLevelSpeed;
        public int SmokingAlarmThresholdLevelSpeed
        {
            get { return _smokingAlarmThresholdLevelSpeed; }
            set { Set(() => SmokingAlarmThresholdLevelSpeed, ref _smokingAlarmThresholdLevelSpeed, value); }
        }

        private int _smokingAlarmRecordTimeAfterBefore;
        public int SmokingAlarmRecordTimeAfterBefore
        {
            get { return _smokingAlarmRecordTimeAfterBefore; }
            set { Set(() => SmokingAlarmRecordTimeAfterBefore, ref _smokingAlarmRecordTimeAfterBefore, value); }
        }

        private int _smokingAlarmTakePhotoCountForDriverFace;
        public int SmokingAlarmTakePhotoCountForDriverFace
        {
            get { return _smokingAlarmTakePhotoCountForDriverFace; }
            set { Set(() => SmokingAlarmTakePhotoCountForDriverFace, ref _smokingAlarmTakePhotoCountForDriverFace, value); }
        }

        private int _smokingAlarmTakePhotoTimeIntervalForDriverFace;
        public int SmokingAlarmTakePhotoTimeIntervalForDriverFace
        {
            get { return _smokingAlarmTakePhotoTimeIntervalForDriverFace; }
            set { Set(() => SmokingAlarmTakePhotoTimeIntervalForDriverFace, ref _smokingAlarmTakePhotoTimeIntervalForDriverFace, value); }
        }

        private int _absentMindeAlarmThresholdLevelSpeed;
        public int AbsentMindeAlarmThresholdLevelSpeed
        {
            get { return _absentMindeAlarmThresholdLevelSpeed; }
            set { Set(() => AbsentMindeAlarmThresholdLevelSpeed, ref _absentMindeAlarmThresholdLevelSpeed, value); }
        }

        private int _absentMindeAlarmRecordTimeAfterBefore;
        public int AbsentMindeAlarmRecordTimeAfterBefore
        {
            get { return _absentMindeAlarmRecordTimeAfterBefore; }
            set { Set(() => AbsentMindeAlarmRecordTimeAfterBefore, ref _absentMindeAlarmRecordTimeAfterBefore, value); }
        }

        private int _absentMindeAlarmTakePhotoCount;
        public int AbsentMindeAlarmTakePhotoCount
        {
            get { return _absentMindeAlarmTakePhotoCount; }
            set { Set(() => AbsentMindeAlarmTakePhotoCount, ref _absentMindeAlarmTakePhotoCount, value); }
        }

        private int _absentMindeAlarmTakePhotoTimeInterval;
        public int AbsentMindeAlarmTakePhotoTimeInterval
        {
            get { return _absentMindeAlarmTakePhotoTimeInterval; }
            set { Set(() => AbsentMindeAlarmTakePhotoTimeInterval, ref _absentMindeAlarmTakePhotoTimeInterval, value); }
        }

        private int _abnormalDriveThresholdLevelSpeed;
        public int AbnormalDriveThresholdLevelSpeed
        {
            get { return _abnormalDriveThresholdLevelSpeed; }
            set { Set(() => AbnormalDriveThresholdLevelSpeed, ref _abnormalDriveThresholdLevelSpeed, value); }
        }

        private int _abnormalDriveRecordTime;
        public int AbnormalDriveRecordTime
        {
            get { return _abnormalDriveRecordTime; }
            set { Set(() => AbnormalDriveRecordTime, ref _abnormalDriveRecordTime, value); }
        }

        private int _abnormalDriveTakePhotoCount;
        public int AbnormalDriveTakePhotoCount
        {
            get { return _abnormalDriveTakePhotoCount; }
            set { Set(() => AbnormalDriveTakePhotoCount, ref _abnormalDriveTakePhotoCount, value); }
        }

        private int _abnormalDriveTakePhotoTimeInterval;
        public int AbnormalDriveTakePhotoTimeInterval
        {
            get { return _abnormalDriveTakePhotoTimeInterval; }
            set { Set(() => AbnormalDriveTakePhotoTimeInterval, ref _abnormalDriveTakePhotoTimeInterval, value); }
        }

        private int _abnormalDriveIdentityRecognition;
        public int AbnormalDriveIdentityRecognition
        {
            get { return _abnormalDriveIdentityRecognition; }
            set { Set(() => AbnormalDriveIdentityRecognition, ref _abnormalDriveIdentityRecognition, value); }
        }
    }
}
