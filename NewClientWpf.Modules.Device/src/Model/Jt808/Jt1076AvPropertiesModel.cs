/*
 * Holds the video encoding parameters for two streams, real-time and stored, along with a set of
 * independent OSD overlay flags and a sound switch. Each stream has the same five settings:
 * encoding mode, resolution, key-frame interval, frame rate and target bit rate. Every property
 * stores its value through the inherited Set helper with a lambda naming the property. There is no
 * constructor, so all numbers start at zero and all flags at false. The class applies no ranges or
 * cross-checks between fields.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    #region 实时流和存储流
    /// <summary>
    /// The region wraps the whole class, so both stream groups and the OSD flags sit inside it.
    /// </summary>
    public class Jt1076AvPropertiesModel : ObservableBase
    {
        /// <summary>
        /// Encoding mode and resolution are plain ints, and this class does not interpret or limit
        /// their values.
        /// </summary>
        private int _realStreamEncodingMode;
        /// <summary>
        /// 实时流视频编码模式
        /// </summary>
        public int RealStreamEncodingMode
        {
            get { return _realStreamEncodingMode; }
            set { Set(() => RealStreamEncodingMode, ref _realStreamEncodingMode, value); }
        }

        private int _realStreamResolution;
        /// <summary>
        /// 实时流视频分辨率
        /// </summary>
        public int RealStreamResolution
        {
            get { return _realStreamResolution; }
            set { Set(() => RealStreamResolution, ref _realStreamResolution, value); }
        }

        /// <summary>
        /// Key-frame interval and bit rate are uint, so they cannot hold negative values. Frame
        /// rate, encoding mode and resolution are signed int.
        /// </summary>
        private uint _realStreamKeyFrameCount;
        /// <summary>
        /// 实时流关键帧间隔
        /// </summary>
        public uint RealStreamKeyFrameCount
        {
            get { return _realStreamKeyFrameCount; }
            set { Set(() => RealStreamKeyFrameCount, ref _realStreamKeyFrameCount, value); }
        }

        private int _realStreamFrameRate;
        /// <summary>
        /// 实时流视频帧率
        /// </summary>
        public int RealStreamFrameRate
        {
            get { return _realStreamFrameRate; }
            set { Set(() => RealStreamFrameRate, ref _realStreamFrameRate, value); }
        }

        /// <summary>
        /// Unit and range are not enforced here. Any uint from 0 up to uint.MaxValue is accepted.
        /// </summary>
        private uint _realStreamBitRate;
        /// <summary>
        /// 实时流目标总码率
        /// </summary>
        public uint RealStreamBitRate
        {
            get { return _realStreamBitRate; }
            set { Set(() => RealStreamBitRate, ref _realStreamBitRate, value); }
        }

        /// <summary>
        /// The stored-stream properties mirror the real-time ones one for one, with the same types.
        /// A change to one group usually needs the matching change in the other.
        /// </summary>
        private int _storedStreamEncodingMode;
        /// <summary>
        /// 存储流视频编码模式
        /// </summary>
        public int StoredStreamEncodingMode
        {
            get { return _storedStreamEncodingMode; }
            set { Set(() => StoredStreamEncodingMode, ref _storedStreamEncodingMode, value); }
        }

        private int _storedStreamResolution;
        /// <summary>
        /// 存储流视频分辨率
        /// </summary>
        public int StoredStreamResolution
        {
            get { return _storedStreamResolution; }
            set { Set(() => StoredStreamResolution, ref _storedStreamResolution, value); }
        }

        private uint _storedStreamKeyFrameCount;
        /// <summary>
        /// 存储流关键帧间隔
        /// </summary>
        public uint StoredStreamKeyFrameCount
        {
            get { return _storedStreamKeyFrameCount; }
            set { Set(() => StoredStreamKeyFrameCount, ref _storedStreamKeyFrameCount, value); }
        }

        private int _storedStreamFrameRate;
        /// <summary>
        /// 存储流视频帧率
        /// </summary>
        public int StoredStreamFrameRate
        {
            get { return _storedStreamFrameRate; }
            set { Set(() => StoredStreamFrameRate, ref _storedStreamFrameRate, value); }
        }

        private uint _storedStreamBitRate;
        /// <summary>
        /// 存储流目标总码率
        /// </summary>
        public uint StoredStreamBitRate
        {
            get { return _storedStreamBitRate; }
            set { Set(() => StoredStreamBitRate, ref _storedStreamBitRate, value); }
        }

        /// <summary>
        /// Sound is a single switch shared by both streams, not a per-stream setting.
        /// </summary>
        private bool _enableSound;
        /// <summary>
        /// 启用声音
        /// </summary>
        public bool EnableSound
        {
            get { return _enableSound; }
            set { Set(() => EnableSound, ref _enableSound, value); }
        }

        /// <summary>
        /// The OSD flags that follow are independent bools. This class has no master OSD switch,
        /// unlike Jt1076VideoChannelModel, which adds UseOsd.
        /// </summary>
        private bool _osdDateTime;
        /// <summary>
        /// 时间OSD
        /// </summary>
        public bool OsdDateTime
        {
            get { return _osdDateTime; }
            set { Set(() => OsdDateTime, ref _osdDateTime, value); }
        }

        private bool _plate;
        /// <summary>
        /// 车牌OSD
        /// </summary>
        public bool Plate
        {
            get { return _plate; }
            set { Set(() => Plate, ref _plate, value); }
        }

        /// <summary>
        /// Channel here is a bool overlay flag. It is not a channel number like the int Channel on
        /// Jt1076Channel.
        /// </summary>
        private bool _channel;
        /// <summary>
        /// 通道OSD
        /// </summary>
        public bool Channel
        {
            get { return _channel; }
            set { Set(() => Channel, ref _channel, value); }
        }

        private bool _position;
        /// <summary>
        /// 位置OSD
        /// </summary>
        public bool Position
        {
            get { return _position; }
            set { Set(() => Position, ref _position, value); }
        }

        private bool _vssSpeed;
        /// <summary>
        /// 行驶记录速度OSD
        /// </summary>
        public bool VssSpeed
        {
            get { return _vssSpeed; }
            set { Set(() => VssSpeed, ref _vssSpeed, value); }
        }

        private bool _gnssSpeed;
        /// <summary>
        /// 卫星定位速度OSD
        /// </summary>
        public bool GnssSpeed
        {
            get { return _gnssSpeed; }
            set { Set(() => GnssSpeed, ref _gnssSpeed, value); }
        }

        /// <summary>
        /// Driving-time overlay is the last of the overlay flags, and like the others it defaults
        /// to false.
        /// </summary>
        private bool _drivingTime;
        /// <summary>
        /// 驾驶时长OSD
        /// </summary>
        public bool DrivingTime
        {
            get { return _drivingTime; }
            set { Set(() => DrivingTime, ref _drivingTime, value); }
        }
    }

    #endregion
}
