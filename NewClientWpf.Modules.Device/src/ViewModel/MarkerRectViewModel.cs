namespace NewClientWpf.Modules.Device.ViewModel {
 
    /// <summary>
    /// Bindable record for one map marker area. Its setters only store values, so nothing here
    /// keeps start below end or ties the corner fields to JingDu, WeiDu or Radius.
    /// </summary>
    public class MarkerRectViewModel : Infrastructure.ObservableBase
    {
        /// <summary>
        /// 标记名称
        /// </summary>
        private string _markerName;
        /// <summary>
        /// 标记名称
        /// </summary>
        public string MarkerName
        {
            get { return _markerName; }
            set { Set(() => MarkerName, ref _markerName, value); }
        }
        /// <summary>
        /// 标记类型
        /// </summary>
        private int _markerType;
        /// <summary>
        /// 标记类型
        /// </summary>
        public int MarkerType
        {
            get { return _markerType; }
            // MarkerType and TabSubType are raw ints with no range check here, so any value
            // reaches the view.
            set { Set(() => MarkerType, ref _markerType, value); }
        }
        /// <summary>
        /// 范围子类
        /// </summary>
        private int _tabSubType;
        /// <summary>
        /// 范围子类
        /// </summary>
        public int TabSubType
        {
            get { return _tabSubType; }
            set { Set(() => TabSubType, ref _tabSubType, value); }
        }
        /// <summary>
        /// 范围子类描述
        /// </summary>
        private string _tabSubTypeDesc;
        /// <summary>
        /// 范围子类描述
        /// </summary>
        public string TabSubTypeDesc
        {
            get { return _tabSubTypeDesc; }
            set { Set(() => TabSubTypeDesc, ref _tabSubTypeDesc, value); }
        }
        /// <summary>
        /// 标记描述
        /// </summary>
        private string _markerDesc;
        /// <summary>
        /// 标记描述
        /// </summary>
        public string MarkerDesc
        {
            get { return _markerDesc; }
            set { Set(() => MarkerDesc, ref _markerDesc, value); }
        }
        /// <summary>
        /// 标记颜色
        /// </summary>
        private string _markerColor;
        /// <summary>
        /// 标记颜色
        /// </summary>
        public string MarkerColor
        {
            get { return _markerColor; }
            set { Set(() => MarkerColor, ref _markerColor, value); }
        }
        /// <summary>
        /// 是否允许普通用户调阅
        /// </summary>
        private bool _allowUserView;
        /// <summary>
        /// 是否允许普通用户调阅
        /// </summary>
        public bool AllowUserView
        {
            get { return _allowUserView; }
            set { Set(() => AllowUserView, ref _allowUserView, value); }
        }
        /// <summary>
        /// 地图句柄
        /// </summary>
        private int _mapHandle;
        /// <summary>
        /// 地图句柄
        /// </summary>
        public int MapHandle
        {
            get { return _mapHandle; }
            set { Set(() => MapHandle, ref _mapHandle, value); }
        }
        /// <summary>
        /// 标记句柄
        /// </summary>
        private int _markerHandle;
        /// <summary>
        /// 标记句柄
        /// </summary>
        public int MarkerHandle
        {
            get { return _markerHandle; }
            set { Set(() => MarkerHandle, ref _markerHandle, value); }
        }
        /// <summary>
        /// 经度
        /// </summary>
        private double _jingDuStart;
        /// <summary>
        /// 经度
        /// </summary>
        public double JingDuStart
        {
            get { return _jingDuStart; }
            // JingWeiStart is rebuilt from JingDuStart and WeiDuStart on each read, e.g. 116.4 and
            // 39.9 give "116.4,39.9"; only JingDuStart is named in this notification, so a bound
            // view of JingWeiStart keeps its old text.
            set { Set(() => JingDuStart, ref _jingDuStart, value); }
        }
        /// <summary>
        /// 经度
        /// </summary>
        private double _jingDuEnd;
        /// <summary>
        /// 经度
        /// </summary>
        public double JingDuEnd
        {
            get { return _jingDuEnd; }
            // The same holds for JingWeiEnd. The doubles become text with the current culture, so
            // where the decimal mark is a comma the numbers and the separating comma run together.
            set { Set(() => JingDuEnd, ref _jingDuEnd, value); }
        }
        /// <summary>
        /// 纬度
        /// </summary>
        private double _weiDuStart;
        /// <summary>
        /// 纬度
        /// </summary>
        public double WeiDuStart
        {
            get { return _weiDuStart; }
            set { Set(() => WeiDuStart, ref _weiDuStart, value); }
        }
        /// <summary>
        /// 纬度
        /// </summary>
        private double _weiDuEnd;
        /// <summary>
        /// 纬度
        /// </summary>
        public double WeiDuEnd
        {
            get { return _weiDuEnd; }
            set { Set(() => WeiDuEnd, ref _weiDuEnd, value); }
        }
        /// <summary>
        /// 经度
        /// </summary>
        private string _jingDu;
        /// <summary>
        /// 经度
        /// </summary>
        public string JingDu
        {
            // Text coordinates kept apart from the double corners above; nothing in this class
            // converts between the two.
            get { return _jingDu; }
            set { Set(() => JingDu, ref _jingDu, value); }
        }
        /// <summary>
        /// 纬度
        /// </summary>
        private string _weiDu;
        /// <summary>
        /// 纬度
        /// </summary>
        public string WeiDu
        {
            get { return _weiDu; }
            set { Set(() => WeiDu, ref _weiDu, value); }
        }
        /// <summary>
        /// 半径
        /// </summary>
        private uint _radius;
        /// <summary>
        /// 半径
        /// </summary>
        public uint Radius
        {
            // Unsigned, so a radius can be zero but never negative.
            get { return _radius; }
            set { Set(() => Radius, ref _radius, value); }
        }
        /// <summary>
        /// 起点
        /// </summary>
        public string JingWeiStart { get { return JingDuStart + "," + WeiDuStart; } }
        /// <summary>
        /// 终点
        /// </summary>
        public string JingWeiEnd { get { return JingDuEnd + "," + WeiDuEnd; } }
        /// <summary>
        /// 描述
        /// </summary>
        private string _statusDesc;
        /// <summary>
        /// 描述
        /// </summary>
        public string StatusDesc
        {
            get { return _statusDesc; }
            set { Set(() => StatusDesc, ref _statusDesc, value); }
        }

        /// <summary>
        /// 是否来自轨迹
        /// </summary>
        public bool IsFromTrack { get; set; }

        /// <summary>
        /// 地图类型
        /// </summary>
        public int MapType { get; set; }
        /// <summary>
        /// 缩放类型
        /// </summary>
        public int ZoomLevel { get; set; }
        /// <summary>
        /// 地图图像层次
        /// </summary>
        public int ZoomMapType { get; set; }
    }
}
