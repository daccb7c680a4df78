/*
 * Queries a device for its stored polygon fences and shows one at a time for reading; it can also
 * list the vertices of a polygon marker from the map. SearchPolygon clears every displayed field
 * and sends a Polygon fence query through the JT808 web-socket service. The request callbacks only
 * report failure, and the fences are read from DeviceFenceUpLoadEvent, filtered to the Polygon
 * marker type. The handler rebuilds LsPolygonModle from the reply, keeping raw coordinates, and
 * selects the first polygon; ResultSelect then copies that polygon's flags and turns its raw
 * points into scaled VertexPoints. OnSelectPolygon instead fills VertexPoints from a marker's
 * comma-separated coordinate strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Util;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Infrastructure.Interfaces;
using System.Collections.ObjectModel;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Service;
using NewClientWpf.Model.JsonModel;
using System.Linq;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Exported through MEF so that the parent query dialog can import it as its polygon tab.
    /// </summary>
    [Export]
    public class PolygonQueryViewModel : ObservableBase
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly INetworkService _networkService;
        private readonly IEventAggregator _eventAggregator;
        #region 8.4 多边形顶点集合
        /// <summary>
        /// Vertices of whichever polygon was chosen last, from either the result list or a map
        /// marker; each of these paths clears the list before filling it.
        /// </summary>
        public ObservableCollection<VertexPointModel> VertexPoints { get; set; }
        #endregion

        #region 8.5 多边形参数集合
        /// <summary>
        /// One entry per fence in the latest Polygon reply; each entry's lsPoint holds unscaled
        /// coordinates.
        /// </summary>
        public ObservableCollection<PolygonSetModel> LsPolygonModle { get; set; }
        #endregion

        public List<KeyValueModel> OperateTypeDataSource { get; set; }

        [ImportingConstructor]
        public PolygonQueryViewModel(
            IJt808NetService jt808NetService,
            INetworkService networkService,
            IEventAggregator eventAggregator)
        {
            // Creates the collections that the reply handler and the commands fill, then
            // subscribes, so both exist before any reply can be handled.
            _jt808NetService = jt808NetService;
            _networkService = networkService;
            _eventAggregator = eventAggregator;

            VertexPoints = new ObservableCollection<VertexPointModel>();
            LsPolygonModle = new ObservableCollection<PolygonSetModel>();
            InitCommand();

            Subscribe();

            HasLoadData = false;
        }

        #region 命令
        public ICommand UnloadedCommand { get; private set; }
        public ICommand SelectPolygonCommand { get; private set; }
        public ICommand ResultSelectedCommand { get; private set; }
        public ICommand SearchPolygonCommand { get; private set; }
        #endregion

        #region 属性
        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(() => IsBusy, ref _isBusy, value); }
        }
        /// <summary>
        /// The parent dialog sets this to false each time it loads, so the next LoadData call
        /// resets the form.
        /// </summary>
        public bool HasLoadData { get; set; }

        /// <summary>
        /// Set by the parent dialog's DevId setter and passed unchanged as DevIds in the query.
        /// </summary>
        public string DevId { get; set; }

        #region 地图标绘属性

        private MarkerModel _selectedMarkerModel;
        public MarkerModel SelectedMarkerModel
        {
            get { return _selectedMarkerModel; }
            set { Set(() => SelectedMarkerModel, ref _selectedMarkerModel, value); }
        }


        #endregion

        #region 动态填值

        private bool _UseTimeSpan;
        /// <summary>
        /// 启用时间段
        /// </summary>
        public bool UseTimeSpan
        {
            get { return _UseTimeSpan; }
            set { Set(() => UseTimeSpan, ref _UseTimeSpan, value); }
        }

        private bool _UseSpeedLimit;
        /// <summary>
        /// 启用限速
        /// </summary>
        public bool UseSpeedLimit
        {
            get { return _UseSpeedLimit; }
            set { Set(() => UseSpeedLimit, ref _UseSpeedLimit, value); }
        }

        private bool _WarnToDriverWhenEntering;
        /// <summary>
        /// 进区域时, 驾驶员报警
        /// </summary>
        public bool WarnToDriverWhenEntering
        {
            get { return _WarnToDriverWhenEntering; }
            set { Set(() => WarnToDriverWhenEntering, ref _WarnToDriverWhenEntering, value); }
        }

        private bool _WarnToDriverWhenLeaving;
        /// <summary>
        /// 出区域时, 驾驶员报警
        /// </summary>
        public bool WarnToDriverWhenLeaving
        {
            get { return _WarnToDriverWhenLeaving; }
            set { Set(() => WarnToDriverWhenLeaving, ref _WarnToDriverWhenLeaving, value); }
        }

        private bool _NotifyToPlatformWhenEntering;
        /// <summary>
        /// 进区域时, 报警给平台
        /// </summary>
        public bool NotifyToPlatformWhenEntering
        {
            get { return _NotifyToPlatformWhenEntering; }
            set { Set(() => NotifyToPlatformWhenEntering, ref _NotifyToPlatformWhenEntering, value); }
        }

        private bool _NotifyToPlatformWhenLeaving;
        /// <summary>
        /// 出区域时，报警给平台
        /// </summary>
        public bool NotifyToPlatformWhenLeaving
        {
            get { return _NotifyToPlatformWhenLeaving; }
            set { Set(() => NotifyToPlatformWhenLeaving, ref _NotifyToPlatformWhenLeaving, value); }
        }

        private bool _LatType;
        /// <summary>
        /// 纬度正负
        /// </summary>
        public bool LatType
        {
            get { return _LatType; }
            set { Set(() => LatType, ref _LatType, value); }
        }

        private bool _LngType;
        /// <summary>
        /// 经度正负
        /// </summary>
        public bool LngType
        {
            get { return _LngType; }
            set { Set(() => LngType, ref _LngType, value); }
        }

        private bool _DoorLock;
        /// <summary>
        /// 车门
        /// </summary>
        public bool DoorLock
        {
            get { return _DoorLock; }
            set { Set(() => DoorLock, ref _DoorLock, value); }
        }

        private bool _StartCommunication;
        /// <summary>
        /// 开启通信
        /// </summary>
        public bool StartCommunication
        {
            get { return _StartCommunication; }
            set { Set(() => StartCommunication, ref _StartCommunication, value); }
        }

        private bool _StartCollectionStatus;
        /// <summary>
        /// 开启采集
        /// </summary>
        public bool StartCollectionStatus
        {
            get { return _StartCollectionStatus; }
            set { Set(() => StartCollectionStatus, ref _StartCollectionStatus, value); }
        }

        private int _SearchId;
        /// <summary>
        /// Fence id to ask for. A positive value requests that single fence with FenceCount 1,
        /// while zero or less sends FenceCount 0.
        /// </summary>
        public int SearchId
        {
            get { return _SearchId; }
            set { Set(() => SearchId, ref _SearchId, value); }
        }
        #endregion

        #endregion

        #region Private Method

        private void InitCommand()
        {
            UnloadedCommand = new DelegateCommand(OnUnloaded);
            SelectPolygonCommand = new DelegateCommand<MarkerModel>(OnSelectPolygon);
            ResultSelectedCommand = new DelegateCommand<PolygonSetModel>(ResultSelect);
            SearchPolygonCommand = new DelegateCommand(SearchPolygon);
        }

        /// <summary>
        /// ResetProperty also empties VertexPoints here, so the previous polygon is not shown while
        /// waiting; LsPolygonModle stays until a reply replaces it.
        /// </summary>
        private void SearchPolygon()
        {
            ResetProperty();

            QueryData(DevId);
        }

        /// <summary>
        /// Shows one polygon. It copies the eleven flags into the bound properties and rebuilds
        /// VertexPoints from lsPoint; a null model changes nothing.
        /// </summary>
        private void ResultSelect(PolygonSetModel model)
        {
            if (model == null)
            {
                return;
            }
            UseTimeSpan = model.bUseTimeSpan;
            UseSpeedLimit = model.bUseSpeedLimit;
            NotifyToPlatformWhenEntering = model.bNotifyToPlatformWhenEntering;
            NotifyToPlatformWhenLeaving = model.bNotifyToPlatformWhenLeaving;
            WarnToDriverWhenEntering = model.bWarnToDriverWhenEntering;
            WarnToDriverWhenLeaving = model.bWarnToDriverWhenLeaving;
            LngType = model.bLngType;
            LatType = model.bLatType;
            DoorLock = model.bDoorLock;
            StartCommunication = model.bStartCommunication;
            StartCollectionStatus = model.bStartCollectionStatus;

            VertexPoints.Clear();

            // Entries built by the reply handler always have a list here, which may be empty.
            if (model.lsPoint.Any())
            {
                for (int i = 0; i < model.lsPoint.Count; i++)
                {
                    double lat = model.lsPoint[i].Lat;
                    double lon = model.lsPoint[i].Lng;

                    // Points with a zero latitude or longitude are skipped, but the names keep the
                    // list position. If the second of three points has Lat 0, the vertices shown
                    // are named 1 and 3.
                    if (lat != 0 && lon != 0)
                    {
                        // Coordinates are stored unscaled and divided here; Lat 22543210 gives
                        // 22.54321.
                        var zoom = 1000000;
                        VertexPoints.Add(new VertexPointModel()
                        {
                            Latitude = lat * 1.0 / zoom,
                            Longitude = lon * 1.0 / zoom,
                            VertexName = $"{ResourceHelper.FindKey("Jt808AreaVertex")}{i + 1}",
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Clears all eleven flags and the vertex list; SearchId and LsPolygonModle keep their
        /// values.
        /// </summary>
        private void ResetProperty()
        {
            UseTimeSpan = false;
            UseSpeedLimit = false;
            LatType = false;
            LngType = false;
            NotifyToPlatformWhenEntering = false;
            NotifyToPlatformWhenLeaving = false;
            WarnToDriverWhenEntering = false;
            WarnToDriverWhenLeaving = false;
            DoorLock = false;
            StartCollectionStatus = false;
            StartCommunication = false;
            VertexPoints.Clear();
        }

        private void OnUnloaded()
        {
        }

        /// <summary>
        /// Receives fence replies on the UI thread with a strong subscriber reference. It keeps
        /// only replies whose data is present and whose marker type is Polygon, so replies for
        /// other shapes, which the line query view model also receives, are ignored. Exceptions are
        /// logged by message only.
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<DeviceFenceUpLoadEvent>().Subscribe(data =>
            {
                try
                {
                    var resultModel = JsonHelper.DeserializeJsonToObject<QueryDeviceFenceResultModel_Polygon>(data);

                    if (resultModel != null && resultModel.data != null && resultModel.data.MarkerType == (byte)HardMarkerType.Polygon)
                    {
                        // The list is cleared before the zero-count check, so a zero-fence reply
                        // leaves it empty while VertexPoints and the flags keep their current
                        // values.
                        LsPolygonModle.Clear();

                        if (resultModel.data.FenceCount == 0)
                        {
                            return;
                        }

                        // Nothing is added when fenceData is null or empty, even if FenceCount is
                        // non-zero, and no polygon is selected in that case.
                        if (resultModel != null && resultModel.data.fenceData != null&&resultModel.data.fenceData.Any())
                        {
                            // The device name comes from the local device manager; if the device
                            // is not found, devName is null for every entry.
                            var device = DeviceManager.Instance.GetDevice(resultModel.DevIdno);
                            string devName = device?.DevName;

                            foreach (var mData in resultModel.data.fenceData)
                            {
                                List<Points> points = new List<Points>();
                                // A fence with no points still gets an entry, with an empty
                                // lsPoint.
                                if (mData!=null && mData.points != null&& mData.points.Any())
                                {
                                    foreach(var m in mData.points)
                                    {
                                        // Coordinates are copied unscaled, and ResultSelect
                                        // divides them later.
                                        points.Add(new Points()
                                        {
                                            Lat = m.Lat,
                                            Lng = m.Lng
                                        });
                                    }
                                }

                                // Replace changes every occurrence of 2000 in the time string to
                                // 0000, and a null or empty time becomes an empty string.
                                // UseTimeSpan, LatType and LntType are compared with the literal
                                // 1, while the other flags are compared with the Valid value of
                                // their own enum.
                                LsPolygonModle.Add(new PolygonSetModel()
                                {
                                    AreaId = mData.Id,
                                    Name = mData.Name,
                                    DevName = devName,
                                    EndTimeStr = string.IsNullOrEmpty(mData.endTime) ? "" : mData.endTime.Replace("2000","0000"),
                                    StartTimeStr = string.IsNullOrEmpty(mData.StartTime) ? "" : mData.StartTime.Replace("2000", "0000"),
                                    MaxSpeed = mData.maxSpeed,
                                    OverSpeedDuration = mData.overSpeedDuration,
                                    MaxSpeedAtNight = mData.maxSpeedAtNight,

                                    bUseTimeSpan = (mData.propertiesData.UseTimeSpan == 1) ? true : false,
                                    bUseSpeedLimit = (mData.propertiesData.UseSpeedLimit == (int)UesSpeedLimit.Valid) ? true : false,
                                    bLatType = (mData.propertiesData.LatType == 1) ? true : false,
                                    bLngType = (mData.propertiesData.LntType == 1) ? true : false,
                                    bNotifyToPlatformWhenEntering = (mData.propertiesData.NotifyToPlatformWhenEntering == (int)UseNotifyToPlatformWhenEntering.Valid) ? true : false,
                                    bNotifyToPlatformWhenLeaving = (mData.propertiesData.NotifyToPlatformWhenLeaving == (int)UseNotifyToPlatformWhenLeaving.Valid) ? true : false,
                                    bWarnToDriverWhenEntering = (mData.propertiesData.WarnToDriverWhenEntering == (int)UseWarnToDriverWhenEntering.Valid) ? true : false,
                                    bWarnToDriverWhenLeaving = (mData.propertiesData.WarnToDriverWhenLeaving == (int)UseWarnToDriverWhenLeaving.Valid) ? true : false,
                                    lsPoint = points,
                                    bDoorLock = (mData.propertiesData.DoorLock == (int)UseDoorLock.Valid) ? true : false,
                                    bStartCollectionStatus = (mData.propertiesData.StartCollectionStatus == (int)UseStartCollectionStatus.Valid) ? true : false,
                                    bStartCommunication = (mData.propertiesData.StartCommunication == (int)UseStartCommunication.Valid) ? true : false
                                });
                            }
                            // The first polygon is selected automatically, so the flags and
                            // vertices fill without any user action.
                            if(LsPolygonModle.Count>0)
                            {
                                ResultSelect(LsPolygonModle[0]);
                            }
                        }
                    }
                }
                catch (Exception jex)
                {
                    CommonHelper.LogDebug("Polygon query json " + jex.Message);
                }
            }, ThreadOption.UIThread, true);
        }

        /// <summary>
        /// Lists the vertices of a polygon marker whose Latitude and Longitude hold comma-separated
        /// values, paired by position. For example, Latitude "22.5,22.6" with Longitude
        /// "113.9,114.0" gives two vertices. If the two counts differ, the list is left empty
        /// because it was cleared first. Unlike ResultSelect, this method uses the values as
        /// parsed, with no scaling and no zero check.
        /// </summary>
        private void OnSelectPolygon(MarkerModel model)
        {
            if (model == null)
            {
                return;
            }
            VertexPoints.Clear();
            string[] lat = model.Latitude.Split(',');
            string[] lon = model.Longitude.Split(',');
            if (lat.Length != lon.Length)
            {
                return;
            }
            for (int i = 0; i < lat.Length; i++)
            {
                VertexPoints.Add(new VertexPointModel()
                {
                    VertexName = $"{ResourceHelper.FindKey("Jt808AreaVertex")}{i + 1}",
                    Latitude =lat[i].ToDouble(),
                    Longitude = lon[i].ToDouble()
                });
            }
        }
        #endregion

        /// <summary>
        /// Called by the parent dialog when this tab is shown. Only the first call after
        /// HasLoadData was cleared resets SearchId to 0 and clears the flags and vertices; later
        /// tab switches keep the current state. It sends no query.
        /// </summary>
        public void LoadData()
        {
            if (!HasLoadData)
            {
                SearchId = 0;
                ResetProperty();
            }
            HasLoadData = true;
        }

        /// <summary>
        /// Show tip
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            // Publishes the message for a tip window to display; this view model does not show the
            // tip itself.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message,
            });
        }

        /// <summary>
        /// Sends a jT2019QueryDeviceFence request for Polygon fences. SearchId 3 gives FenceId 3
        /// and FenceCount 1, and SearchId 0 gives both as 0. The callbacks only show the failure
        /// tip, either for a missing reply or non-success status or from the second callback; the
        /// fences themselves are handled by the DeviceFenceUpLoadEvent subscription.
        /// </summary>
        private void QueryData(string devId)
        {
            int fenceCount = 0;
            if (SearchId > 0)
            {
                fenceCount = 1;
            }

            Jt2019QueryDeviceFenceRequest request = new Jt2019QueryDeviceFenceRequest()
            {
                Cmd = "jT2019QueryDeviceFence"
            };
            request.DevIds = devId;
            request.MarkerType = (byte)HardMarkerType.Polygon;
            request.FenceId = (uint)SearchId;
            request.FenceCount = fenceCount;
            _jt808NetService.WebSocketRequest(request,
                (jsonData) =>
                {
                    var model = JsonHelper.DeserializeJsonToObject<QueryDeviceFenceResultModel_Polygon>(jsonData);
                    if (model == null || model.Status != (byte)Jt808StreamStatus.Success)
                    {
                        ShowTip(ResourceHelper.FindKey("SearchFailed"));

                        return;
                    }

                },
                () =>
                {
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                },
                30000u);
        }
    }
}
