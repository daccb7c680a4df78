/*
 * Queries a device for its stored route (line) fences and shows them for reading. SearchLine
 * resets the displayed flags and sends a fence query through the JT808 web-socket service. That
 * request's callbacks only report failure, while the route data is handled by the
 * DeviceFenceUpLoadEvent subscription, which keeps only replies whose marker type is Line. The
 * handler rebuilds LsLineModel with one entry per fence, scaling each point's coordinates, and
 * selects the first entry; selecting an entry copies its flags into the bound properties and lists
 * its points in InflectionPoints. LoadData resets the search id and flags only on the first call
 * after HasLoadData is cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Util;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Infrastructure.Interfaces;
using System.Collections.ObjectModel;
using NewClientWpf.Service;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// 线路查询（多选一类）
    /// </summary>
    [Export]
    public class LineQueryViewModel : ObservableBase
    {
        /// <summary>
        /// Used only by QueryData to send the fence query over the web socket.
        /// </summary>
        private readonly IJt808NetService _jt808NetService;
        private readonly INetworkService _networkService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// The parent dialog sets this to false each time it loads, so the next LoadData call
        /// resets the form; LoadData then sets it to true.
        /// </summary>
        public bool HasLoadData { get; set; }

        #region 7.7 拐点集合

        /// <summary>
        /// Rows for the currently selected route; ResultSelected rebuilds it, and SearchLine and
        /// every Line reply empty it.
        /// </summary>
        public ObservableCollection<InflectionPointModel> InflectionPoints { get; set; }

        #endregion

        #region 7.6 线路集合

        /// <summary>
        /// One entry per fence in the most recent Line reply; the reply handler clears it and
        /// refills it as a whole on each reply.
        /// </summary>
        public ObservableCollection<LineSetModel> LsLineModel { get; set; }

        #endregion

        /// <summary>
        /// Creates the collections that the reply handler fills, then subscribes, so both exist
        /// before any reply can be handled.
        /// </summary>
        [ImportingConstructor]
        public LineQueryViewModel(
            IJt808NetService jt808NetService,
            INetworkService networkService,
            IEventAggregator eventAggregator)
        {
            _jt808NetService = jt808NetService;
            _networkService = networkService;
            _eventAggregator = eventAggregator;

            InflectionPoints = new ObservableCollection<InflectionPointModel>();

            LsLineModel = new ObservableCollection<LineSetModel>();

            InitCommand();

            Subscribe();

            HasLoadData = false;
        }

        #region 命令
        public ICommand UnloadedCommand { get; private set; }
        public ICommand ResultSelectedCommand { get; private set; }
        public ICommand SearchLineCommand { get; private set; }
        #endregion

        #region 属性

        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(() => IsBusy, ref _isBusy, value); }
        }

        /// <summary>
        /// Set by the parent dialog's DevId setter and passed unchanged as DevIds in the query.
        /// </summary>
        public string DevId { get; set; }

        private MarkerModel _selectedMarkerModel;
        public MarkerModel SelectedMarkerModel
        {
            get { return _selectedMarkerModel; }
            set { Set(() => SelectedMarkerModel, ref _selectedMarkerModel, value); }
        }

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

        /// <summary>
        /// Fence id to ask for. A positive value requests that single fence with FenceCount 1,
        /// while zero or less sends FenceCount 0.
        /// </summary>
        private int _SearchId;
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
            ResultSelectedCommand = new DelegateCommand<LineSetModel>(ResultSelected);
            SearchLineCommand = new DelegateCommand(SearchLine);
        }

        private void OnUnloaded()
        {

        }

        /// <summary>
        /// Clears the displayed flags and points before sending, so the previous route's details
        /// are not shown while waiting; LsLineModel stays until the reply handler replaces it.
        /// </summary>
        private void SearchLine()
        {
            ResetProperty();
            InflectionPoints.Clear();
            QueryData(DevId);
        }

        /// <summary>
        /// Copies the chosen route's six flags into the bound properties and rebuilds
        /// InflectionPoints from its PointData; a null model leaves everything unchanged. It serves
        /// both as the list-selection command and as the step the reply handler uses to show the
        /// first route.
        /// </summary>
        private void ResultSelected(LineSetModel model)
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

            InflectionPoints.Clear();

            // A route with no points ends with an empty InflectionPoints, because the list was
            // cleared just above.
            if (model.PointData != null && model.PointData.Count > 0)
            {
                // index counts from 0 and is shown 1-based. The third point gets name suffix 3,
                // RoadId 3 and Id 3, so the roadID stored on the point is not used for these rows.
                int index = 0;
                model.PointData.ForEach(x =>
                {
                    // Lat and Lng were already scaled by the reply handler, so they are copied
                    // unchanged. Each boolean is true only when the stored code equals the named
                    // enum value; for example, LatType is true only for the NorthLatitude code and
                    // false for any other code.
                    InflectionPointModel pointModel = new InflectionPointModel()
                    {
                        VertexName = $"{ResourceHelper.FindKey("Jt808AreaVertex")}{index + 1}",
                        Latitude = x.Lat,
                        Longitude = x.Lng,

                        RoadId = index + 1,
                        Id = index + 1,
                        MinDrivingTime = x.minDrivingTime,
                        MaxDrivingTime = x.maxDrivingTime,
                        OverSpeedDuration = x.overSpeedDuration,
                        MaxSpeed = x.maxSpeed,
                        RoadWidth = x.roadWidth,

                        LatType = (x.LatType == (int)LatType.NorthLatitude) ? true : false,
                        LngType = (x.LngType == (int)LngType.EastLongitude) ? true : false,
                        UseDrivingTime = (x.UseDrivingTime == (int)UseDrivingTime.Valid) ? true : false,
                        UseSpeedLimit = (x.UseSpeedLimit == (int)UesSpeedLimit.Valid) ? true : false,

                        MaxSpeedAtNight = x.maxSpeedAtNight
                    };

                    InflectionPoints.Add(pointModel);
                    index++;
                });
            }
        }

        /// <summary>
        /// Sets the six alarm and limit flags to false; it leaves the collections, SearchId and
        /// IsBusy as they are.
        /// </summary>
        private void ResetProperty()
        {
            UseTimeSpan = false;
            UseSpeedLimit = false;
            NotifyToPlatformWhenEntering = false;
            NotifyToPlatformWhenLeaving = false;
            WarnToDriverWhenEntering = false;
            WarnToDriverWhenLeaving = false;
        }

        /// <summary>
        /// Handles fence replies published on DeviceFenceUpLoadEvent on the UI thread, with a
        /// strong subscriber reference. Replies of other marker types are ignored here, which
        /// matters because the polygon query view model receives the same event. Any exception
        /// thrown while parsing or building the list is caught and only logged, leaving whatever
        /// had been built up to that point.
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<DeviceFenceUpLoadEvent>().Subscribe(data =>
            {
                try
                {
                    var resultModel = JsonHelper.DeserializeJsonToObject<QueryDeviceFenceResultModel_Line>(data);
                    if (resultModel != null && resultModel.data.MarkerType == (byte)HardMarkerType.Line)
                    {
                        // A route reply clears IsBusy here; a failed or timed-out request clears it
                        // in QueryData.
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            IsBusy = false;
                        });

                        CommonHelper.LogDebug(data);
                        // Both collections are cleared before the count check, so a reply that
                        // reports zero fences leaves the view empty.
                        LsLineModel.Clear();
                        InflectionPoints.Clear();

                        if (resultModel.data.FenceCount == 0)
                        {
                            return;
                        }

                        // Raw coordinates are divided by this factor; a raw Lat of 22543210
                        // becomes 22.54321.
                        int Zoom = 1000000;
                        if (resultModel != null && resultModel.data.fenceData != null && resultModel.data.fenceData.Count > 0)
                        {
                            // The device name comes from the local device manager; if the device
                            // is not found, devName is null for every entry.
                            var device = DeviceManager.Instance.GetDevice(resultModel.DevIdno);
                            string devName = device?.DevName;

                            foreach (var mData in resultModel.data.fenceData)
                            {
                                List<Line_Points> points = new List<Line_Points>();
                                // A fence with no inflection points still gets an entry, with an
                                // empty PointData.
                                if (mData.InflectionPoints != null && mData.InflectionPoints.Count > 0)
                                {
                                    mData.InflectionPoints.ForEach(x =>
                                    {
                                        points.Add(new Line_Points()
                                        {
                                            Id = x.Id,
                                            Lat = (x.Lat * 1.0) / Zoom,
                                            Lng = (x.Lng * 1.0) / Zoom,
                                            maxDrivingTime = x.maxDrivingTime,
                                            maxSpeed = x.maxSpeed,
                                            maxSpeedAtNight = x.maxSpeedAtNight,
                                            minDrivingTime = x.minDrivingTime,
                                            overSpeedDuration = x.overSpeedDuration,
                                            roadID = x.roadID,
                                            roadWidth = x.roadWidth,

                                            LatType = x.RoadProperties.latType,
                                            LngType = x.RoadProperties.lngType,
                                            UseDrivingTime = x.RoadProperties.useDrivingTime,
                                            UseSpeedLimit = x.RoadProperties.useSpeedLimit,
                                        });
                                    });
                                }

                                // Replace changes every occurrence of 2000 in the time string to
                                // 0000, wherever it appears, and a null or empty time becomes an
                                // empty string. bUseTimeSpan is compared with the literal 1, while
                                // the other flags are compared with the Valid value of their own
                                // enum.
                                LsLineModel.Add(new LineSetModel()
                                {
                                    AreaId = mData.Id,
                                    DevName = devName,
                                    EndTimeStr = string.IsNullOrEmpty(mData.endTime) ? "" : mData.endTime.Replace("2000","0000"),
                                    StartTimeStr = string.IsNullOrEmpty(mData.StartTime) ? "" : mData.StartTime.Replace("2000", "0000"),
                                    Name = mData.Name,

                                    bUseTimeSpan = (mData.propertiesData.UseTimeSpan == 1) ? true : false,
                                    bUseSpeedLimit = (mData.propertiesData.UseSpeedLimit == (int)UesSpeedLimit.Valid) ? true : false,
                                    bNotifyToPlatformWhenEntering = (mData.propertiesData.NotifyToPlatformWhenEntering == (int)UseNotifyToPlatformWhenEntering.Valid) ? true : false,
                                    bNotifyToPlatformWhenLeaving = (mData.propertiesData.NotifyToPlatformWhenLeaving == (int)UseNotifyToPlatformWhenLeaving.Valid) ? true : false,
                                    bWarnToDriverWhenEntering = (mData.propertiesData.WarnToDriverWhenEntering == (int)UseWarnToDriverWhenEntering.Valid) ? true : false,
                                    bWarnToDriverWhenLeaving = (mData.propertiesData.WarnToDriverWhenLeaving == (int)UseWarnToDriverWhenLeaving.Valid) ? true : false,
                                    PointData = points,
                                });
                            }
                        }

                        // The first route is selected automatically, so the flags and points fill
                        // without any user action.
                        if (LsLineModel.Count>0)
                        {
                            ResultSelected(LsLineModel[0]);
                        }
                    }
                }
                catch (Exception jex)
                {
                    CommonHelper.LogDebug("Line query json " + jex.Message);
                }
            }, ThreadOption.UIThread, true);
        }

        /// <summary>
        /// Marks the view busy and sends a jT2019QueryDeviceFence request for Line fences. With
        /// SearchId 7 the request carries FenceId 7 and FenceCount 1; with SearchId 0 it carries
        /// FenceId 0 and FenceCount 0. The reply callback acts only on a missing reply or a
        /// non-success status: it clears IsBusy and shows the failure tip. On success it does
        /// nothing more.
        /// </summary>
        private void QueryData(string devId)
        {
            IsBusy = true;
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
            request.MarkerType = (byte)HardMarkerType.Line;
            request.FenceId = (uint)SearchId;
            request.FenceCount = fenceCount;
            _jt808NetService.WebSocketRequest(request,
                (jsonData) =>
                {
                    var model = JsonHelper.DeserializeJsonToObject<QueryDeviceFenceResultModel_Line>(jsonData);
                    if (model == null || model.Status != (byte)Jt808StreamStatus.Success)
                    {
                        // IsBusy is set through the dispatcher helper so that the bound property
                        // changes on the UI thread.
                        DispatcherHelper.CheckBeginInvokeOnUI(() => { IsBusy = false; });
                        ShowTip(ResourceHelper.FindKey("SearchFailed"));

                        return;
                    }
                },
                () =>
                {
                    // The second callback has the same outcome as a failed status: IsBusy is
                    // cleared and the failure tip is shown.
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { IsBusy = false; });
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                },
                30000u);
        }

        #endregion

        /// <summary>
        /// Called by the parent dialog when this tab is shown. Only the first call after
        /// HasLoadData was cleared resets SearchId to 0 and the flags; later tab switches keep what
        /// the user entered. It sends no query.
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
    }
}
