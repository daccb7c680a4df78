/*
 * Holds vehicle counters for display: the total and the counts online, offline, alarming, stopped,
 * sleeping and with invalid GPS, each assigned through the inherited Set helper.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// The counters are independent. Nothing here derives TotalNum or checks, for example, that
    /// OnlineNum plus OfflineNum equals it, so a total of 100 with 60 online and 30 offline is
    /// accepted as is. Whoever computes the statistics must update each counter.
    /// </summary>
    public class DeviceStatisticsModel : ObservableBase
    {
        private int _alarmNum;
        private int _gpsInvalidNum;
        private int _offlineNum;
        private int _onlineNum;
        private int _sleepNum;
        private int _stopWorkNum;
        private int _totalNum;
        /// <summary>
        /// 总车辆
        /// </summary>
        public int TotalNum
        {
            get => _totalNum;
            set=> Set(() => TotalNum, ref _totalNum, value);
        }
        /// <summary>
        /// 在线数目
        /// </summary>
        public int OnlineNum
        {
            get => _onlineNum;
            set => Set(() => OnlineNum,ref _onlineNum, value);

        }
        /// <summary>
        /// 离线数目
        /// </summary>
        public int OfflineNum
        {
            get => _offlineNum;
            set => Set(() => OfflineNum, ref _offlineNum, value);

        }
        /// <summary>
        /// 报警数目
        /// </summary>
        public int AlarmNum
        {
            get => _alarmNum;
            set => Set(() => AlarmNum, ref _alarmNum, value);

        }
        /// <summary>
        /// 停运数目
        /// </summary>
        public int StopWorkNum
        {
            get => _stopWorkNum;
            set => Set(() => StopWorkNum, ref _stopWorkNum, value);

        }
        /// <summary>
        /// 休眠数目
        /// </summary>
        public int SleepNum
        {
            get => _sleepNum;
            set => Set(() => SleepNum, ref _sleepNum, value);

        }
        /// <summary>
        /// Gps失效
        /// </summary>
        public int GpsInvalidNum
        {
            get => _gpsInvalidNum;
            set => Set(() => GpsInvalidNum, ref _gpsInvalidNum, value);
        }
    }
}
