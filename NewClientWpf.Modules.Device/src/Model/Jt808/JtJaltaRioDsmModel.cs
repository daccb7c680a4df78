/*
 * Holds a set of integer settings on top of JtDsmModel, each exposed as a public property over its
 * own private backing field. Every setter hands the inherited Set three things: a lambda naming
 * the property, a reference to the field and the new value. Storing the value and any change
 * handling therefore happen inside Set, not here. The first eight properties form two groups of
 * four under the noWSB and unTSW prefixes, and the rest form seven triples of main stream, sub
 * stream and capture channel. No property reads another, so they can be assigned in any order.
 */
namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// Declares no constructor or methods, so each backing field starts at zero, the int default,
    /// until a setter runs.
    /// </summary>
    public class JtJaltaRioDsmModel : JtDsmModel
    {
        private int _noWsbThresholdLevelSpeed;
        public int noWSBThresholdLevelSpeed
        {
            get { return _noWsbThresholdLevelSpeed; }
            // The lambda must name this same property. Because it is an expression rather than a
            // string, a property renamed without updating it fails to compile instead of naming
            // the wrong property.
            set { Set(() => noWSBThresholdLevelSpeed, ref _noWsbThresholdLevelSpeed, value); }
        }
        private int _noWsbRecordTime;
        public int noWSBRecordTime
        {
            get { return _noWsbRecordTime; }
            // The field is passed by ref so Set can write it directly. No range check happens in
            // this class, so zero, negative or very large numbers are stored as given.
            set { Set(() => noWSBRecordTime, ref _noWsbRecordTime, value); }
        }
        private int _noWsbTakePhotoCount;
        public int noWSBTakePhotoCount
        {
            get { return _noWsbTakePhotoCount; }
            set { Set(() => noWSBTakePhotoCount, ref _noWsbTakePhotoCount, value); }
        }
        private int _noWsbTakePhotoTimeInterval;
        public int noWSBTakePhotoTimeInterval
        {
            get { return _noWsbTakePhotoTimeInterval; }
            set { Set(() => noWSBTakePhotoTimeInterval, ref _noWsbTakePhotoTimeInterval, value); }
        }
        /// <summary>
        /// Mirrors the noWSB group above field for field. When copying a setter between groups,
        /// change the ref field and the lambda together, or the value lands in one field while Set
        /// is told another property changed.
        /// </summary>
        private int _unTswThresholdLevelSpeed;
        public int unTSWThresholdLevelSpeed
        {
            get { return _unTswThresholdLevelSpeed; }
            set { Set(() => unTSWThresholdLevelSpeed, ref _unTswThresholdLevelSpeed, value); }
        }
        private int _unTswRecordTime;
        public int unTSWRecordTime
        {
            get { return _unTswRecordTime; }
            set { Set(() => unTSWRecordTime, ref _unTswRecordTime, value); }
        }
        
        private int _unTswTakePhotoCount;
        public int unTSWTakePhotoCount
        {
            get { return _unTswTakePhotoCount; }
            set { Set(() => unTSWTakePhotoCount, ref _unTswTakePhotoCount, value); }
        }
        
        private int _unTswTakePhotoTimeInterval;
        public int unTSWTakePhotoTimeInterval
        {
            get { return _unTswTakePhotoTimeInterval; }
            set { Set(() => unTSWTakePhotoTimeInterval, ref _unTswTakePhotoTimeInterval, value); }
        }

        /// <summary>
        /// The first stream/channel triple begins here. Each prefix gets MainStream, SubStream and
        /// CaptureChn ints using the same Set pattern, and none of them limits the value.
        /// </summary>
        private int _fDaauMainStream;
        public int fDAAUMainStream
        {
            get { return _fDaauMainStream; }
            set { Set(() => fDAAUMainStream, ref _fDaauMainStream, value); }
        }
        private int _fDaauSubStream;
        public int fDAAUSubStream
        {
            get { return _fDaauSubStream; }
            set { Set(() => fDAAUSubStream, ref _fDaauSubStream, value); }
        }
        private int _fDaauCaptureChn;
        public int fDAAUCaptureChn
        {
            get { return _fDaauCaptureChn; }
            set { Set(() => fDAAUCaptureChn, ref _fDaauCaptureChn, value); }
        }
        /// <summary>
        /// Only the property name reaches Set, through the lambda. The field name never leaves this
        /// class, so its different casing (_tOaTelAau against tOATelAAU) has no effect outside it.
        /// </summary>
        private int _tOaTelAauMainStream;
        public int tOATelAAUMainStream
        {
            get { return _tOaTelAauMainStream; }
            set { Set(() => tOATelAAUMainStream, ref _tOaTelAauMainStream, value); }
        }
        
        private int _tOaTelAauSubStream;
        public int tOATelAAUSubStream
        {
            get { return _tOaTelAauSubStream; }
            set { Set(() => tOATelAAUSubStream, ref _tOaTelAauSubStream, value); }
        }
        private int _tOaTelAauCaptureChn;
        public int tOATelAAUCaptureChn
        {
            get { return _tOaTelAauCaptureChn; }
            set { Set(() => tOATelAAUCaptureChn, ref _tOaTelAauCaptureChn, value); }
        }
        private int _smokingAauMainStream;
        public int smokingAAUMainStream
        {
            get { return _smokingAauMainStream; }
            set { Set(() => smokingAAUMainStream, ref _smokingAauMainStream, value); }
        }
        private int _smokingAauSubStream;
        public int smokingAAUSubStream
        {
            get { return _smokingAauSubStream; }
            set { Set(() => smokingAAUSubStream, ref _smokingAauSubStream, value); }
        }
        private int _smokingAauCaptureChn;
        public int smokingAAUCaptureChn
        {
            get { return _smokingAauCaptureChn; }
            set { Set(() => smokingAAUCaptureChn, ref _smokingAauCaptureChn, value); }
        }
        private int _aMaauMainStream;
        public int aMAAUMainStream
        {
            get { return _aMaauMainStream; }
            set { Set(() => aMAAUMainStream, ref _aMaauMainStream, value); }
        }
        private int _aMaauSubStream;
        public int aMAAUSubStream
        {
            get { return _aMaauSubStream; }
            set { Set(() => aMAAUSubStream, ref _aMaauSubStream, value); }
        }
        private int _aMaauCaptureChn;
        public int aMAAUCaptureChn
        {
            get { return _aMaauCaptureChn; }
            set { Set(() => aMAAUCaptureChn, ref _aMaauCaptureChn, value); }
        }

        private int _aDaauMainStream;
        public int aDAAUMainStream
        {
            get { return _aDaauMainStream; }
            set { Set(() => aDAAUMainStream, ref _aDaauMainStream, value); }
        }
        private int _aDaauSubStream;
        public int aDAAUSubStream
        {
            get { return _aDaauSubStream; }
            set { Set(() => aDAAUSubStream, ref _aDaauSubStream, value); }
        }
        private int _aDaauCaptureChn;
        public int aDAAUCaptureChn
        {
            get { return _aDaauCaptureChn; }
            set { Set(() => aDAAUCaptureChn, ref _aDaauCaptureChn, value); }
        }
        /// <summary>
        /// The noWSB and unTSW prefixes return here with AAU, but as fields separate from the
        /// threshold groups at the top. Setting one never changes the other.
        /// </summary>
        private int _noWsbaauMainStream;
        public int noWSBAAUMainStream
        {
            get { return _noWsbaauMainStream; }
            set { Set(() => noWSBAAUMainStream, ref _noWsbaauMainStream, value); }
        }
        private int _noWsbaauSubStream;
        public int noWSBAAUSubStream
        {
            get { return _noWsbaauSubStream; }
            set { Set(() => noWSBAAUSubStream, ref _noWsbaauSubStream, value); }
        }
        private int _noWsbaauCaptureChn;
        public int noWSBAAUCaptureChn
        {
            get { return _noWsbaauCaptureChn; }
            set { Set(() => noWSBAAUCaptureChn, ref _noWsbaauCaptureChn, value); }
        }

        /// <summary>
        /// This is the last triple. Adding another setting means adding a private field and
        /// property of the same shape, since nothing in this class lists the properties.
        /// </summary>
        private int _unTswaauMainStream;
        public int unTSWAAUMainStream
        {
            get { return _unTswaauMainStream; }
            set { Set(() => unTSWAAUMainStream, ref _unTswaauMainStream, value); }
        }
        private int _unTswaauSubStream;
        public int unTSWAAUSubStream
        {
            get { return _unTswaauSubStream; }
            set { Set(() => unTSWAAUSubStream, ref _unTswaauSubStream, value); }
        }
        private int _unTswaauCaptureChn;
        public int unTSWAAUCaptureChn
        {
            get { return _unTswaauCaptureChn; }
            set { Set(() => unTSWAAUCaptureChn, ref _unTswaauCaptureChn, value); }
        }
    }
}
