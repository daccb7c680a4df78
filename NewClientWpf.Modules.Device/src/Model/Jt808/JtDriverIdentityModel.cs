using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// Bindable copy of the driver-identity parameters (DriverIdentityParamsModel), copied to and
    /// from the query and set models by property name.
    /// </summary>
    public class JtDriverIdentityModel : ObservableBase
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

        private int _timeToCompare;
        public int TimeToCompare
        {
            get { return _timeToCompare; }
            set { Set(() => TimeToCompare, ref _timeToCompare, value); }
        }

        private int _readICCardFailedAlarmRecordTimeAfterBefore;
        public int ReadICCardFailedAlarmRecordTimeAfterBefore
        {
            get { return _readICCardFailedAlarmRecordTimeAfterBefore; }
            set { Set(() => ReadICCardFailedAlarmRecordTimeAfterBefore, ref _readICCardFailedAlarmRecordTimeAfterBefore, value); }
        }

        private int _readICCardFailedAlarmTakePhotoCount;
        public int ReadICCardFailedAlarmTakePhotoCount
        {
            get { return _readICCardFailedAlarmTakePhotoCount; }
            set { Set(() => ReadICCardFailedAlarmTakePhotoCount, ref _readICCardFailedAlarmTakePhotoCount, value); }
        }

        private int _readICCardFailedAlarmTakePhotoTimeInterval;
        public int ReadICCardFailedAlarmTakePhotoTimeInterval
        {
            get { return _readICCardFailedAlarmTakePhotoTimeInterval; }
            set { Set(() => ReadICCardFailedAlarmTakePhotoTimeInterval, ref _readICCardFailedAlarmTakePhotoTimeInterval, value); }
        }

        private int _faceCompareFailedAlarmRecordTimeAfterBefore;
        public int FaceCompareFailedAlarmRecordTimeAfterBefore
        {
            get { return _faceCompareFailedAlarmRecordTimeAfterBefore; }
            set { Set(() => FaceCompareFailedAlarmRecordTimeAfterBefore, ref _faceCompareFailedAlarmRecordTimeAfterBefore, value); }
        }

        private int _faceCompareFailedAlarmTakePhotoCount;
        public int FaceCompareFailedAlarmTakePhotoCount
        {
            get { return _faceCompareFailedAlarmTakePhotoCount; }
            set { Set(() => FaceCompareFailedAlarmTakePhotoCount, ref _faceCompareFailedAlarmTakePhotoCount, value); }
        }

        private int _faceCompareFailedAlarmTakePhotoTimeInterval;
        public int FaceCompareFailedAlarmTakePhotoTimeInterval
        {
            get { return _faceCompareFailedAlarmTakePhotoTimeInterval; }
            set { Set(() => FaceCompareFailedAlarmTakePhotoTimeInterval, ref _faceCompareFailedAlarmTakePhotoTimeInterval, value); }
        }
    }
}
