/*
 * Carries the video settings of a single logical channel. It has a display name, the logical
 * channel number, and the same real-time and stored stream parameters and OSD flags found in
 * Jt1076AvPropertiesModel. In addition, UseOsd acts as a separate overlay switch. Apart from
 * ChannelName, every property stores its value through the inherited Set helper with a lambda
 * naming the property. There is no constructor, so numbers start at zero, flags at false and
 * ChannelName at null.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class Jt1076VideoChannelModel : ObservableBase
    {
        /// <summary>
        /// ChannelName is a plain auto-property, so changing it does not go through Set the way
        /// every other property here does.
        /// </summary>
        public string ChannelName { get; set; }

        /// <summary>
        /// Logical channel number, a signed int with no range check.
        /// </summary>
        private int _logicalChannel;
        /// <summary>
        /// 逻辑通道号
        /// </summary>
        public int LogicalChannel
        {
            get { return _logicalChannel; }
            set { Set(() => LogicalChannel, ref _logicalChannel, value); }
        }

        /// <summary>
        /// The real-time group holds encoding mode, resolution, key-frame interval, frame rate and
        /// bit rate, matching Jt1076AvPropertiesModel field for field.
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
        /// Key-frame interval and bit rate are uint and cannot go negative. The other stream
        /// settings are signed int.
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
        /// The stored-stream group mirrors the real-time group with identical types, so keep the
        /// two in step when changing either.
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

        /// <summary>
        /// Any uint up to uint.MaxValue is accepted, with no unit or range enforced here.
        /// </summary>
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
        /// UseOsd is stored on its own. Setting it to false does not clear or change the individual
        /// overlay flags below, which keep their values.
        /// </summary>
        private bool _useOsd;
        /// <summary>
        /// 使用OSD叠加
        /// </summary>
        public bool UseOsd
        {
            get { return _useOsd; }
            set { Set(() => UseOsd, ref _useOsd, value); }
        }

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
        /// Channel is a bool overlay flag here, distinct from the int LogicalChannel above.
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
        /// Driving-time overlay is the last of the overlay flags and, like the rest, starts false.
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
}
