using NewClientWpf.Infrastructure;
using System;
using System.Collections.Generic;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A route: the one being set (time span and the property word, whose low bits are the flags
    /// the request carries) or one read back from a device (its flags as booleans and its
    /// inflection points).
    /// </summary>
    public class LineSetModel : ObservableBase
    {
        public LineSetModel()
        {
            StartTime = DateTime.Now.Date;
            EndTime = DateTime.Now;
        }

        private int _areaId;
        public int AreaId
        {
            get { return _areaId; }
            set { Set(() => AreaId, ref _areaId, value); }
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

        private int _areaProperties;
        public int AreaProperties
        {
            get { return _areaProperties; }
            set { Set(() => AreaProperties, ref _areaProperties, value); }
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

        private List<Line_Points> _pointData;
        public List<Line_Points> PointData
        {
            get { return _pointData; }
            set { Set(() => PointData, ref _pointData, value); }
        }

        public int UseTimeSpan { get { return AreaProperties & 1; } }
        public int UseSpeedLimit { get { return (AreaProperties >> 1) & 1; } }
        public int WarnToDriverWhenEntering { get { return (AreaProperties >> 2) & 1; } }
        public int NotifyToPlatformWhenEntering { get { return (AreaProperties >> 3) & 1; } }
        public int WarnToDriverWhenLeaving { get { return (AreaProperties >> 4) & 1; } }
        public int NotifyToPlatformWhenLeaving { get { return (AreaProperties >> 5) & 1; } }
    }
}
