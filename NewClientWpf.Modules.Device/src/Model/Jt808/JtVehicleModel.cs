using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// Vehicle parameters edited on the vehicle settings page: position reporting, driving limits,
    /// loads, and the collision and timed/distance photo words held split into their fields.
    /// </summary>
    public class JtVehicleModel : ObservableBase
    {
        private uint _locationReportingBasis;
        public uint LocationReportingBasis
        {
            get { return _locationReportingBasis; }
            set { Set(() => LocationReportingBasis, ref _locationReportingBasis, value); }
        }

        private int _locationReportingStrategy;
        public int LocationReportingStrategy
        {
            get { return _locationReportingStrategy; }
            set { Set(() => LocationReportingStrategy, ref _locationReportingStrategy, value); }
        }

        private uint _maxContinousDrivingTime;
        public uint MaxContinousDrivingTime
        {
            get { return _maxContinousDrivingTime; }
            set { Set(() => MaxContinousDrivingTime, ref _maxContinousDrivingTime, value); }
        }

        private uint _maxDrivingTime;
        public uint MaxDrivingTime
        {
            get { return _maxDrivingTime; }
            set { Set(() => MaxDrivingTime, ref _maxDrivingTime, value); }
        }

        private uint _maxParkingTime;
        public uint MaxParkingTime
        {
            get { return _maxParkingTime; }
            set { Set(() => MaxParkingTime, ref _maxParkingTime, value); }
        }

        private uint _maxSpeed;
        public uint MaxSpeed
        {
            get { return _maxSpeed; }
            set { Set(() => MaxSpeed, ref _maxSpeed, value); }
        }

        private uint _minRestTime;
        public uint MinRestTime
        {
            get { return _minRestTime; }
            set { Set(() => MinRestTime, ref _minRestTime, value); }
        }

        private uint _intervalDefault;
        public uint IntervalDefault
        {
            get { return _intervalDefault; }
            set { Set(() => IntervalDefault, ref _intervalDefault, value); }
        }

        private uint _intervalWhenEmergence;
        public uint IntervalWhenEmergence
        {
            get { return _intervalWhenEmergence; }
            set { Set(() => IntervalWhenEmergence, ref _intervalWhenEmergence, value); }
        }

        private uint _intervalWhenNotLoggedIn;
        public uint IntervalWhenNotLoggedIn
        {
            get { return _intervalWhenNotLoggedIn; }
            set { Set(() => IntervalWhenNotLoggedIn, ref _intervalWhenNotLoggedIn, value); }
        }

        private uint _intervalWhenSleep;
        public uint IntervalWhenSleep
        {
            get { return _intervalWhenSleep; }
            set { Set(() => IntervalWhenSleep, ref _intervalWhenSleep, value); }
        }

        private uint _inflectionPointAnglur;
        public uint InflectionPointAnglur
        {
            get { return _inflectionPointAnglur; }
            set { Set(() => InflectionPointAnglur, ref _inflectionPointAnglur, value); }
        }

        private uint _distanceDefault;
        public uint DistanceDefault
        {
            get { return _distanceDefault; }
            set { Set(() => DistanceDefault, ref _distanceDefault, value); }
        }

        private uint _distanceWhenEmergence;
        public uint DistanceWhenEmergence
        {
            get { return _distanceWhenEmergence; }
            set { Set(() => DistanceWhenEmergence, ref _distanceWhenEmergence, value); }
        }

        private uint _distanceWhenNotLoggedIn;
        public uint DistanceWhenNotLoggedIn
        {
            get { return _distanceWhenNotLoggedIn; }
            set { Set(() => DistanceWhenNotLoggedIn, ref _distanceWhenNotLoggedIn, value); }
        }

        private uint _distanceWhenSleep;
        public uint DistanceWhenSleep
        {
            get { return _distanceWhenSleep; }
            set { Set(() => DistanceWhenSleep, ref _distanceWhenSleep, value); }
        }

        private uint _odometerReadings;
        public uint OdometerReadings
        {
            get { return _odometerReadings; }
            set { Set(() => OdometerReadings, ref _odometerReadings, value); }
        }

        private uint _overSpeedDuration;
        public uint OverSpeedDuration
        {
            get { return _overSpeedDuration; }
            set { Set(() => OverSpeedDuration, ref _overSpeedDuration, value); }
        }

        private uint _overSpeedWarningDeviations;
        public uint OverSpeedWarningDeviations
        {
            get { return _overSpeedWarningDeviations; }
            set { Set(() => OverSpeedWarningDeviations, ref _overSpeedWarningDeviations, value); }
        }

        private uint _fatigueDrivingWarningDeviations;
        public uint FatigueDrivingWarningDeviations
        {
            get { return _fatigueDrivingWarningDeviations; }
            set { Set(() => FatigueDrivingWarningDeviations, ref _fatigueDrivingWarningDeviations, value); }
        }

        private uint _collisionTime;
        public uint CollisionTime
        {
            get { return _collisionTime; }
            set { Set(() => CollisionTime, ref _collisionTime, value); }
        }

        private uint _collisionAcceleration;
        public uint CollisionAcceleration
        {
            get { return _collisionAcceleration; }
            set { Set(() => CollisionAcceleration, ref _collisionAcceleration, value); }
        }

        private uint _rollAlarmParamSet;
        public uint RollAlarmParamSet
        {
            get { return _rollAlarmParamSet; }
            set { Set(() => RollAlarmParamSet, ref _rollAlarmParamSet, value); }
        }

        private uint _fixTimeTakePhoto;
        public uint FixTimeTakePhoto
        {
            get { return _fixTimeTakePhoto; }
            set { Set(() => FixTimeTakePhoto, ref _fixTimeTakePhoto, value); }
        }

        private uint _fixTimeTakePhotoUnit;
        public uint FixTimeTakePhotoUnit
        {
            get { return _fixTimeTakePhotoUnit; }
            set { Set(() => FixTimeTakePhotoUnit, ref _fixTimeTakePhotoUnit, value); }
        }

        private uint _fixTimeTakePhotoInterval;
        public uint FixTimeTakePhotoInterval
        {
            get { return _fixTimeTakePhotoInterval; }
            set { Set(() => FixTimeTakePhotoInterval, ref _fixTimeTakePhotoInterval, value); }
        }

        private uint _fixDistanceTakePhoto;
        public uint FixDistanceTakePhoto
        {
            get { return _fixDistanceTakePhoto; }
            set { Set(() => FixDistanceTakePhoto, ref _fixDistanceTakePhoto, value); }
        }

        private uint _fixDistanceTakePhotoUnit;
        public uint FixDistanceTakePhotoUnit
        {
            get { return _fixDistanceTakePhotoUnit; }
            set { Set(() => FixDistanceTakePhotoUnit, ref _fixDistanceTakePhotoUnit, value); }
        }

        private uint _fixDistanceTakePhotoInterval;
        public uint FixDistanceTakePhotoInterval
        {
            get { return _fixDistanceTakePhotoInterval; }
            set { Set(() => FixDistanceTakePhotoInterval, ref _fixDistanceTakePhotoInterval, value); }
        }

        private uint _fullLoad;
        public uint FullLoad
        {
            get { return _fullLoad; }
            set { Set(() => FullLoad, ref _fullLoad, value); }
        }

        private uint _overLoad;
        public uint OverLoad
        {
            get { return _overLoad; }
            set { Set(() => OverLoad, ref _overLoad, value); }
        }

        private uint _seriousLoad;
        public uint SeriousLoad
        {
            get { return _seriousLoad; }
            set { Set(() => SeriousLoad, ref _seriousLoad, value); }
        }
    }
}
