using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// Bindable copy of the driving-behaviour parameters (DrivingStatusParamsModel), copied to and
    /// from the query and set models by property name.
    /// </summary>
    public class JtDrivingStatusModel : ObservableBase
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

        private int _phoneAlarmRecordTimeAfterBefore;
        public int PhoneAlarmRecordTimeAfterBefore
        {
            get { return _phoneAlarmRecordTimeAfterBefore; }
            set { Set(() => PhoneAlarmRecordTimeAfterBefore, ref _phoneAlarmRecordTimeAfterBefore, value); }
        }

        private int _phoneAlarmTakePhotoCount;
        public int PhoneAlarmTakePhotoCount
        {
            get { return _phoneAlarmTakePhotoCount; }
            set { Set(() => PhoneAlarmTakePhotoCount, ref _phoneAlarmTakePhotoCount, value); }
        }

        private int _phoneAlarmTakePhotoTimeInterval;
        public int PhoneAlarmTakePhotoTimeInterval
        {
            get { return _phoneAlarmTakePhotoTimeInterval; }
            set { Set(() => PhoneAlarmTakePhotoTimeInterval, ref _phoneAlarmTakePhotoTimeInterval, value); }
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

        private int _abnormalDriveRecordTimeAfterBefore;
        public int AbnormalDriveRecordTimeAfterBefore
        {
            get { return _abnormalDriveRecordTimeAfterBefore; }
            set { Set(() => AbnormalDriveRecordTimeAfterBefore, ref _abnormalDriveRecordTimeAfterBefore, value); }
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

        private int _smokingAlarmRecordTimeAfterBefore;
        public int SmokingAlarmRecordTimeAfterBefore
        {
            get { return _smokingAlarmRecordTimeAfterBefore; }
            set { Set(() => SmokingAlarmRecordTimeAfterBefore, ref _smokingAlarmRecordTimeAfterBefore, value); }
        }

        private int _smokingAlarmTakePhotoCount;
        public int SmokingAlarmTakePhotoCount
        {
            get { return _smokingAlarmTakePhotoCount; }
            set { Set(() => SmokingAlarmTakePhotoCount, ref _smokingAlarmTakePhotoCount, value); }
        }

        private int _smokingAlarmTakePhotoTimeInterval;
        public int SmokingAlarmTakePhotoTimeInterval
        {
            get { return _smokingAlarmTakePhotoTimeInterval; }
            set { Set(() => SmokingAlarmTakePhotoTimeInterval, ref _smokingAlarmTakePhotoTimeInterval, value); }
        }
    }
}
