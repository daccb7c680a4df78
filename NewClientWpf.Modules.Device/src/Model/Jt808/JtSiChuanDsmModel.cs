/*
 * Extends JtDsmModel with a no-drive time window and settings for no-driving and over-time-driving
 * alarms, each a Set-backed property built the same way as the others. Its constructor first
 * assigns defaults to many inherited properties, then to its own. The no-drive window defaults to
 * the whole current day, from 00:00:00 to 23:59:59, taken from the local clock when the object is
 * built. The four OverTimeDriving properties are not assigned here, so they start at 0.
 */
using System;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JtSiChuanDsmModel : JtDsmModel
    {
        /// <summary>
        /// Inherited properties are set through their public setters, in the same way as this
        /// class's own.
        /// </summary>
        public JtSiChuanDsmModel()
        {
            AlarmJudgeThresholdSpeed = 30;
            AlarmPromptVolume = 6;
            ActiveTakePhotoStrategy = 0;
            // 60 here, where JtGanDsmModel uses 3600 for its property of the same name.
            ActiveTakePhotoTimeInterval = 60;
            ActiveTakePhotoDistance = 200;
            ActiveTakePhotoCountPerTimes = 3;
            ActiveTakePhotoPerTimeInterval = 2;
            TakePhotoResolution = 1;
            VideoRecordResolution = 1;
            AlarmEnabled = 511;
            EventEnabled = 3;
            SmokingAlarmTimeInterval = 180;
            PhoneAlarmJudgeTimeInterval = 120;
            PDriveAlarmThresholdLevelSpeed = 50;
            PDriveAlarmRecordTimeAfterBefore = 5;
            PDriveAlarmTakePhotoCount = 3;
            PDriveAlarmTakePhotoTimeInterval = 2;
            PhoneAlarmThresholdLevelSpeed = 50;
            PhoneAlarmRecordTimeAfterBefore = 5;
            PhoneAlarmTakePhotoCountForDriverFace = 3;
            PhoneAlarmTakePhotoTimeIntervalForDriverFace = 2;
            SmokingAlarmThresholdLevelSpeed = 50;
            SmokingAlarmRecordTimeAfterBefore = 5;
            SmokingAlarmTakePhotoCountForDriverFace = 3;
            SmokingAlarmTakePhotoTimeIntervalForDriverFace = 2;
            AbsentMindeAlarmThresholdLevelSpeed = 50;
            AbsentMindeAlarmRecordTimeAfterBefore = 5;
            AbsentMindeAlarmTakePhotoCount = 3;
            AbsentMindeAlarmTakePhotoTimeInterval = 2;

            AbnormalDriveThresholdLevelSpeed = 50;
            AbnormalDriveRecordTime = 5;
            AbnormalDriveTakePhotoCount = 3;
            AbnormalDriveTakePhotoTimeInterval = 2;
            // AbnormalDriveIdentityRecognition is set to 1; it is the one property in this list
            // with no counterpart in JtGanDsmModel.
            AbnormalDriveIdentityRecognition = 1;

            // Date drops the time of day, giving local midnight at the start of today.
            NoDriveStartTime = DateTime.Now.Date;
            // One day after midnight minus one second gives 23:59:59 of the same day, so the
            // window covers the whole day rather than ending at the next midnight.
            NoDriveEndTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            NoDrivingAlarmRecordTimeAfterBefore = 5;
            NoDrivingAlarmTakePhotoCount = 3;
            NoDrivingAlarmTakePhotoTimeInterval = 2;
            // Defaults to 300, the only judge time among the no-driving settings, compared with
            // the 120 given to PhoneAlarmJudgeTimeInterval above.
            NoDrivingAlarmJudgeTimeInterval = 300;

        }

        /// <summary>
        /// Holds a full DateTime although the constructor only fills it with a midnight value; the
        /// setter accepts any date and time, and nothing here keeps it before NoDriveEndTime.
        /// </summary>
        private DateTime _noDriveStartTime;

        public DateTime NoDriveStartTime
        {
            get { return _noDriveStartTime; }
            set
            {
                Set(() => NoDriveStartTime, ref _noDriveStartTime, value);
            }
        }

        private DateTime _noDriveEndTime;

        public DateTime NoDriveEndTime
        {
            get { return _noDriveEndTime; }
            set
            {
                Set(() => NoDriveEndTime, ref _noDriveEndTime, value);
            }
        }

        private int _noDrivingAlarmRecordTimeAfterBefore;

        public int NoDrivingAlarmRecordTimeAfterBefore
        {
            get { return _noDrivingAlarmRecordTimeAfterBefore; }
            set
            {
                Set(() => NoDrivingAlarmRecordTimeAfterBefore, ref _noDrivingAlarmRecordTimeAfterBefore, value);
            }
        }

        private int _noDrivingAlarmTakePhotoCount;

        public int NoDrivingAlarmTakePhotoCount
        {
            get { return _noDrivingAlarmTakePhotoCount; }
            set
            {
                Set(() => NoDrivingAlarmTakePhotoCount, ref _noDrivingAlarmTakePhotoCount, value);
            }
        }

        private int _noDrivingAlarmTakePhotoTimeInterval;

        public int NoDrivingAlarmTakePhotoTimeInterval
        {
            get { return _noDrivingAlarmTakePhotoTimeInterval; }
            set
            {
                Set(() => NoDrivingAlarmTakePhotoTimeInterval, ref _noDrivingAlarmTakePhotoTimeInterval, value);
            }
        }

        private int _noDrivingAlarmJudgeTimeInterval;

        public int NoDrivingAlarmJudgeTimeInterval
        {
            get { return _noDrivingAlarmJudgeTimeInterval; }
            set
            {
                Set(() => NoDrivingAlarmJudgeTimeInterval, ref _noDrivingAlarmJudgeTimeInterval, value);
            }
        }

        /// <summary>
        /// The over-time-driving settings are left at 0 by the constructor, unlike the no-driving
        /// settings, which get 5, 3, 2 and 300.
        /// </summary>
        private int _overTimeDrivingAlarmRecordTimeAfterBefore;

        public int OverTimeDrivingAlarmRecordTimeAfterBefore
        {
            get { return _overTimeDrivingAlarmRecordTimeAfterBefore; }
            set
            {
                Set(() => OverTimeDrivingAlarmRecordTimeAfterBefore, ref _overTimeDrivingAlarmRecordTimeAfterBefore,
                    value);
            }
        }


        private int _overTimeDrivingAlarmTakePhotoCount;

        public int OverTimeDrivingAlarmTakePhotoCount
        {
            get { return _overTimeDrivingAlarmTakePhotoCount; }
            set
            {
                Set(() => OverTimeDrivingAlarmTakePhotoCount, ref _overTimeDrivingAlarmTakePhotoCount, value);
            }
        }

        private int _overTimeDrivingAlarmTakePhotoTimeInterval;

        public int OverTimeDrivingAlarmTakePhotoTimeInterval
        {
            get { return _overTimeDrivingAlarmTakePhotoTimeInterval; }
            set
            {
                Set(() => OverTimeDrivingAlarmTakePhotoTimeInterval, ref _overTimeDrivingAlarmTakePhotoTimeInterval,
                    value);
            }
        }

        private int _overTimeDrivingAlarmJudgeTimeInterval;

        public int OverTimeDrivingAlarmJudgeTimeInterval
        {
            get { return _overTimeDrivingAlarmJudgeTimeInterval; }
            set
            {
                Set(() => OverTimeDrivingAlarmJudgeTimeInterval, ref _overTimeDrivingAlarmJudgeTimeInterval, value);
            }
        }
    }
}
