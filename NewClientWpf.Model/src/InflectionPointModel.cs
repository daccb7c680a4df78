using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A vertex of an area or an inflection point of a line being edited, with the road section
    /// limits that follow it.
    /// </summary>
    public class InflectionPointModel : ObservableBase
    {
        private int _id;
        public int Id { get => _id; set => Set(() => Id, ref _id, value); }
        private int _roadId;
        public int RoadId { get => _roadId; set => Set(() => RoadId, ref _roadId, value); }
        private string _vertexName;
        public string VertexName { get => _vertexName; set => Set(() => VertexName, ref _vertexName, value); }
        private double _latitude;
        public double Latitude { get => _latitude; set => Set(() => Latitude, ref _latitude, value); }
        private double _longitude;
        public double Longitude { get => _longitude; set => Set(() => Longitude, ref _longitude, value); }
        private double _latOrigin;
        public double LatOrigin { get => _latOrigin; set => Set(() => LatOrigin, ref _latOrigin, value); }
        private double _lngOrigin;
        public double LngOrigin { get => _lngOrigin; set => Set(() => LngOrigin, ref _lngOrigin, value); }
        private bool _latType;
        /// <summary>True for a south latitude.</summary>
        public bool LatType { get => _latType; set => Set(() => LatType, ref _latType, value); }
        private bool _lngType;
        /// <summary>True for a west longitude.</summary>
        public bool LngType { get => _lngType; set => Set(() => LngType, ref _lngType, value); }
        private int _roadWidth;
        public int RoadWidth { get => _roadWidth; set => Set(() => RoadWidth, ref _roadWidth, value); }
        private bool _useDrivingTime;
        public bool UseDrivingTime { get => _useDrivingTime; set => Set(() => UseDrivingTime, ref _useDrivingTime, value); }
        private int _maxDrivingTime;
        public int MaxDrivingTime { get => _maxDrivingTime; set => Set(() => MaxDrivingTime, ref _maxDrivingTime, value); }
        private int _minDrivingTime;
        public int MinDrivingTime { get => _minDrivingTime; set => Set(() => MinDrivingTime, ref _minDrivingTime, value); }
        private bool _useSpeedLimit;
        public bool UseSpeedLimit { get => _useSpeedLimit; set => Set(() => UseSpeedLimit, ref _useSpeedLimit, value); }
        private int _maxSpeed;
        public int MaxSpeed { get => _maxSpeed; set => Set(() => MaxSpeed, ref _maxSpeed, value); }
        private int _maxSpeedAtNight;
        public int MaxSpeedAtNight { get => _maxSpeedAtNight; set => Set(() => MaxSpeedAtNight, ref _maxSpeedAtNight, value); }
        private int _overSpeedDuration;
        public int OverSpeedDuration { get => _overSpeedDuration; set => Set(() => OverSpeedDuration, ref _overSpeedDuration, value); }
        private bool _isChecked;
        public bool IsChecked { get => _isChecked; set => Set(() => IsChecked, ref _isChecked, value); }
    }
}
