using System;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A stay of a vehicle inside a fence: enter and leave time and place.
    /// </summary>
    public class GpsTrackInFenceInfoModel : ObservableBase
    {
        private int _index;
        public int Index { get => _index; set => Set(() => Index, ref _index, value); }
        private int _devId;
        public int DevId { get => _devId; set => Set(() => DevId, ref _devId, value); }
        private string _devName;
        public string DevName { get => _devName; set => Set(() => DevName, ref _devName, value); }
        private string _vehicleName;
        public string VehicleName { get => _vehicleName; set => Set(() => VehicleName, ref _vehicleName, value); }
        private string _plateColor;
        public string PlateColor { get => _plateColor; set => Set(() => PlateColor, ref _plateColor, value); }
        private DateTime _enterTime;
        public DateTime EnterTime { get => _enterTime; set => Set(() => EnterTime, ref _enterTime, value); }
        private DateTime _leaveTime;
        public DateTime LeaveTime { get => _leaveTime; set => Set(() => LeaveTime, ref _leaveTime, value); }
        private double _startLatitude;
        public double StartLatitude { get => _startLatitude; set => Set(() => StartLatitude, ref _startLatitude, value); }
        private double _startLongitude;
        public double StartLongitude { get => _startLongitude; set => Set(() => StartLongitude, ref _startLongitude, value); }
        private double _endLatitude;
        public double EndLatitude { get => _endLatitude; set => Set(() => EndLatitude, ref _endLatitude, value); }
        private double _endLongitude;
        public double EndLongitude { get => _endLongitude; set => Set(() => EndLongitude, ref _endLongitude, value); }
        private string _enterLocation;
        public string EnterLocation { get => _enterLocation; set => Set(() => EnterLocation, ref _enterLocation, value); }
        private string _leaveLocation;
        public string LeaveLocation { get => _leaveLocation; set => Set(() => LeaveLocation, ref _leaveLocation, value); }
        private bool _hasDetailAddr;
        public bool HasDetailAddr { get => _hasDetailAddr; set => Set(() => HasDetailAddr, ref _hasDetailAddr, value); }
        private string _reserve;
        public string Reserve { get => _reserve; set => Set(() => Reserve, ref _reserve, value); }
    }
}
