using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// One vehicle found inside a searched map area, with its last position. HasDetailAddr marks a
    /// row whose address has already been requested.
    /// </summary>
    public class AreaSearchCurrentModel : ObservableBase
    {
        private int _index;
        public int Index
        {
            get { return _index; }
            set { Set(() => Index, ref _index, value); }
        }

        private string _devId;
        public string DevId
        {
            get { return _devId; }
            set { Set(() => DevId, ref _devId, value); }
        }

        private int _nId;
        public int NId
        {
            get { return _nId; }
            set { Set(() => NId, ref _nId, value); }
        }

        private string _devName;
        public string DevName
        {
            get { return _devName; }
            set { Set(() => DevName, ref _devName, value); }
        }

        private string _plateNo;
        public string PlateNo
        {
            get { return _plateNo; }
            set { Set(() => PlateNo, ref _plateNo, value); }
        }

        private string _plateColor;
        public string PlateColor
        {
            get { return _plateColor; }
            set { Set(() => PlateColor, ref _plateColor, value); }
        }

        private string _mileage;
        public string Mileage
        {
            get { return _mileage; }
            set { Set(() => Mileage, ref _mileage, value); }
        }

        private string _spd;
        public string Spd
        {
            get { return _spd; }
            set { Set(() => Spd, ref _spd, value); }
        }

        private double _lat;
        public double Lat
        {
            get { return _lat; }
            set { Set(() => Lat, ref _lat, value); }
        }

        private double _lng;
        public double Lng
        {
            get { return _lng; }
            set { Set(() => Lng, ref _lng, value); }
        }

        private string _location;
        public string Location
        {
            get { return _location; }
            set { Set(() => Location, ref _location, value); }
        }

        private string _gpsTime;
        public string GpsTime
        {
            get { return _gpsTime; }
            set { Set(() => GpsTime, ref _gpsTime, value); }
        }

        private bool _hasDetailAddr;
        public bool HasDetailAddr
        {
            get { return _hasDetailAddr; }
            set { Set(() => HasDetailAddr, ref _hasDetailAddr, value); }
        }
    }
}
