using System;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// One alarm of a peripheral (ADAS, DSM, TPMS, BSD, driver identification, health code, ...) or
    /// a general alarm, as the evidence center lists and exports it. Most values are display texts;
    /// AlarmTime, the ids and the types keep their raw values.
    /// </summary>
    public class PeripheralAlarmModel : ObservableBase
    {
        private uint _processId;
        public uint ProcessId { get => _processId; set => Set(() => ProcessId, ref _processId, value); }
        private uint _alarmId;
        public uint AlarmId { get => _alarmId; set => Set(() => AlarmId, ref _alarmId, value); }
        private string _uniqueId;
        public string UniqueId { get => _uniqueId; set => Set(() => UniqueId, ref _uniqueId, value); }
        private string _devId;
        public string DevId { get => _devId; set => Set(() => DevId, ref _devId, value); }
        private string _devName;
        public string DevName { get => _devName; set => Set(() => DevName, ref _devName, value); }
        private string _driverName;
        public string DriverName { get => _driverName; set => Set(() => DriverName, ref _driverName, value); }
        private string _tel;
        public string Tel { get => _tel; set => Set(() => Tel, ref _tel, value); }
        private int _mainType;
        public int MainType { get => _mainType; set => Set(() => MainType, ref _mainType, value); }
        private string _mainTypeDesc;
        public string MainTypeDesc { get => _mainTypeDesc; set => Set(() => MainTypeDesc, ref _mainTypeDesc, value); }
        private uint _alarmTypeId;
        public uint AlarmTypeId { get => _alarmTypeId; set => Set(() => AlarmTypeId, ref _alarmTypeId, value); }
        private int _srcAlarmType;
        public int SrcAlarmType { get => _srcAlarmType; set => Set(() => SrcAlarmType, ref _srcAlarmType, value); }
        private int _subType;
        public int SubType { get => _subType; set => Set(() => SubType, ref _subType, value); }
        private string _alarmType;
        public string AlarmType { get => _alarmType; set => Set(() => AlarmType, ref _alarmType, value); }
        private int _level;
        public int Level { get => _level; set => Set(() => Level, ref _level, value); }
        private string _alarmLevel;
        public string AlarmLevel { get => _alarmLevel; set => Set(() => AlarmLevel, ref _alarmLevel, value); }
        private DateTime _alarmTime;
        public DateTime AlarmTime { get => _alarmTime; set => Set(() => AlarmTime, ref _alarmTime, value); }
        private string _speed;
        public string Speed { get => _speed; set => Set(() => Speed, ref _speed, value); }
        private string _altitude;
        public string Altitude { get => _altitude; set => Set(() => Altitude, ref _altitude, value); }
        private double _lat;
        public double Lat { get => _lat; set => Set(() => Lat, ref _lat, value); }
        private double _lng;
        public double Lng { get => _lng; set => Set(() => Lng, ref _lng, value); }
        private bool _isSouthLat;
        public bool IsSouthLat { get => _isSouthLat; set => Set(() => IsSouthLat, ref _isSouthLat, value); }
        private bool _isWestLng;
        public bool IsWestLng { get => _isWestLng; set => Set(() => IsWestLng, ref _isWestLng, value); }
        private string _lat_lng;
        public string Lat_lng { get => _lat_lng; set => Set(() => Lat_lng, ref _lat_lng, value); }
        private string _location;
        public string Location { get => _location; set => Set(() => Location, ref _location, value); }
        private string _gpsStatus;
        public string GpsStatus { get => _gpsStatus; set => Set(() => GpsStatus, ref _gpsStatus, value); }
        private string _vehicleStatus;
        public string VehicleStatus { get => _vehicleStatus; set => Set(() => VehicleStatus, ref _vehicleStatus, value); }
        private string _accStatus;
        public string AccStatus { get => _accStatus; set => Set(() => AccStatus, ref _accStatus, value); }
        private string _brakeStatus;
        public string BrakeStatus { get => _brakeStatus; set => Set(() => BrakeStatus, ref _brakeStatus, value); }
        private string _leftTurnStatus;
        public string LeftTurnStatus { get => _leftTurnStatus; set => Set(() => LeftTurnStatus, ref _leftTurnStatus, value); }
        private string _rightTurnStatus;
        public string RightTurnStatus { get => _rightTurnStatus; set => Set(() => RightTurnStatus, ref _rightTurnStatus, value); }
        private string _wiperStatus;
        public string WiperStatus { get => _wiperStatus; set => Set(() => WiperStatus, ref _wiperStatus, value); }
        private string _cardStatus;
        public string CardStatus { get => _cardStatus; set => Set(() => CardStatus, ref _cardStatus, value); }
        private string _extendStatus;
        public string ExtendStatus { get => _extendStatus; set => Set(() => ExtendStatus, ref _extendStatus, value); }
        private int _handleStatus;
        /// <summary>0 unhandled, 1 handled.</summary>
        public int HandleStatus { get => _handleStatus; set => Set(() => HandleStatus, ref _handleStatus, value); }
        private string _handleStatusDes;
        public string HandleStatusDes { get => _handleStatusDes; set => Set(() => HandleStatusDes, ref _handleStatusDes, value); }
        private string _handleStatusDesc;
        public string HandleStatusDesc { get => _handleStatusDesc; set => Set(() => HandleStatusDesc, ref _handleStatusDesc, value); }
        private string _handlePerson;
        public string HandlePerson { get => _handlePerson; set => Set(() => HandlePerson, ref _handlePerson, value); }
        private string _handleWay;
        public string HandleWay { get => _handleWay; set => Set(() => HandleWay, ref _handleWay, value); }
        private string _handleOperation;
        public string HandleOperation { get => _handleOperation; set => Set(() => HandleOperation, ref _handleOperation, value); }
        private string _attachmentUrl;
        public string AttachmentUrl { get => _attachmentUrl; set => Set(() => AttachmentUrl, ref _attachmentUrl, value); }
        private string _extraInfo;
        public string ExtraInfo { get => _extraInfo; set => Set(() => ExtraInfo, ref _extraInfo, value); }
        private string _ipAddr;
        public string IpAddr { get => _ipAddr; set => Set(() => IpAddr, ref _ipAddr, value); }
        private int _port;
        public int Port { get => _port; set => Set(() => Port, ref _port, value); }
        private string _threshold;
        public string Threshold { get => _threshold; set => Set(() => Threshold, ref _threshold, value); }
        private string _timeThreshold;
        public string TimeThreshold { get => _timeThreshold; set => Set(() => TimeThreshold, ref _timeThreshold, value); }
        private string _alarmSpeedThreshold;
        public string AlarmSpeedThreshold { get => _alarmSpeedThreshold; set => Set(() => AlarmSpeedThreshold, ref _alarmSpeedThreshold, value); }
        private string _alarmEngineSpeedThreshold;
        public string AlarmEngineSpeedThreshold { get => _alarmEngineSpeedThreshold; set => Set(() => AlarmEngineSpeedThreshold, ref _alarmEngineSpeedThreshold, value); }
        private string _alarmGravitationalAccelerationThreshold;
        public string AlarmGravitationalAccelerationThreshold { get => _alarmGravitationalAccelerationThreshold; set => Set(() => AlarmGravitationalAccelerationThreshold, ref _alarmGravitationalAccelerationThreshold, value); }
        private string _devOverspeedLimit;
        public string DevOverspeedLimit { get => _devOverspeedLimit; set => Set(() => DevOverspeedLimit, ref _devOverspeedLimit, value); }
        private string _roadOverspeedLimit;
        public string RoadOverspeedLimit { get => _roadOverspeedLimit; set => Set(() => RoadOverspeedLimit, ref _roadOverspeedLimit, value); }
        private string _overspeedType;
        public string OverspeedType { get => _overspeedType; set => Set(() => OverspeedType, ref _overspeedType, value); }
        private string _frontSpeed;
        public string FrontSpeed { get => _frontSpeed; set => Set(() => FrontSpeed, ref _frontSpeed, value); }
        private string _frontPassbyDistance;
        public string FrontPassbyDistance { get => _frontPassbyDistance; set => Set(() => FrontPassbyDistance, ref _frontPassbyDistance, value); }
        private string _deviateType;
        public string DeviateType { get => _deviateType; set => Set(() => DeviateType, ref _deviateType, value); }
        private string _laneMarkerType;
        public string LaneMarkerType { get => _laneMarkerType; set => Set(() => LaneMarkerType, ref _laneMarkerType, value); }
        private string _laneMarkerData;
        public string LaneMarkerData { get => _laneMarkerData; set => Set(() => LaneMarkerData, ref _laneMarkerData, value); }
        private string _fatigueLevel;
        public string FatigueLevel { get => _fatigueLevel; set => Set(() => FatigueLevel, ref _fatigueLevel, value); }
        private string _roadLimitHeight;
        public string RoadLimitHeight { get => _roadLimitHeight; set => Set(() => RoadLimitHeight, ref _roadLimitHeight, value); }
        private string _vehicleHeight;
        public string VehicleHeight { get => _vehicleHeight; set => Set(() => VehicleHeight, ref _vehicleHeight, value); }
        private string _vehicleLoad;
        public string VehicleLoad { get => _vehicleLoad; set => Set(() => VehicleLoad, ref _vehicleLoad, value); }
        private string _ratedLoad;
        public string RatedLoad { get => _ratedLoad; set => Set(() => RatedLoad, ref _ratedLoad, value); }
        private string _limitLoad;
        public string LimitLoad { get => _limitLoad; set => Set(() => LimitLoad, ref _limitLoad, value); }
        private string _temperature;
        public string Temperature { get => _temperature; set => Set(() => Temperature, ref _temperature, value); }
        private string _keyword;
        public string Keyword { get => _keyword; set => Set(() => Keyword, ref _keyword, value); }
        private string _speechRecognizeResult;
        public string SpeechRecognizeResult { get => _speechRecognizeResult; set => Set(() => SpeechRecognizeResult, ref _speechRecognizeResult, value); }
        private string _name;
        public string Name { get => _name; set => Set(() => Name, ref _name, value); }
        private string _gender;
        public string Gender { get => _gender; set => Set(() => Gender, ref _gender, value); }
        private string _identityId;
        public string IdentityId { get => _identityId; set => Set(() => IdentityId, ref _identityId, value); }
        private double _matchingRate;
        public double MatchingRate { get => _matchingRate; set => Set(() => MatchingRate, ref _matchingRate, value); }
        private string _isNotifyDriverEffective;
        public string IsNotifyDriverEffective { get => _isNotifyDriverEffective; set => Set(() => IsNotifyDriverEffective, ref _isNotifyDriverEffective, value); }
        private int _healthCode;
        public int HealthCode { get => _healthCode; set => Set(() => HealthCode, ref _healthCode, value); }
        private string _healthCodeColor;
        public string HealthCodeColor { get => _healthCodeColor; set => Set(() => HealthCodeColor, ref _healthCodeColor, value); }
        private string _healthCodeGenerateTime;
        public string HealthCodeGenerateTime { get => _healthCodeGenerateTime; set => Set(() => HealthCodeGenerateTime, ref _healthCodeGenerateTime, value); }
        private string _healthCodeScanTime;
        public string HealthCodeScanTime { get => _healthCodeScanTime; set => Set(() => HealthCodeScanTime, ref _healthCodeScanTime, value); }
        private string _nuleicAcidResult;
        public string NuleicAcidResult { get => _nuleicAcidResult; set => Set(() => NuleicAcidResult, ref _nuleicAcidResult, value); }
        private string _nuleicAcidPeriod;
        public string NuleicAcidPeriod { get => _nuleicAcidPeriod; set => Set(() => NuleicAcidPeriod, ref _nuleicAcidPeriod, value); }
        private uint _nuleicAcidHour;
        public uint NuleicAcidHour { get => _nuleicAcidHour; set => Set(() => NuleicAcidHour, ref _nuleicAcidHour, value); }
        private string _nuleicAcidTime;
        public string NuleicAcidTime { get => _nuleicAcidTime; set => Set(() => NuleicAcidTime, ref _nuleicAcidTime, value); }
        private string _vaccinationStatus;
        public string VaccinationStatus { get => _vaccinationStatus; set => Set(() => VaccinationStatus, ref _vaccinationStatus, value); }
        private string _lastVaccinationDate;
        public string LastVaccinationDate { get => _lastVaccinationDate; set => Set(() => LastVaccinationDate, ref _lastVaccinationDate, value); }
        private string _reportResult;
        public string ReportResult { get => _reportResult; set => Set(() => ReportResult, ref _reportResult, value); }
        private object _vehicleBackgroundColor;
        public object VehicleBackgroundColor { get => _vehicleBackgroundColor; set => Set(() => VehicleBackgroundColor, ref _vehicleBackgroundColor, value); }
        private bool _isEnable;
        public bool IsEnable { get => _isEnable; set => Set(() => IsEnable, ref _isEnable, value); }
        private bool _isChecked;
        public bool IsChecked { get => _isChecked; set => Set(() => IsChecked, ref _isChecked, value); }

        /// <summary>
        /// The key an uploaded attachment is matched to its unsolved alarm by (AlarmInfoModel.UniqueKey):
        /// device, main type, sub type and alarm time to the second.
        /// </summary>
        public string UniqueKey => $"{DevId}_{MainType}_{SrcAlarmType}_{AlarmTime:yyyyMMddHHmmss}";
    }
}
