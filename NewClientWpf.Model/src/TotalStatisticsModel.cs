using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// The fleet counts of the status bar, recounted from the device list every few seconds:
    /// vehicles, those online, disk faults, arrears, lost vehicles and those not recording.
    /// </summary>
    public class TotalStatisticsModel : ObservableBase
    {
        private int _totalCount;
        private int _onlineCount;
        private int _diskAlarmCount;
        private int _arrear;
        private int _lostCount;
        private int _noRecordingCount;

        public int TotalCount
        {
            get { return _totalCount; }
            set { Set(() => TotalCount, ref _totalCount, value); }
        }

        public int OnlineCount
        {
            get { return _onlineCount; }
            set { Set(() => OnlineCount, ref _onlineCount, value); }
        }

        public int DiskAlarmCount
        {
            get { return _diskAlarmCount; }
            set { Set(() => DiskAlarmCount, ref _diskAlarmCount, value); }
        }

        public int Arrear
        {
            get { return _arrear; }
            set { Set(() => Arrear, ref _arrear, value); }
        }

        public int LostCount
        {
            get { return _lostCount; }
            set { Set(() => LostCount, ref _lostCount, value); }
        }

        public int NoRecordingCount
        {
            get { return _noRecordingCount; }
            set { Set(() => NoRecordingCount, ref _noRecordingCount, value); }
        }
    }
}
