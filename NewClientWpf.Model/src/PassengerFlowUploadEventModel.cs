using System;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A passenger flow report of a device.
    /// </summary>
    public class PassengerFlowUploadEventModel : AddrDetailBaseModel
    {
        private string _devId;
        public string DevId { get => _devId; set => Set(() => DevId, ref _devId, value); }
        private string _devName;
        public string DevName { get => _devName; set => Set(() => DevName, ref _devName, value); }
        private DateTime _reportTime;
        public DateTime ReportTime { get => _reportTime; set => Set(() => ReportTime, ref _reportTime, value); }
        private int _getInCount;
        public int GetInCount { get => _getInCount; set => Set(() => GetInCount, ref _getInCount, value); }
        private int _getOutCount;
        public int GetOutCount { get => _getOutCount; set => Set(() => GetOutCount, ref _getOutCount, value); }
        private int _totalCount;
        public int TotalCount { get => _totalCount; set => Set(() => TotalCount, ref _totalCount, value); }
        private int _latitude;
        /// <summary>Millionths of a degree.</summary>
        public int Latitude { get => _latitude; set => Set(() => Latitude, ref _latitude, value); }
        private int _longitude;
        /// <summary>Millionths of a degree.</summary>
        public int Longitude { get => _longitude; set => Set(() => Longitude, ref _longitude, value); }
    }
}
