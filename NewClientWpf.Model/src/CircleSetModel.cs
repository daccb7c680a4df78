using NewClientWpf.Infrastructure;
using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A circle area: the one being set on devices (centre, radius, time span, speed limit and the
    /// area property word, whose bits give the flags the request carries) or one read back from a
    /// device (its flags as booleans), laid out as RectangleSetModel.
    /// </summary>
    public class CircleSetModel : ObservableBase
    {
        public CircleSetModel()
        {
            OperType = 1.ToString();
            AreaType = 1.ToString();
            StartTime = DateTime.Now.Date;
            EndTime = DateTime.Now;
            MaxSpeed = 100;
            OverSpeedDuration = 10;
        }

        private string _devId;
        public string DevId
        {
            get { return _devId; }
            set { Set(() => DevId, ref _devId, value); }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }

        private string _devName;
        public string DevName
        {
            get { return _devName; }
            set { Set(() => DevName, ref _devName, value); }
        }

        private int _areaId;
        public int AreaId
        {
            get { return _areaId; }
            set { Set(() => AreaId, ref _areaId, value); }
        }

        private string _operType;
        public string OperType
        {
            get { return _operType; }
            set { Set(() => OperType, ref _operType, value); }
        }

        private string _areaType;
        public string AreaType
        {
            get { return _areaType; }
            set { Set(() => AreaType, ref _areaType, value); }
        }

        private double _centerLat;
        public double CenterLat
        {
            get { return _centerLat; }
            set { Set(() => CenterLat, ref _centerLat, value); }
        }

        private double _centerLng;
        public double CenterLng
        {
            get { return _centerLng; }
            set { Set(() => CenterLng, ref _centerLng, value); }
        }

        private double _radius;
        public double Radius
        {
            get { return _radius; }
            set { Set(() => Radius, ref _radius, value); }
        }

        private DateTime _startTime;
        public DateTime StartTime
        {
            get { return _startTime; }
            set { Set(() => StartTime, ref _startTime, value); }
        }

        private DateTime _endTime;
        public DateTime EndTime
        {
            get { return _endTime; }
            set { Set(() => EndTime, ref _endTime, value); }
        }

        private int _maxSpeed;
        public int MaxSpeed
        {
            get { return _maxSpeed; }
            set { Set(() => MaxSpeed, ref _maxSpeed, value); }
        }

        private int _overSpeedDuration;
        public int OverSpeedDuration
        {
            get { return _overSpeedDuration; }
            set { Set(() => OverSpeedDuration, ref _overSpeedDuration, value); }
        }

        private int _areaProperties;
        public int AreaProperties
        {
            get { return _areaProperties; }
            set { Set(() => AreaProperties, ref _areaProperties, value); }
        }

        private string _startTimeStr;
        public string StartTimeStr
        {
            get { return _startTimeStr; }
            set { Set(() => StartTimeStr, ref _startTimeStr, value); }
        }

        private string _endTimeStr;
        public string EndTimeStr
        {
            get { return _endTimeStr; }
            set { Set(() => EndTimeStr, ref _endTimeStr, value); }
        }

        private int _maxSpeedAtNight;
        public int MaxSpeedAtNight
        {
            get { return _maxSpeedAtNight; }
            set { Set(() => MaxSpeedAtNight, ref _maxSpeedAtNight, value); }
        }

        private bool _bUseTimeSpan;
        public bool bUseTimeSpan
        {
            get { return _bUseTimeSpan; }
            set { Set(() => bUseTimeSpan, ref _bUseTimeSpan, value); }
        }

        private bool _bUseSpeedLimit;
        public bool bUseSpeedLimit
        {
            get { return _bUseSpeedLimit; }
            set { Set(() => bUseSpeedLimit, ref _bUseSpeedLimit, value); }
        }

        private bool _bWarnToDriverWhenEntering;
        public bool bWarnToDriverWhenEntering
        {
            get { return _bWarnToDriverWhenEntering; }
            set { Set(() => bWarnToDriverWhenEntering, ref _bWarnToDriverWhenEntering, value); }
        }

        private bool _bWarnToDriverWhenLeaving;
        public bool bWarnToDriverWhenLeaving
        {
            get { return _bWarnToDriverWhenLeaving; }
            set { Set(() => bWarnToDriverWhenLeaving, ref _bWarnToDriverWhenLeaving, value); }
        }

        private bool _bNotifyToPlatformWhenEntering;
        public bool bNotifyToPlatformWhenEntering
        {
            get { return _bNotifyToPlatformWhenEntering; }
            set { Set(() => bNotifyToPlatformWhenEntering, ref _bNotifyToPlatformWhenEntering, value); }
        }

        private bool _bNotifyToPlatformWhenLeaving;
        public bool bNotifyToPlatformWhenLeaving
        {
            get { return _bNotifyToPlatformWhenLeaving; }
            set { Set(() => bNotifyToPlatformWhenLeaving, ref _bNotifyToPlatformWhenLeaving, value); }
        }

        private bool _bLatType;
        public bool bLatType
        {
            get { return _bLatType; }
            set { Set(() => bLatType, ref _bLatType, value); }
        }

        private bool _bLngType;
        public bool bLngType
        {
            get { return _bLngType; }
            set { Set(() => bLngType, ref _bLngType, value); }
        }

        private bool _bDoorLock;
        public bool bDoorLock
        {
            get { return _bDoorLock; }
            set { Set(() => bDoorLock, ref _bDoorLock, value); }
        }

        private bool _bStartCommunication;
        public bool bStartCommunication
        {
            get { return _bStartCommunication; }
            set { Set(() => bStartCommunication, ref _bStartCommunication, value); }
        }

        private bool _bStartCollectionStatus;
        public bool bStartCollectionStatus
        {
            get { return _bStartCollectionStatus; }
            set { Set(() => bStartCollectionStatus, ref _bStartCollectionStatus, value); }
        }

        public int UseTimeSpan { get { return AreaProperties & 1; } }
        public int UseSpeedLimit { get { return (AreaProperties >> 1) & 1; } }
        public int WarnToDriverWhenEntering { get { return (AreaProperties >> 2) & 1; } }
        public int NotifyToPlatformWhenEntering { get { return (AreaProperties >> 3) & 1; } }
        public int WarnToDriverWhenLeaving { get { return (AreaProperties >> 4) & 1; } }
        public int NotifyToPlatformWhenLeaving { get { return (AreaProperties >> 5) & 1; } }
        public int LatType { get { return (AreaProperties >> 6) & 1; } }
        public int LngType { get { return (AreaProperties >> 7) & 1; } }
        public int DoorLock { get { return (AreaProperties >> 8) & 1; } }
        public int StartCommunication { get { return (AreaProperties >> 14) & 1; } }
        public int StartCollectionStatus { get { return (AreaProperties >> 15) & 1; } }
    }
}
