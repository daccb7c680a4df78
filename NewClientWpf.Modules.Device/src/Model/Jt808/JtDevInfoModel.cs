using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// Terminal basic info edited on the device info page. The single CAN collection word is held
    /// split into its interval, channel, frame type, collect type and CAN id fields.
    /// </summary>
    public class JtDevInfoModel : ObservableBase
    {
        private int _provinceId;
        public int ProvinceId
        {
            get { return _provinceId; }
            set { Set(() => ProvinceId, ref _provinceId, value); }
        }

        private int _cityId;
        public int CityId
        {
            get { return _cityId; }
            set { Set(() => CityId, ref _cityId, value); }
        }

        private string _mac;
        public string Mac
        {
            get { return _mac; }
            set { Set(() => Mac, ref _mac, value); }
        }

        private string _plateNumber;
        public string PlateNumber
        {
            get { return _plateNumber; }
            set { Set(() => PlateNumber, ref _plateNumber, value); }
        }

        private int _plateColor;
        public int PlateColor
        {
            get { return _plateColor; }
            set { Set(() => PlateColor, ref _plateColor, value); }
        }

        private int _tcpAnswerTimeout;
        public int TcpAnswerTimeout
        {
            get { return _tcpAnswerTimeout; }
            set { Set(() => TcpAnswerTimeout, ref _tcpAnswerTimeout, value); }
        }

        private int _tcpRepeatCount;
        public int TcpRepeatCount
        {
            get { return _tcpRepeatCount; }
            set { Set(() => TcpRepeatCount, ref _tcpRepeatCount, value); }
        }

        private int _udpAnswerTimeout;
        public int UdpAnswerTimeout
        {
            get { return _udpAnswerTimeout; }
            set { Set(() => UdpAnswerTimeout, ref _udpAnswerTimeout, value); }
        }

        private int _udpRepeatCount;
        public int UdpRepeatCount
        {
            get { return _udpRepeatCount; }
            set { Set(() => UdpRepeatCount, ref _udpRepeatCount, value); }
        }

        private int _smsAnswerTimeout;
        public int SmsAnswerTimeout
        {
            get { return _smsAnswerTimeout; }
            set { Set(() => SmsAnswerTimeout, ref _smsAnswerTimeout, value); }
        }

        private int _smsRepeatCount;
        public int SmsRepeatCount
        {
            get { return _smsRepeatCount; }
            set { Set(() => SmsRepeatCount, ref _smsRepeatCount, value); }
        }

        private uint _heartBeat;
        public uint HeartBeat
        {
            get { return _heartBeat; }
            set { Set(() => HeartBeat, ref _heartBeat, value); }
        }

        private int _gnssLocationMode;
        public int GnssLocationMode
        {
            get { return _gnssLocationMode; }
            set { Set(() => GnssLocationMode, ref _gnssLocationMode, value); }
        }

        private uint _gnssBaudRate;
        public uint GnssBaudRate
        {
            get { return _gnssBaudRate; }
            set { Set(() => GnssBaudRate, ref _gnssBaudRate, value); }
        }

        private uint _gnssOutputFrequency;
        public uint GnssOutputFrequency
        {
            get { return _gnssOutputFrequency; }
            set { Set(() => GnssOutputFrequency, ref _gnssOutputFrequency, value); }
        }

        private uint _gnssCollectionFrequency;
        public uint GnssCollectionFrequency
        {
            get { return _gnssCollectionFrequency; }
            set { Set(() => GnssCollectionFrequency, ref _gnssCollectionFrequency, value); }
        }

        private uint _gnssLocationDataUploadWay;
        public uint GnssLocationDataUploadWay
        {
            get { return _gnssLocationDataUploadWay; }
            set { Set(() => GnssLocationDataUploadWay, ref _gnssLocationDataUploadWay, value); }
        }

        private uint _gnssLocationDataUploadSet;
        public uint GnssLocationDataUploadSet
        {
            get { return _gnssLocationDataUploadSet; }
            set { Set(() => GnssLocationDataUploadSet, ref _gnssLocationDataUploadSet, value); }
        }

        private uint _canChn1CollectionTimeSpan;
        public uint CanChn1CollectionTimeSpan
        {
            get { return _canChn1CollectionTimeSpan; }
            set { Set(() => CanChn1CollectionTimeSpan, ref _canChn1CollectionTimeSpan, value); }
        }

        private uint _canChn1UploadTimeSpan;
        public uint CanChn1UploadTimeSpan
        {
            get { return _canChn1UploadTimeSpan; }
            set { Set(() => CanChn1UploadTimeSpan, ref _canChn1UploadTimeSpan, value); }
        }

        private uint _canChn2CollectionTimeSpan;
        public uint CanChn2CollectionTimeSpan
        {
            get { return _canChn2CollectionTimeSpan; }
            set { Set(() => CanChn2CollectionTimeSpan, ref _canChn2CollectionTimeSpan, value); }
        }

        private uint _canChn2UploadTimeSpan;
        public uint CanChn2UploadTimeSpan
        {
            get { return _canChn2UploadTimeSpan; }
            set { Set(() => CanChn2UploadTimeSpan, ref _canChn2UploadTimeSpan, value); }
        }

        private long _canSingleCollectInterval;
        public long CanSingleCollectInterval
        {
            get { return _canSingleCollectInterval; }
            set { Set(() => CanSingleCollectInterval, ref _canSingleCollectInterval, value); }
        }

        private long _canSingleCanChn;
        public long CanSingleCanChn
        {
            get { return _canSingleCanChn; }
            set { Set(() => CanSingleCanChn, ref _canSingleCanChn, value); }
        }

        private long _canSingleFrameType;
        public long CanSingleFrameType
        {
            get { return _canSingleFrameType; }
            set { Set(() => CanSingleFrameType, ref _canSingleFrameType, value); }
        }

        private long _canSingleDataCollectType;
        public long CanSingleDataCollectType
        {
            get { return _canSingleDataCollectType; }
            set { Set(() => CanSingleDataCollectType, ref _canSingleDataCollectType, value); }
        }

        private long _canSingleCanId;
        public long CanSingleCanId
        {
            get { return _canSingleCanId; }
            set { Set(() => CanSingleCanId, ref _canSingleCanId, value); }
        }
    }
}
