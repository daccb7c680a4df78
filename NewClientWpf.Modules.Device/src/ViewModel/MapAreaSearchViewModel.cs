/*
 * A dialog view model that finds when selected vehicles entered and left a rectangle drawn on the
 * map within a chosen time range, and lists each visit in TrackInFenceDataSource. The search runs
 * one of three ways. With AppHelper.LoadJt set, a new enough server gets a single areaSearch
 * websocket request. An older one gets areaSearchVehicle to list candidate devices, then a
 * getTrace request per device, and Calculate works out the entries and exits. Without LoadJt, a
 * native track-in-fence handle is opened and fills the list through SearchDataCallback until
 * SearchMsgCallback reports completion. Selecting a row can centre the vehicle or open video
 * replay for that visit.
 */
using NetworkCommonLib;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Drawing;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Controls;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Data;
using NewClientWpf.Service;
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Apis;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json.Linq;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.DTO;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// IsBusy doubles as the "search running" flag: OnDefault reads it to decide between starting
    /// and stopping, and every completion path clears it on the UI thread.
    /// </summary>
    public class MapAreaSearchViewModel : BaseDialogViewModel
    {
        #region Private Members

        /// <summary>
        /// Message codes handled by SearchMsgCallback; any other code is ignored.
        /// </summary>
        private const int MsgError = 1;
        private const int MsgFinished = 3;

        private INetworkService _networkService;
        private IAppSettingService _appSettingService;
        private IEventAggregator _eventAggregator;
        private IJt808NetService _jt808NetService;
        private DateTime _beginTime;
        private DateTime _endTime;
        /// <summary>
        /// Non-zero only while a native track-in-fence search is open; OnAreaSearch refuses to open
        /// a second one, and ReleaseSearchVehicleTrackInFence resets it to 0.
        /// </summary>
        private int _trackInFenceHandle;
        /// <summary>
        /// 1-based row number for results from the native path, reset to 1 at each start and
        /// advanced under the collection lock in SearchDataCallback.
        /// </summary>
        private int _startIndex = 1;
        /// <summary>
        /// Created once in InitSearchCallbacks and kept in fields, so every search registers the
        /// same delegate instances for the lifetime of the view model.
        /// </summary>
        private NetApi.FUNVehiTrackMsgCB _searchMsgCb;
        private NetApi.FUNVehiTrackDataCB_Search _searchDataCb;
        /// <summary>
        /// Largest allowed BeginTime-to-EndTime span in days, read in OnLoaded; it stays 0 when the
        /// setting is missing or not an integer.
        /// </summary>
        private int _maxTrackSearchInterval;
        private int _mapType;
        /// <summary>
        /// Last row passed to ShowVehicleCommand, which may be null; SearchRecordCommand acts on
        /// it.
        /// </summary>
        private GpsTrackInFenceInfoModel CurrGpsTrackInFenceInfoModel;

        #endregion

        #region Public Commands

        public ICommand AreaSearchCommand { get; private set; }

        public ICommand StopAreaSearchCommand { get; private set; }

        public ICommand DefaultCommand { get; private set; }

        public ICommand CloseCommand { get; private set; }

        public ICommand ShowVehicleCommand { get; private set; }

        public ICommand SearchRecordCommand { get; private set; }

        #endregion

        #region Public Properties

        public VehicleTreeViewModel VehiclesVm { get; }

        public DateTime BeginTime
        {
            get
            {
                return _beginTime;
            }
            set
            {
                Set(() => BeginTime, ref _beginTime, value);
            }
        }

        public DateTime EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                Set(() => EndTime, ref _endTime, value);
            }
        }

        /// <summary>
        /// Rectangle drawn on the map; its weidu and jindu strings each hold two comma-separated
        /// values that OnAreaSearch parses as corner latitudes and longitudes.
        /// </summary>
        public MapRectangleModel CurrentMarker { get; set; }

        public ObservableCollection<GpsTrackInFenceInfoModel> TrackInFenceDataSource { get; }

        #endregion

        #region Commands Implement

        /// <summary>
        /// Opens remote video replay for the selected visit. The device is matched by display name,
        /// so a renamed or missing device ends with the RecordDevNotExist tip.
        /// </summary>
        private void OnSearchRecord()
        {
            if (CurrGpsTrackInFenceInfoModel != null)
            {
                string devName = CurrGpsTrackInFenceInfoModel.VehicleName;
                if (string.IsNullOrEmpty(devName))
                {
                    return;
                }
                string strDevId = DeviceManager.Instance.GetAllDevice().Find(x => x.DevName == devName)?.DevID;
                if (string.IsNullOrEmpty(strDevId))
                {
                    ShowTip(ResourceHelper.FindKey("RecordDevNotExist"));
                    return;
                }
                // DateTime.MinValue marks a row without an entry time; no replay is published for
                // it, but the dialog is still closed below.
                if (CurrGpsTrackInFenceInfoModel.EnterTime != DateTime.MinValue)
                {
                    _eventAggregator.GetEvent<SwitchToModuleEvent>().Publish("RecordModule");
                    // Rows built by GetGpsTrackInFenceInfoModel keep a 1970-01-01 LeaveTime until
                    // an exit is found. For a visit entered at 10:00 that never left, LeaveTime is
                    // clamped to 10:00, so replay gets a zero-length range instead of an end
                    // before its start.
                    if (CurrGpsTrackInFenceInfoModel.LeaveTime < CurrGpsTrackInFenceInfoModel.EnterTime)
                    {
                        CurrGpsTrackInFenceInfoModel.LeaveTime = CurrGpsTrackInFenceInfoModel.EnterTime;
                    }
                    _eventAggregator.GetEvent<RemoteVideoReplayEvent>().Publish(new RemoteVideoReplayEventParam
                    {
                        DevId = strDevId,
                        StartTime = CurrGpsTrackInFenceInfoModel.EnterTime,
                        EndTime = CurrGpsTrackInFenceInfoModel.LeaveTime
                    });
                }
                _eventAggregator.GetEvent<MapAreaSearchViewCloseEvent>().Publish(string.Empty);
            }
        }

        /// <summary>
        /// The selection is stored before the null check, so a cleared selection also clears what
        /// SearchRecordCommand will act on.
        /// </summary>
        private void OnShowVehicle(GpsTrackInFenceInfoModel model)
        {
            CurrGpsTrackInFenceInfoModel = model;
            if (model == null)
            {
                return;
            }
            if (!model.HasDetailAddr)
            {
                // A fresh id lets the address lookup reply be matched to this request; the model
                // itself is passed, so the lookup can fill it in place.
                var reqId = Crc32Helper.Instance.GenerateUniqueId();
                _eventAggregator.GetEvent<AddRequestAddrDetailEvent>().Publish(new AddrRequestModel() { Id = reqId, Param = model });
            }
            _eventAggregator.GetEvent<SearchVehicleEvent>().Publish(model.VehicleName);
        }

        private void OnClose()
        {
            ReleaseSearchVehicleTrackInFence();
        }

        private void OnDefault()
        {
            // Single default action (for example a key binding) that toggles: stop while a search
            // runs, otherwise start one.
            ICommand command = IsBusy ? StopAreaSearchCommand : AreaSearchCommand;
            command?.Execute(null);
        }

        private void OnStopAreaSearch()
        {
            // Release only touches the native handle; for the websocket paths, clearing IsBusy
            // here is the only effect.
            IsBusy = false;
            ReleaseSearchVehicleTrackInFence();
        }

        private void OnAreaSearch()
        {
            // CanSearch returns true when validation failed, after it has already shown the
            // reason.
            if (CanSearch())
            {
                return;
            }
            // Publishing false first tells listeners a new search has begun; true is published
            // later only by paths that finish with data.
            NotifySearchProgress(false);
            IsBusy = true;
            // Index 0 of each string gives the first corner and index 1 the second, e.g. weidu
            // "22.5,22.6" yields lat1 22.5 and lat2 22.6. A string without a comma, or a
            // non-number, throws here after IsBusy was already set.
            double lat1 = double.Parse(CurrentMarker.weidu.Split(',')[0]);
            double lng1 = double.Parse(CurrentMarker.jindu.Split(',')[0]);
            double lat2 = double.Parse(CurrentMarker.weidu.Split(',')[1]);
            double lng2 = double.Parse(CurrentMarker.jindu.Split(',')[1]);
            // When GpsFix is on, both corners are run through ConverBackGps with the current map
            // type before any search, so all three paths receive the converted values.
            if (AppHelper.Instance.GetGpsFix())
            {
                double mlat1 = lat1;
                double mlng1 = lng1;
                double mlat2 = lat2;
                double mlng2 = lng2;
                int isControlMapType = AppHelper.Instance.GetMapType();
                PositionToAddressHelper.ConverBackGps(isControlMapType, lng1, lat1, ref mlng1, ref mlat1);
                PositionToAddressHelper.ConverBackGps(isControlMapType, lng2, lat2, ref mlng2, ref mlat2);
                lat1 = mlat1;
                lng1 = mlng1;
                lat2 = mlat2;
                lng2 = mlng2;
            }

            if (AppHelper.LoadJt)
            {
                // Servers at or above this AppVersion answer areaSearch with ready-made
                // enter/leave records; older ones need the two-stage flow in SearchJtVehicles.
                if (UserHelper.Instance.AppVersion >= 8210413)
                {
                    SearchVehicles(lng1, lng2, lat1, lat2);
                }
                else
                {
                    SearchJtVehicles(lng1, lng2, lat1, lat2);
                }
            }
            else
            {
                // A non-zero handle means a native search is still open, so the request is ignored
                // rather than opening another.
                if (_trackInFenceHandle == 0)
                {
                    var channelIds = VehiclesVm.SelectedNodes.Select(v => v.Id).ToArray();
                    TrackInFenceDataSource?.Clear();
                    _startIndex = 1;
                    // Order matters: the handle must exist before callbacks are registered on it,
                    // and both callbacks are set before StartVehiTrackInFence so no result arrives
                    // unhandled.
                    _networkService.OpenVehiTrackInFence(ref _trackInFenceHandle);
                    _networkService.SetVTrackInFenceMsgCB(_trackInFenceHandle, this.GetHandle(), _searchMsgCb);
                    _networkService.SetVTrackInFenceDataCB(_trackInFenceHandle, this.GetHandle(), _searchDataCb);
                    // Longitudes go as a "lng1,lng2" pair with six decimals; latitudes use default
                    // formatting.
                    _networkService.StartVehiTrackInFence(_trackInFenceHandle, channelIds, channelIds.Length, 
                        SYSTEMTIME.GetInstance(BeginTime), SYSTEMTIME.GetInstance(EndTime), _mapType,
                        CurrentMarker.nMarkerType, string.Format("{0:f6},{1:f6}", lng1, lng2), string.Format("{0},{1}", lat1, lat2), 0);
                }
            }
        }

        /// <summary>
        /// Two-stage search for older servers. The first request returns the ids of devices seen in
        /// the rectangle and period; then one getTrace request per id fetches points in a widened
        /// area, and Calculate derives entries and exits against the exact rectangle.
        /// </summary>
        private void SearchJtVehicles(double startLng, double endLng, double startLat, double endLat)
        {
            var channelIds = VehiclesVm.SelectedNodes.Select(v => v.NodeId).ToList();
            TrackInFenceDataSource?.Clear();
            // Corners are normalised with Min and Max, so the rectangle may be drawn in any
            // direction.
            var request = new AreaSearchVehicleRequestModel()
            {
                Cmd = "areaSearchVehicle",
                DevIds = string.Join(",", channelIds),
                StartTime = BeginTime.ToString("yyyy-MM-dd HH:mm:ss"),
                EndTime = EndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                MinLon = Math.Min(startLng, endLng),
                MaxLon = Math.Max(startLng, endLng),
                MinLat = Math.Min(startLat, endLat),
                MaxLat = Math.Max(startLat, endLat)
            };
            // smallArea is the exact user rectangle, used by Calculate for inside/outside tests
            // and for time filtering.
            Area smallArea = new Area()
            {
                StartTime = BeginTime,
                EmdTime = EndTime,
                MinLon = request.MinLon,
                MinLat = request.MinLat,
                MaxLon = request.MaxLon,
                MaxLat = request.MaxLat
            };
            _jt808NetService.WebSocketRequest(request, (jsonStr) =>
            {
                JObject rootObj = JsonConvert.DeserializeObject<JObject>(jsonStr);
                // Any non-zero status ends the search with a failure tip; nothing is added to the
                // list.
                if (rootObj.GetToken<int>("$.status") != 0)
                {
                    HideBusyLoading();
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                    return;
                }
                JArray devs = rootObj.GetToken<JArray>("$.data");
                if (devs == null || !devs.Any())
                {
                    HideBusyLoading();
                    ShowTip(ResourceHelper.FindKey("SearchResultNoData"));
                    return;
                }
                // bigArea bounds come from MapCalculateHelper applied to each corner, false for
                // the start corner and true for the end. Min and Max are taken again because the
                // derived values are not assumed ordered. These bounds limit the getTrace query
                // only.
                double minLon = MapCalculateHelper.GetJingdu(2, startLng, startLat, false);
                double maxLon = MapCalculateHelper.GetJingdu(2, endLng, endLat, true);
                double minLat = MapCalculateHelper.GetWeidu(2, startLng, startLat, false);
                double maxLat = MapCalculateHelper.GetWeidu(2, endLng, endLat, true);
                CommonHelper.LogDebug($"minLon: {minLon},maxLon: {maxLon},minLat: {minLat},maxLat: {maxLat}");

                Area bigArea = new Area()
                {
                    StartTime = BeginTime,
                    EmdTime = EndTime,
                    MinLon = Math.Min(minLon,maxLon),
                    MinLat = Math.Min(minLat,maxLat),
                    MaxLon = Math.Max(minLon, maxLon),
                    MaxLat = Math.Max(minLat, maxLat),
                };
                CommonHelper.LogDebug($"Big area original:\r\nminLon: {bigArea.MinLon},maxLon: {bigArea.MaxLon},minLat: {bigArea.MinLat},maxLat: {bigArea.MaxLat}");
                // count and hasData are shared by every per-device callback; the search is
                // finished when count reaches the number of devices, whichever callback brought it
                // there.
                int count = 0;
                bool hasData = false;
                devs.ToList().ForEach(d => {
                    var vehicleRequest = new AreaSearchSingleVehicleRequestModel()
                    {
                        Cmd = "getTrace",
                        DevIdno = d.ToString(),
                        StartTime = request.StartTime,
                        EndTime = request.EndTime,
                        AreaLimit = 1,
                        MinLon = Math.Min(minLon, maxLon),
                        MaxLon = Math.Max(minLon, maxLon),
                        MinLat = Math.Min(minLat, maxLat),
                        MaxLat = Math.Max(minLat, maxLat)
                    };
                    // Each request carries a CRC32 of a new GUID, so every getTrace request has
                    // its own value.
                    vehicleRequest.Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString());
                    _jt808NetService.WebSocketRequest(vehicleRequest, (str) =>
                    {
                        count++;
                        AreaSearchSingleVehicleResponseModel response = JsonHelper.DeserializeJsonToObject<AreaSearchSingleVehicleResponseModel>(str);
                        if (response == null || response.ErrorCode != 0)
                        {
                            HideBusyLoading();
                            ShowTip(ResourceHelper.FindKey("SearchFailed"));
                            return;
                        }
                        // Calculate sets hasData once any device has points inside the time
                        // window, even if none of them crosses the rectangle.
                        Calculate(smallArea, bigArea, response, ref hasData);
                        if (count == devs.Count)
                        {
                            HideBusyLoading();
                            if (hasData)
                            {
                                ShowTip(ResourceHelper.FindKey("SearchSuccess"));
                                NotifySearchProgress(true);
                            }
                            else
                            {
                                ShowTip(ResourceHelper.FindKey("SearchResultNoData"));
                            }
                        }
                    }, () =>
                    {
                        // The second callback (the failure/timeout path for this request) still
                        // counts the device, so one silent device cannot keep the search open.
                        // This path does not publish the completion event.
                        count++;
                        if (count == devs.Count)
                        {
                            HideBusyLoading();
                            if (hasData)
                            {
                                ShowTip(ResourceHelper.FindKey("SearchSuccess"));
                            }
                            else
                            {
                                ShowTip(ResourceHelper.FindKey("SearchResultNoData"));
                            }
                        }
                    }, 30000);
                });
            }, () =>
            {
                HideBusyLoading();
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }, 30000);
        }

        /// <summary>
        /// Single-request search for newer servers: the server returns finished enter/leave
        /// records, which are numbered from 1 in server order.
        /// </summary>
        private void SearchVehicles(double startLng, double endLng, double startLat, double endLat)
        {
            var channelIds = VehiclesVm.SelectedNodes.Select(v => v.NodeId).ToList();
            TrackInFenceDataSource?.Clear();
            var request = new AreaSearchRequestModel()
            {
                Cmd = "areaSearch",
                DevIds = string.Join(",", channelIds),
                StartTime = BeginTime.ToString("yyyy-MM-dd HH:mm:ss"),
                EndTime = EndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                StartLon = startLng,
                EndLon = endLng,
                StartLat = startLat,
                EndLat = endLat
            };
            // 30000 is the timeout passed with each request here, as with the JT requests above.
            _jt808NetService.WebSocketRequest(request, (jsonData) =>
            {
                AreaSearchResponseModel responseModel = JsonConvert.DeserializeObject<AreaSearchResponseModel>(jsonData);
                if (responseModel.ErrorCode != 0)
                {
                    HideBusyLoading();
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                    return;
                }
                // A zero TotalRecord shows "no data" even when ErrorCode is 0.
                if (responseModel.TotalRecord == 0)
                {
                    HideBusyLoading();
                    ShowTip(ResourceHelper.FindKey("SearchResultNoData"));
                    return;
                }
                // The success tip is shown before the rows are queued to the UI thread.
                HideBusyLoading();
                ShowTip(ResourceHelper.FindKey("SearchSuccess"));
                int index = 1;
                responseModel.Datas?.ForEach((item) =>
                {
                    // Each record is resolved through DeviceManager by its device number to fill
                    // the id, display names and plate colour.
                    var device = DeviceManager.Instance.GetDevice(item.DevIdNo);
                    var model = new GpsTrackInFenceInfoModel
                    {
                        Index = index++,
                        DevId = device.nID,
                        DevName = device.DevNameID,
                        VehicleName = device.DevName,
                        EnterTime = item.EnterTime.ToDateTime(),
                        EnterLocation = LocationConvert(item.EnterLng, item.EnterLat),
                        StartLatitude = item.EnterLat,
                        StartLongitude = item.EnterLng,
                        LeaveTime = item.LeaveTime.ToDateTime(),
                        LeaveLocation = LocationConvert(item.LeaveLng, item.LeaveLat),
                        EndLatitude = item.LeaveLat,
                        EndLongitude = item.LeaveLng,
                        PlateColor = CommonHelper.GetPlateColor(item.PlateColor)
                    };
                    // Rows are added on the UI thread because this callback can run elsewhere and
                    // the collection is bound to the view.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        TrackInFenceDataSource.Add(model);
                    });
                });
            }, 
            () =>
            {
                HideBusyLoading();
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }, 30000);
        }

        private void NotifySearchProgress(bool completed)
        {
            _eventAggregator.GetEvent<SearchCompletedEvent>().Publish(completed);
        }

        private void HideBusyLoading()
        {
            // Marshalled to the UI thread because callers include websocket and native callbacks.
            DispatcherHelper.CheckBeginInvokeOnUI(() => { IsBusy = false; });
        }

        /// <summary>
        /// Turns one device's track into visits of the small rectangle. Points outside small's time
        /// window (inclusive) are dropped and the rest sorted by parsed time; each step compares a
        /// point with the one before it. The rows are then appended to the shared list on the UI
        /// thread.
        /// </summary>
        private void Calculate(Area small, Area bigArea, AreaSearchSingleVehicleResponseModel model, ref bool hasData)
        {
            var all = model.Status.Where(x =>
            {
                DateTime time = DateTime.Parse(x.Datetime);
                return time <= small.EmdTime && time >= small.StartTime;
            }).OrderBy(x => DateTime.Parse(x.Datetime));
            var dataList = new List<GpsTrackInFenceInfoModel>();
            if (!all.Any())
            {
                return;
            }
            CommonHelper.LogDebug("***************Calculate Start************************");
            CommonHelper.LogDebug($"Small area:\r\nminLon: {small.MinLon},maxLon: {small.MaxLon},minLat: {small.MinLat},maxLat: {small.MaxLat}");
            CommonHelper.LogDebug($"Big area in Calculate:\r\nminLon: {bigArea.MinLon},maxLon: {bigArea.MaxLon},minLat: {bigArea.MinLat},maxLat: {bigArea.MaxLat}");
            hasData = true;
            // last starts as the first point, so on the first pass item and last are the same
            // point and a track that starts inside opens a visit at once.
            Status last = all.FirstOrDefault();
            if (last != null)
            {
                CommonHelper.LogDebug($"First Point:({last.Datetime} {last.Loc.Lat:f6},{last.Loc.Lng:f6})");
            }
            
            // Example: points A out, B in, C in, D out. A matches nothing; B opens a visit
            // (entered at B); C matches nothing; D closes it (left at D). One row results, B to D;
            // a track ending inside leaves its row open with the 1970 LeaveTime.
            foreach (var item in all)
            {
                // Opens the first visit while the previous point is inside; after the first row
                // exists this branch is skipped.
                if (IsLocInArea(last.Loc, small) && !dataList.Any())
                {
                    var dataModel = GetGpsTrackInFenceInfoModel(item);
                    dataList.Add(dataModel);
                    CommonHelper.LogDebug($"Start point in area:{item.Datetime} {item.Loc.Lat:f6},{item.Loc.Lng:f6}");
                }
                else if(IsLocInArea(item.Loc, small) && !IsLocInArea(last.Loc, small))
                {
                    var dataModel = GetGpsTrackInFenceInfoModel(item);
                    dataList.Add(dataModel);
                    CommonHelper.LogDebug($"Point enter area:{item.Datetime} {item.Loc.Lat:f6},{item.Loc.Lng:f6}");
                }
                else if (IsLocInArea(last.Loc, small) && !IsLocInArea(item.Loc, small))
                {
                    var dataModel = dataList.LastOrDefault(x => string.IsNullOrEmpty(x.LeaveLocation));
                    if (dataModel != null)
                    {
                        dataModel.LeaveTime = DateTime.Parse(item.Datetime);
                        dataModel.LeaveLocation = LocationConvert(item.Loc.Lng, item.Loc.Lat);
                        dataModel.EndLatitude = item.Loc.Lat;
                        dataModel.EndLongitude = item.Loc.Lng;
                        CommonHelper.LogDebug($"Point leave area:{item.Datetime} {item.Loc.Lat:f6},{item.Loc.Lng:f6}");
                    }
                }
                last = item;
            }
            CommonHelper.LogDebug("***************Calculate End************************");
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // Numbering continues after the highest Index already in the list, so rows from
                // several devices form one sequence; an empty list starts at 1.
                var indexs = TrackInFenceDataSource.Select(data => data.Index);
                int maxIndex = 1;
                if (indexs.Any())
                {
                    maxIndex = indexs.Max() + 1;
                }
                dataList.ForEach(x =>
                { 
                    x.Index = maxIndex++;
                    TrackInFenceDataSource.Add(x);
                });
            });
        }

        /// <summary>
        /// Builds an open visit starting at the point: LeaveTime is set to 1970-01-01 and
        /// LeaveLocation is left unset until an exit is found. GetDevice must return a device,
        /// since its fields are read directly.
        /// </summary>
        private GpsTrackInFenceInfoModel GetGpsTrackInFenceInfoModel(Status item)
        {
            var dataModel = new GpsTrackInFenceInfoModel();
            var device = DeviceManager.Instance.GetDevice(item.DevIdNo);
            dataModel.DevId = device.nID;
            dataModel.DevName = device.DevNameID;
            dataModel.VehicleName = device.DevName;
            dataModel.EnterTime = DateTime.Parse(item.Datetime);
            dataModel.EnterLocation = LocationConvert(item.Loc.Lng, item.Loc.Lat);
            dataModel.StartLatitude = item.Loc.Lat;
            dataModel.StartLongitude = item.Loc.Lng;
            dataModel.LeaveTime = new DateTime(1970, 1, 1, 0, 0, 0);
            dataModel.PlateColor = CommonHelper.GetPlateColor(item.PlateColor);
            return dataModel;
        }

        /// <summary>
        /// JT devices take the plate colour from their live state; others use the device's own
        /// value. Empty when the device or its state is unknown.
        /// </summary>
        private string GetPlateColor(DeviceModel device)
        {
            if (device == null)
            {
                return string.Empty;
            }
            if (device.IsJtDev)
            {
                JtVehicleStateModel stateModel = JtVehicleStateManager.Instance.GetStatus(device.DevID);
                if (stateModel == null)
                {
                    return string.Empty;
                }
                return stateModel.PlateColor;
            }
            else
            {
                return device.PlateColor;   
            }
        }

        /// <summary>
        /// Returns "lat,lng" with six decimals (latitude first, although lng is the first
        /// parameter), or an empty string when CommonHelper rejects the position.
        /// </summary>
        private string LocationConvert(double lng, double lat)
        {
            if (!CommonHelper.IsValidPosition(lng, lat))
            {
                return string.Empty;
            }
            return string.Format("{0:f6},{1:f6}", lat, lng);
        }

        /// <summary>
        /// Bounds are inclusive, so a point on an edge counts as inside.
        /// </summary>
        private bool IsLocInArea(Location loc, Area area)
        {
            return loc.Lat <= area.MaxLat &&
                loc.Lat >= area.MinLat &&
                loc.Lng <= area.MaxLon &&
                loc.Lng >= area.MinLon;
        }

        /// <summary>
        /// Native per-result callback. The lock serialises concurrent callbacks, so each result
        /// gets a unique _startIndex.
        /// </summary>
        private void SearchDataCallback(IntPtr trackInFenceInfo, IntPtr pusr)
        {
            lock (TrackInFenceDataSource)
            {
                var data = trackInFenceInfo.IntPtrToStruct<GPSTrackInFenceInfo_S>();
                var model = GpsTrackInFenceInfoDto.ConvertDto(data);
                // Results the DTO conversion rejects are skipped without using a row number.
                if (model == null)
                {
                    return;
                }
                var device = DeviceManager.Instance.Devices.FirstOrDefault(d => d.nID == data.nDevID);
                model.Index = _startIndex++;
                // Known devices show as "name(id)"; unknown ones fall back to the numeric device
                // id, with no vehicle name.
                model.DevName = device != null ? device.DevName + "(" + device.DevID + ")" : model.DevId.ToString();
                model.VehicleName = device?.DevName;
                model.PlateColor = GetPlateColor(device);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    TrackInFenceDataSource.Add(model);
                });
            }
        }

        /// <summary>
        /// On error or completion the native handle is released first, so a new search can start.
        /// Only completion hides the busy state directly, and only completion publishes the
        /// completion event; on error Release clears IsBusy.
        /// </summary>
        private void SearchMsgCallback(int nmsg, int nparam, IntPtr pusr)
        {
            switch (nmsg)
            {
                case MsgError:
                    ReleaseSearchVehicleTrackInFence();
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                    break;
                case MsgFinished:
                    ReleaseSearchVehicleTrackInFence();
                    HideBusyLoading();
                    ShowTip(ResourceHelper.FindKey("SearchSuccess"));
                    NotifySearchProgress(true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The handle is checked on the calling thread, but stop, close and reset run later on the
        /// UI thread; stop precedes close, and the handle is zeroed only after both.
        /// </summary>
        private void ReleaseSearchVehicleTrackInFence()
        {
            if (_trackInFenceHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    _networkService.StopVehiTrackInFence(_trackInFenceHandle);
                    _networkService.CloseVehiTrackInFence(_trackInFenceHandle);
                    _trackInFenceHandle = 0;
                });
            }
        }

        /// <summary>
        /// Returns true when the search must not start, after showing why. Example with a maximum
        /// of 7: 00:00 one Monday to 00:00:01 the next Monday is just over 7 days and is rejected.
        /// With the maximum left at 0, every range that passes the first check is rejected.
        /// </summary>
        private bool CanSearch()
        {
            if (BeginTime >= EndTime)
            {
                ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                return true;
            }
            if ((EndTime - BeginTime).TotalDays > _maxTrackSearchInterval)
            {
                string message = string.Format(ResourceHelper.FindKey("SearchTimeIntervalOutOfRange"), _maxTrackSearchInterval);
                ShowTip(message);
                return true;
            }
            if (VehiclesVm.SelectedNodes.Count == 0)
            {
                ShowTip(ResourceHelper.FindKey("NoDeviceSelected"));
                return true;
            }
            return false;
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message
            });
        }

        #endregion

        /// <summary>
        /// Services are resolved before commands and callbacks are built; the tree starts with
        /// every vehicle checked and expanded, channels hidden.
        /// </summary>
        public MapAreaSearchViewModel()
        {
            VehiclesVm = new VehicleTreeViewModel()
            {
                IsSupportSearch = true,
                IsSupportCheck = true,
                ShowChannels = false,
                ExpandAll = true,
                CheckAll = true
            };
            TrackInFenceDataSource = new ObservableCollection<GpsTrackInFenceInfoModel>();
            Title = ResourceHelper.FindKey("AreaVehicleSearchTitle");
            InitService();
            InitCommand();
            InitSearchCallbacks();
        }

        /// <summary>
        /// Each load resets the range to today 00:00:00 through 23:59:59 and re-reads both
        /// settings; a map type that does not parse leaves _mapType at 0.
        /// </summary>
        public override void OnLoaded()
        {
            DateTime now = DateTime.Now;
            BeginTime = now.Date;
            EndTime = BeginTime.AddDays(1).AddSeconds(-1);

            if (int.TryParse(_appSettingService.GetAppSettingByKey("TrackSearchMaxInterval"), out int maxTrackSearchSpan))
            {
                _maxTrackSearchInterval = maxTrackSearchSpan;
            }
            int.TryParse(_appSettingService.GetAppSetting("MAP", "MAPTYPE", 0.ToString()), out _mapType);
        }

        private void InitCommand()
        {
            AreaSearchCommand = new DelegateCommand(OnAreaSearch);
            StopAreaSearchCommand = new DelegateCommand(OnStopAreaSearch);
            DefaultCommand = new DelegateCommand(OnDefault);
            CloseCommand = new DelegateCommand(OnClose);
            ShowVehicleCommand = new DelegateCommand<GpsTrackInFenceInfoModel>(OnShowVehicle);
            SearchRecordCommand = new DelegateCommand(OnSearchRecord);
        }

        private void InitService()
        {
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
        }

        private void InitSearchCallbacks()
        {
            _searchMsgCb = new NetApi.FUNVehiTrackMsgCB(SearchMsgCallback);
            _searchDataCb = new NetApi.FUNVehiTrackDataCB_Search(SearchDataCallback);
        }

        /// <summary>
        /// Time window plus rectangle bounds; EmdTime is the window's end. As a struct it is copied
        /// into each call, so Calculate cannot change the caller's areas.
        /// </summary>
        private struct Area
        {
            public DateTime StartTime { get; set; }

            public DateTime EmdTime { get; set; }

            public double MinLon { get; set; }

            public double MaxLon { get; set; }

            public double MinLat { get; set; }

            public double MaxLat { get; set; }
        }
    }
}
