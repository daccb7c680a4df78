using System;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// One alarm waiting for the operator's confirmation in the confirm-alarm window. AlarmDetail
    /// and ShowViewDetail are filled in when the alarm's attachments arrive.
    /// </summary>
    public class AlarmInfoModel : ObservableBase
    {
        private string _devId;
        public string DevId { get => _devId; set => Set(() => DevId, ref _devId, value); }
        private string _devName;
        public string DevName { get => _devName; set => Set(() => DevName, ref _devName, value); }
        private DateTime _alarmTime;
        public DateTime AlarmTime { get => _alarmTime; set => Set(() => AlarmTime, ref _alarmTime, value); }
        private string _alarmType;
        public string AlarmType { get => _alarmType; set => Set(() => AlarmType, ref _alarmType, value); }
        private string _alarmLocation;
        public string AlarmLocation { get => _alarmLocation; set => Set(() => AlarmLocation, ref _alarmLocation, value); }
        private string _userName;
        public string UserName { get => _userName; set => Set(() => UserName, ref _userName, value); }
        private string _alarmContent;
        public string AlarmContent { get => _alarmContent; set => Set(() => AlarmContent, ref _alarmContent, value); }
        public int DevAlarmType { get; set; }
        public int MainTpe { get; set; }
        public bool IsActiveSafe { get; set; }
        public uint AlarmSn { get; set; }
        public bool IsJtDevAlarm { get; set; }
        private PeripheralAlarmModel _alarmDetail;
        public PeripheralAlarmModel AlarmDetail { get => _alarmDetail; set => Set(() => AlarmDetail, ref _alarmDetail, value); }
        private bool _showViewDetail;
        public bool ShowViewDetail { get => _showViewDetail; set => Set(() => ShowViewDetail, ref _showViewDetail, value); }

        /// <summary>
        /// Matches PeripheralAlarmModel.UniqueKey of the same alarm: device, main type, sub type
        /// and alarm time to the second.
        /// </summary>
        public string UniqueKey => $"{DevId}_{MainTpe}_{DevAlarmType}_{AlarmTime:yyyyMMddHHmmss}";
    }
}
