using System;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// The track query entered by the user: device, time range and the parking filter.
    /// </summary>
    public class PathQueryModel : ObservableBase
    {
        private string _devId;
        public string DevId { get => _devId; set => Set(() => DevId, ref _devId, value); }
        private DateTime _selectDate;
        public DateTime SelectDate { get => _selectDate; set => Set(() => SelectDate, ref _selectDate, value); }
        private DateTime _beginTime;
        public DateTime BeginTime { get => _beginTime; set => Set(() => BeginTime, ref _beginTime, value); }
        private DateTime _endTime;
        public DateTime EndTime { get => _endTime; set => Set(() => EndTime, ref _endTime, value); }
        private int _trackType;
        public int TrackType { get => _trackType; set => Set(() => TrackType, ref _trackType, value); }
        private double _distance;
        public double Distance { get => _distance; set => Set(() => Distance, ref _distance, value); }
        private int _parkTime;
        /// <summary>Minutes.</summary>
        public int ParkTime { get => _parkTime; set => Set(() => ParkTime, ref _parkTime, value); }
    }
}
