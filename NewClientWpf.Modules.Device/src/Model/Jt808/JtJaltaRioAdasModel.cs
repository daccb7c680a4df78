/*
 * Extends the base ADAS model with a side-lane alarm group and, for six alarm types, a triple of
 * integers: main stream, sub stream and capture channel. Every property uses the same getter and
 * Set pattern as the base class. No constructor is declared, so the implicit one runs the base
 * constructor first. Inherited settings therefore get their defaults, while all 22 fields added
 * here start at 0.
 */
namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// 扩展ADAS参数设置模型（含码流与抓拍通道）
    /// </summary>
    public class JtJaltaRioAdasModel : JtAdasModel
    {
        /// <summary>
        /// The fields come in triples per prefix (bAAU, fCAAU, fCLAAU, lOAAU, pCAAU, vDTCMAAU),
        /// each holding CaptureChn, MainStream and SubStream. The remaining four fields belong to
        /// the sLCLanes group.
        /// </summary>
        private int _bAAUCaptureChn;
        private int _bAAUMainStream;
        private int _bAAUSubStream;
        private int _fCAAUCaptureChn;
        private int _fCAAUMainStream;
        private int _fCAAUSubStream;
        private int _fCLAAUCaptureChn;
        private int _fCLAAUMainStream;
        private int _fCLAAUSubStream;
        private int _lOAAUCaptureChn;
        private int _lOAAUMainStream;
        private int _lOAAUSubStream;
        private int _pCAAUCaptureChn;
        private int _pCAAUMainStream;
        private int _pCAAUSubStream;
        private int _sLCLanesRecordTimeAfterBefore;
        private int _sLCLanesTakePhotoCount;
        private int _sLCLanesTakePhotoTimeInterval;
        private int _sLCLanesThresholdLevelSpeed;
        private int _vDTCMAAUCaptureChn;
        private int _vDTCMAAUMainStream;
        private int _vDTCMAAUSubStream;

        // 侧道偏离报警参数
        public int sLCLanesThresholdLevelSpeed { get { return _sLCLanesThresholdLevelSpeed; } set { Set(() => sLCLanesThresholdLevelSpeed, ref _sLCLanesThresholdLevelSpeed, value); } }// 报警判定速度阈值(单位km/h)
        /// <summary>
        /// The sLCLanes group mirrors the base pattern of speed, record time, photo count and
        /// interval, but is written as one-line properties. It gets no defaults, so all four values
        /// read 0 until assigned, unlike the 50/5/3/2 defaults of the base groups.
        /// </summary>
        public int sLCLanesRecordTimeAfterBefore { get { return _sLCLanesRecordTimeAfterBefore; } set { Set(() => sLCLanesRecordTimeAfterBefore, ref _sLCLanesRecordTimeAfterBefore, value); } }// 报警录像前后时间长度
        public int sLCLanesTakePhotoCount { get { return _sLCLanesTakePhotoCount; } set { Set(() => sLCLanesTakePhotoCount, ref _sLCLanesTakePhotoCount, value); } }// 报警抓拍照片张数
        public int sLCLanesTakePhotoTimeInterval { get { return _sLCLanesTakePhotoTimeInterval; } set { Set(() => sLCLanesTakePhotoTimeInterval, ref _sLCLanesTakePhotoTimeInterval, value); } }// 报警抓拍时间间隔

        /// <summary>
        /// bytes[0]:盲区主码流
        /// bytes[1]:盲区子码流
        /// bytes[2]:盲区抓拍通道
        /// </summary>
        public int bAAUMainStream
        {
            // Each triple's summary ties its three values to byte positions: main stream at index
            // 0, sub stream at 1 and capture channel at 2. They are kept here as separate ints, so
            // code that packs them into bytes must keep that order. Only values from 0 to 255 fit
            // in a byte unchanged.
            get { return _bAAUMainStream; }
            set { Set(() => bAAUMainStream, ref _bAAUMainStream, value); }
        }

        /// <summary>
        /// bytes[0]:盲区主码流
        /// bytes[1]:盲区子码流
        /// bytes[2]:盲区抓拍通道
        /// </summary>
        public int bAAUSubStream
        {
            // Sub stream of the bAAU triple, position 1 in the order above.
            get { return _bAAUSubStream; }
            set { Set(() => bAAUSubStream, ref _bAAUSubStream, value); }
        }

        /// <summary>
        /// bytes[0]:盲区主码流
        /// bytes[1]:盲区子码流
        /// bytes[2]:盲区抓拍通道
        /// </summary>
        public int bAAUCaptureChn
        {
            // The capture channel completes the bAAU triple. In every triple it is declared after
            // the two stream properties, even though its field comes first.
            get { return _bAAUCaptureChn; }
            set { Set(() => bAAUCaptureChn, ref _bAAUCaptureChn, value); }
        }

        /// <summary>
        /// bytes[0]:侧道偏离主码流
        /// bytes[1]:侧道偏离子码流
        /// bytes[2]:侧道偏离抓拍通道
        /// </summary>
        public int fCLAAUMainStream
        {
            // The fCLAAU triple follows the same three-position layout; its summary describes
            // side-lane departure, the same words used for the sLCLanes group.
            get { return _fCLAAUMainStream; }
            set { Set(() => fCLAAUMainStream, ref _fCLAAUMainStream, value); }
        }

        /// <summary>
        /// bytes[0]:侧道偏离主码流
        /// bytes[1]:侧道偏离子码流
        /// bytes[2]:侧道偏离抓拍通道
        /// </summary>
        public int fCLAAUSubStream
        {
            get { return _fCLAAUSubStream; }
            set { Set(() => fCLAAUSubStream, ref _fCLAAUSubStream, value); }
        }

        /// <summary>
        /// bytes[0]:侧道偏离主码流
        /// bytes[1]:侧道偏离子码流
        /// bytes[2]:侧道偏离抓拍通道
        /// </summary>
        public int fCLAAUCaptureChn
        {
            get { return _fCLAAUCaptureChn; }
            set { Set(() => fCLAAUCaptureChn, ref _fCLAAUCaptureChn, value); }
        }

        /// <summary>
        /// bytes[0]:车道偏移主码流
        /// bytes[1]:车道偏移子码流
        /// bytes[2]:车道偏移抓拍通道
        /// </summary>
        public int lOAAUMainStream
        {
            // The lOAAU triple holds stream and channel values for lane offset, separate from the
            // base class's LanesOffset thresholds.
            get { return _lOAAUMainStream; }
            set { Set(() => lOAAUMainStream, ref _lOAAUMainStream, value); }
        }

        /// <summary>
        /// bytes[0]:车道偏移主码流
        /// bytes[1]:车道偏移子码流
        /// bytes[2]:车道偏移抓拍通道
        /// </summary>
        public int lOAAUSubStream
        {
            get { return _lOAAUSubStream; }
            set { Set(() => lOAAUSubStream, ref _lOAAUSubStream, value); }
        }

        /// <summary>
        /// bytes[0]:车道偏移主码流
        /// bytes[1]:车道偏移子码流
        /// bytes[2]:车道偏移抓拍通道
        /// </summary>
        public int lOAAUCaptureChn
        {
            get { return _lOAAUCaptureChn; }
            set { Set(() => lOAAUCaptureChn, ref _lOAAUCaptureChn, value); }
        }

        // 前向碰撞 报警参数：
        /// <summary>
        /// bytes[0]:前向碰撞主码流
        /// bytes[1]:前向碰撞子码流
        /// bytes[2]:前向碰撞抓拍通道
        /// </summary>
        public int fCAAUMainStream
        {
            // The fCAAU triple covers forward collision, laid out main, sub, capture like the
            // others.
            get { return _fCAAUMainStream; }
            set { Set(() => fCAAUMainStream, ref _fCAAUMainStream, value); }
        }

        /// <summary>
        /// bytes[0]:前向碰撞主码流
        /// bytes[1]:前向碰撞子码流
        /// bytes[2]:前向碰撞抓拍通道
        /// </summary>
        public int fCAAUSubStream
        {
            get { return _fCAAUSubStream; }
            set { Set(() => fCAAUSubStream, ref _fCAAUSubStream, value); }
        }

        /// <summary>
        /// bytes[0]:前向碰撞主码流
        /// bytes[1]:前向碰撞子码流
        /// bytes[2]:前向碰撞抓拍通道
        /// </summary>
        public int fCAAUCaptureChn
        {
            get { return _fCAAUCaptureChn; }
            set { Set(() => fCAAUCaptureChn, ref _fCAAUCaptureChn, value); }
        }

        /// <summary>
        /// bytes[0]:行人碰撞主码流
        /// bytes[1]:行人碰撞子码流
        /// bytes[2]:行人碰撞抓拍通道
        /// </summary>
        public int pCAAUMainStream
        {
            // The pCAAU triple covers pedestrian collision; its thresholds sit in the base class's
            // PCollision properties.
            get { return _pCAAUMainStream; }
            set { Set(() => pCAAUMainStream, ref _pCAAUMainStream, value); }
        }

        /// <summary>
        /// bytes[0]:行人碰撞主码流
        /// bytes[1]:行人碰撞子码流
        /// bytes[2]:行人碰撞抓拍通道
        /// </summary>
        public int pCAAUSubStream
        {
            get { return _pCAAUSubStream; }
            set { Set(() => pCAAUSubStream, ref _pCAAUSubStream, value); }
        }

        /// <summary>
        /// bytes[0]:行人碰撞主码流
        /// bytes[1]:行人碰撞子码流
        /// bytes[2]:行人碰撞抓拍通道
        /// </summary>
        public int pCAAUCaptureChn
        {
            get { return _pCAAUCaptureChn; }
            set { Set(() => pCAAUCaptureChn, ref _pCAAUCaptureChn, value); }
        }

        /// <summary>
        /// bytes[0]:车距监控主码流
        /// bytes[1]:车距监控子码流
        /// bytes[2]:车距监控抓拍通道
        /// </summary>
        public int vDTCMAAUMainStream
        {
            // The vDTCMAAU triple covers following-distance monitoring, whose base-class
            // thresholds use both the VDMonitor and VDTCMonitor prefixes.
            get { return _vDTCMAAUMainStream; }
            set { Set(() => vDTCMAAUMainStream, ref _vDTCMAAUMainStream, value); }
        }

        /// <summary>
        /// bytes[0]:车距监控主码流
        /// bytes[1]:车距监控子码流
        /// bytes[2]:车距监控抓拍通道
        /// </summary>
        public int vDTCMAAUSubStream
        {
            get { return _vDTCMAAUSubStream; }
            set { Set(() => vDTCMAAUSubStream, ref _vDTCMAAUSubStream, value); }
        }

        /// <summary>
        /// bytes[0]:车距监控主码流
        /// bytes[1]:车距监控子码流
        /// bytes[2]:车距监控抓拍通道
        /// </summary>
        public int vDTCMAAUCaptureChn
        {
            // This is the last of the 18 triple properties; like the rest, it starts at 0 because
            // nothing in this class assigns it.
            get { return _vDTCMAAUCaptureChn; }
            set { Set(() => vDTCMAAUCaptureChn, ref _vDTCMAAUCaptureChn, value); }
        }
    }
}
