/*
 * Observable settings for one rectangular area on a device, given by a top-left and a bottom-right
 * latitude/longitude pair. It has the same identity, time window, speed and flag members as the
 * polygon model. AreaProperties packs flags that read-only int getters return as single bits,
 * while the bool flags are separate editable fields this class never syncs with that word. The
 * constructor sets the type strings, window and speed defaults; the corner coordinates and the
 * flag word start at zero.
 */
using NewClientWpf.Infrastructure;
using System;

namespace NewClientWpf.Model
{
    public class RectangleSetModel : ObservableBase
    {
        string _devId;
        /// <summary>
        /// 设备id
        /// </summary>
        public string DevId
        {
            get { return this._devId; }
            set { base.Set(() => this.DevId, ref this._devId, value); }
        }

        string _Name;
        /// <summary>
        /// 区域名称
        /// </summary>
        public string Name
        {
            get { return this._Name; }
            set { base.Set(() => this.Name, ref this._Name, value); }
        }

        string _DevName;
        /// <summary>
        /// 设备名称
        /// </summary>
        public string DevName
        {
            get { return this._DevName; }
            set { base.Set(() => this.DevName, ref this._DevName, value); }
        }

        string _operType;
        /// <summary>
        /// 操作类型
        /// </summary>
        public string OperType
        {
            get { return this._operType; }
            set { base.Set(() => this.OperType, ref this._operType, value); }
        }

        /// <summary>
        /// Held as a string, so the constructor converts the integer 1 with ToString.
        /// </summary>
        string _areaType;
        /// <summary>
        /// 区域类型
        /// </summary>
        public string AreaType
        {
            get
            {
                return this._areaType;
            }
            set
            {
                base.Set(() => this.AreaType, ref this._areaType, value);
            }
        }

        /// <summary>
        /// Starts at 1 from the constructor rather than 0.
        /// </summary>
        int _areaId;
        /// <summary>
        /// 区域ID
        /// </summary>
        public int AreaId
        {
            get { return this._areaId; }
            set { base.Set(() => this.AreaId, ref this._areaId, value); }
        }

        /// <summary>
        /// The four corner setters accept any double, so top-left need not lie north-west of
        /// bottom-right. Each corner starts at 0.0.
        /// </summary>
        double _leftTopLat;
        /// <summary>
        /// 左上纬度
        /// </summary>
        public double LeftTopLat
        {
            get { return this._leftTopLat; }
            set { base.Set(() => this.LeftTopLat, ref this._leftTopLat, value); }
        }

        double _leftTopLng;
        /// <summary>
        /// 左上经度
        /// </summary>
        public double LeftTopLng
        {
            get { return this._leftTopLng; }
            set { base.Set(() => this.LeftTopLng, ref this._leftTopLng, value); }
        }

        double _rightBottomLat;
        /// <summary>
        /// 右下纬度
        /// </summary>
        public double RightBottomLat
        {
            get { return this._rightBottomLat; }
            set { base.Set(() => this.RightBottomLat, ref this._rightBottomLat, value); }
        }
        double _rightBottomLng;
        /// <summary>
        /// 右下经度
        /// </summary>
        public double RightBottomLng
        {
            get { return this._rightBottomLng; }
            set { base.Set(() => this.RightBottomLng, ref this._rightBottomLng, value); }
        }

        DateTime _startTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime
        {
            get { return this._startTime; }
            set { base.Set(() => this.StartTime, ref this._startTime, value); }
        }

        DateTime _endTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime
        {
            get { return this._endTime; }
            set { base.Set(() => this.EndTime, ref this._endTime, value); }
        }

        /// <summary>
        /// Text copies of the window with their own fields. They are not derived from StartTime or
        /// EndTime and start as null.
        /// </summary>
        string _startTimeStr;
        /// <summary>
        /// 开始时间
        /// </summary>
        public string StartTimeStr
        {
            get { return this._startTimeStr; }
            set { base.Set(() => this.StartTimeStr, ref this._startTimeStr, value); }
        }

        string _endTimeStr;
        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndTimeStr
        {
            get { return this._endTimeStr; }
            set { base.Set(() => this.EndTimeStr, ref this._endTimeStr, value); }
        }

        /// <summary>
        /// The constructor sets MaxSpeed to 100 and OverSpeedDuration to 10. MaxSpeedAtNight is
        /// left at 0.
        /// </summary>
        int _maxSpeed;
        /// <summary>
        /// 最大速度
        /// </summary>
        public int MaxSpeed
        {
            get { return this._maxSpeed; }
            set { base.Set(() => this.MaxSpeed, ref this._maxSpeed, value); }
        }

        int _overSpeedDuration;
        /// <summary>
        /// 超速持续时间
        /// </summary>
        public int OverSpeedDuration
        {
            get { return this._overSpeedDuration; }
            set { base.Set(() => this.OverSpeedDuration, ref this._overSpeedDuration, value); }
        }

        /// <summary>
        /// Flag word. Each int getter below returns one of its bits as 0 or 1 and has no setter, so
        /// changing a flag there means writing this whole value.
        /// </summary>
        int _areaProperties;
        /// <summary>
        /// 属性
        /// </summary>
        public int AreaProperties
        {
            get { return this._areaProperties; }
            set { base.Set(() => this.AreaProperties, ref this._areaProperties, value); }
        }

        int _MaxSpeedAtNight;
        public int MaxSpeedAtNight
        {
            get { return this._MaxSpeedAtNight; }
            set { base.Set(() => this.MaxSpeedAtNight, ref this._MaxSpeedAtNight, value); }
        }


        /// <summary>
        /// Extraction is (AreaProperties &gt;&gt; n) &amp; 1. With 37 (binary 100101), bit 0 gives
        /// UseTimeSpan 1, bit 2 gives WarnToDriverWhenEntering 1, bit 5 gives
        /// NotifyToPlatformWhenLeaving 1, and the rest read 0.
        /// </summary>
        public int UseTimeSpan { get { return AreaProperties & 1; } }
        public int UseSpeedLimit { get { return (AreaProperties >> 1) & 1; } }
        public int WarnToDriverWhenEntering { get { return (AreaProperties >> 2) & 1; } }
        /// <summary>
        /// This line reads bit 4 and the next reads bit 3, so the leaving warning and the entering
        /// notification are swapped relative to declaration order.
        /// </summary>
        public int WarnToDriverWhenLeaving { get { return (AreaProperties >> 4) & 1; } }
        public int NotifyToPlatformWhenEntering { get { return (AreaProperties >> 3) & 1; } }
        public int NotifyToPlatformWhenLeaving { get { return (AreaProperties >> 5) & 1; } }
        /// <summary>
        /// Bits 6, 7 and 8 follow in sequence. With 448 (binary 111000000), LatType, LngType and
        /// DoorLock all read 1.
        /// </summary>
        public int LatType { get { return (AreaProperties >> 6) & 1; } }
        public int LngType { get { return (AreaProperties >> 7) & 1; } }
        public int DoorLock { get { return (AreaProperties >> 8) & 1; } }
        /// <summary>
        /// No getter covers bits 9 through 13. These two read bits 14 and 15.
        /// </summary>
        public int StartCommunication { get { return (AreaProperties >> 14) & 1; } }
        public int StartCollectionStatus { get { return (AreaProperties >> 15) & 1; } }
        /// <summary>
        /// Editable bools, one field each. Writing them does not touch AreaProperties, and writing
        /// AreaProperties does not change them.
        /// </summary>
        bool _bUseTimeSpan;
        public bool bUseTimeSpan { get { return _bUseTimeSpan; } set { base.Set(() => this.bUseTimeSpan, ref this._bUseTimeSpan, value); } }

        bool _bUseSpeedLimit;
        public bool bUseSpeedLimit { get { return _bUseSpeedLimit; } set { base.Set(() => this.bUseSpeedLimit, ref this._bUseSpeedLimit, value); } }

        bool _bWarnToDriverWhenEntering;
        public bool bWarnToDriverWhenEntering { get { return _bWarnToDriverWhenEntering; } set { base.Set(() => this.bWarnToDriverWhenEntering, ref this._bWarnToDriverWhenEntering, value); } }

        bool _bWarnToDriverWhenLeaving;
        public bool bWarnToDriverWhenLeaving { get { return _bWarnToDriverWhenLeaving; } set { base.Set(() => this.bWarnToDriverWhenLeaving, ref this._bWarnToDriverWhenLeaving, value); } }

        bool _bNotifyToPlatformWhenEntering;
        public bool bNotifyToPlatformWhenEntering { get { return _bNotifyToPlatformWhenEntering; } set { base.Set(() => this.bNotifyToPlatformWhenEntering, ref this._bNotifyToPlatformWhenEntering, value); } }

        bool _bNotifyToPlatformWhenLeaving;
        public bool bNotifyToPlatformWhenLeaving { get { return _bNotifyToPlatformWhenLeaving; } set { base.Set(() => this.bNotifyToPlatformWhenLeaving, ref this._bNotifyToPlatformWhenLeaving, value); } }

        bool _bLatType;
        public bool bLatType { get { return _bLatType; } set { base.Set(() => this.bLatType, ref this._bLatType, value); } }

        bool _bLngType;
        public bool bLngType { get { return _bLngType; } set { base.Set(() => this.bLngType, ref this._bLngType, value); } }

        bool _bDoorLock;
        public bool bDoorLock { get { return _bDoorLock; } set { base.Set(() => this.bDoorLock, ref this._bDoorLock, value); } }

        bool _bStartCommunication;
        public bool bStartCommunication { get { return _bStartCommunication; } set { base.Set(() => this.bStartCommunication, ref this._bStartCommunication, value); } }

        bool _bStartCollectionStatus;
        public bool bStartCollectionStatus { get { return _bStartCollectionStatus; } set { base.Set(() => this.bStartCollectionStatus, ref this._bStartCollectionStatus, value); } }
        /// <summary>
        /// Defaults go through the property setters. OperType and AreaType become "1", where the
        /// polygon model uses "2" for AreaType, and AreaId becomes 1. The window runs from local
        /// midnight to the moment of construction, for example 00:00 to 09:15 if built at 09:15.
        /// There is no point list; the four corner values alone define the area.
        /// </summary>
        public RectangleSetModel()
        {
            this.OperType = 1.ToString();
            this.AreaType = 1.ToString();
            this.StartTime = DateTime.Now.Date;
            this.EndTime = DateTime.Now;
            this.MaxSpeed = 100;
            this.OverSpeedDuration = 10;
            this.AreaId = 1;
        }
    }
}
