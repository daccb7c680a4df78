/*
 * Searches which of the vehicles checked in the tree passed through one or two rectangular fences,
 * each with its own time window, and lists their entries and exits. OnLoaded sets both windows to
 * the current day, reads the interval limit and fills the fence list. OnAreaSearch checks the
 * input through CanSearch and then sends one websocket request for each chosen fence. The shared
 * counter _searchCount lets whichever reply finishes last clear the busy state and show the final
 * tip. A row picked through ShowVehicleCommand is remembered, and SearchRecordCommand later uses
 * it to open video replay for that vehicle's time inside the fence.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Controls;
using NewClientWpf.Model;
using NewClientWpf.Infrastructure.Interfaces;
using CommonServiceLocator;
using Prism.Events;
using NewClientWpf.Util;
using NewClientWpf.PubStubEvents;
using Prism.Commands;
using System.Collections.Generic;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Service;
using NewClientWpf.Util.Extensions;
using System.Linq;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.Model;
using Newtonsoft.Json;
using System.Threading;
using System.Globalization;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class FenceOptType
    {
        public const int Add = 0;
        public const int Edit = 1;
        public const int Delete = 2;
        public const int OverWrite = 3;
    }

    /// <summary>
    /// Shape codes compared with MarkerModel.MarkerType; OnLoaded keeps only Rectangle fences for
    /// the search list.
    /// </summary>
    public class FenceType
    {
        /// <summary>
        /// 点围栏
        /// </summary>
        public const int Point = 1;
        /// <summary>
        /// 矩形
        /// </summary>
        public const int Rectangle = 2;
        /// <summary>
        /// 多边形
        /// </summary>
        public const int Polygon = 3;
        /// <summary>
        /// 折线
        /// </summary>
        public const int Line = 4;
        /// <summary>
        /// 圆形
        /// </summary>
        public const int Circle = 10;
    }

    public class ResultValue
    {
        public const int Data = 1;
        public const int Failed = 2;
        public const int Success = 3;
    }

    public class FenceAreaSearchViewModel : BaseDialogViewModel
    {
        #region 初始化
        public ObservableCollection<MarkerModel> FenceDataSource { get; private set; }
        /// <summary>
        /// Number of fence searches still outstanding. OnAreaSearch resets it to 2 and takes one
        /// off for each fence not chosen, and every reply, error or failure callback takes one more
        /// off; the callback that brings it to 0 finishes the search. Example: with only Marker1
        /// set it goes 2 → 1 at the start, then to 0 when that reply arrives.
        /// </summary>
        private int _searchCount = 2;

        /// <summary>
        /// plateNo becomes the tree's default device; the tree offers search and check boxes, hides
        /// channels, and starts with nothing checked or expanded.
        /// </summary>
        public FenceAreaSearchViewModel(string plateNo)
        {
            VehiclesVm = new VehicleTreeViewModel()
            {
                IsSupportSearch = true,
                IsSupportCheck = true,
                ShowChannels = false,
                ExpandAll = false,
                CheckAll = false,
                DefSelectDev = plateNo
            };

            TrackInFenceDataSource = new ObservableCollection<GpsTrackInFenceInfoModel>();
            FenceDataSource = new ObservableCollection<MarkerModel>();

            InitService();
            InitCommand();
        }

        public override void OnLoaded()
        {
            int temp;
            // 设置默认开始时间和结束时间（当天零点到当天23点59分59秒）
            BeginTime = DateTime.Now.Date;
            // One day minus one second is 23:59:59 of the same day, so the default window runs
            // 00:00:00–23:59:59, about 0.99999 days, which passes a limit of 1 in CanSearch.
            EndTime = BeginTime.AddDays(1).AddSeconds(-1);

            BeginTime1 = DateTime.Now.Date;
            EndTime1 = BeginTime1.AddDays(1).AddSeconds(-1);

            // A missing or non-integer setting leaves _maxTrackSearchInterval unchanged, 0 until
            // it is first set; the limit is in days and is compared with TotalDays in CanSearch.
            if (int.TryParse(_appSettingService.GetAppSettingByKey("TrackSearchMaxInterval"), out temp))
            {
                _maxTrackSearchInterval = temp;
            }

            // Only rectangles are offered, matching the request, which describes a box by two
            // corners; the fences come from FenceHelper's shared dictionary.
            FenceHelper.Instance.FenceDict.Values.ToList().ForEach(fence =>
            {
                if (fence.MarkerType == FenceType.Rectangle)
                {
                    FenceDataSource.Add(fence);
                }
            });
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
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
        }

        #region 命令
        /// <summary>
        /// 区域搜索
        /// </summary>
        public ICommand AreaSearchCommand { get; private set; }

        public ICommand StopAreaSearchCommand { get; private set; }

        public ICommand DefaultCommand { get; private set; }

        public ICommand CloseCommand { get; private set; }

        public ICommand ShowVehicleCommand { get; private set; }

        public ICommand SearchRecordCommand { get; private set; }
        #endregion
        #endregion

        #region 属性变更通知
        /// <summary>
        /// 系统参数服务
        /// </summary>
        private IAppSettingService _appSettingService;

        /// <summary>
        /// 车辆树
        /// </summary>
        public VehicleTreeViewModel VehiclesVm { get; }

        /// <summary>
        /// BeginTime and EndTime bound the search through Marker1; BeginTime1 and EndTime1 bound
        /// the one through Marker2.
        /// </summary>
        private DateTime _beginTime;
        public DateTime BeginTime
        {
            get { return _beginTime; }
            set { Set(() => BeginTime, ref _beginTime, value); }
        }

        private DateTime _endTime;
        public DateTime EndTime
        {
            get { return _endTime; }
            set { Set(() => EndTime, ref _endTime, value); }
        }

        private DateTime _beginTime1;
        public DateTime BeginTime1
        {
            get { return _beginTime1; }
            set { Set(() => BeginTime1, ref _beginTime1, value); }
        }

        private DateTime _endTime1;
        public DateTime EndTime1
        {
            get { return _endTime1; }
            set { Set(() => EndTime1, ref _endTime1, value); }
        }

        /// <summary>
        /// 事件聚合器
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// JT808网络通信
        /// </summary>
        private IJt808NetService _jt808NetService;

        /// <summary>
        /// 运动轨迹查询最大时间间隔
        /// </summary>
        private int _maxTrackSearchInterval;

        /// <summary>
        /// Marker1 and Marker2 are the two fences to search; either may be null, but CanSearch
        /// needs at least one and refuses two with the same MarkerId.
        /// </summary>
        private MarkerModel _marker1;
        public MarkerModel Marker1
        {
            get { return _marker1; }
            set { Set(() => Marker1, ref _marker1, value); }
        }

        private MarkerModel _marker2;
        public MarkerModel Marker2
        {
            get { return _marker2; }
            set { Set(() => Marker2, ref _marker2, value); }
        }


        /// <summary>
        /// 围栏内轨迹数据源
        /// </summary>
        public ObservableCollection<GpsTrackInFenceInfoModel> TrackInFenceDataSource { get; }

        /// <summary>
        /// 当前选中记录
        /// </summary>
        private GpsTrackInFenceInfoModel _currGpsTrackInFenceInfoModel;
        #endregion

        #region 事件 处理方法
        /// <summary>
        /// 查看录像
        /// </summary>
        private void OnSearchRecord()
        {
            // Works on the row last passed to OnShowVehicle; with no row it does nothing at all,
            // and the dialog stays open.
            if (_currGpsTrackInFenceInfoModel != null)
            {
                var devName = _currGpsTrackInFenceInfoModel.VehicleName;
                if (string.IsNullOrEmpty(devName))
                {
                    return;
                }

                // The device is looked up by its display name and the first match is taken; a
                // missing device or an empty DevID only shows a tip and returns before the close
                // event.
                var device = DeviceManager.Instance.GetAllDevice().Find(x => x.DevName == devName);
                var recDevId = device?.DevID;
                if (string.IsNullOrEmpty(recDevId))
                {
                    // 设备不存在
                    ShowTip(ResourceHelper.FindKey("RecordDevNotExist"));
                    return;
                }

                // An EnterTime of DateTime.MinValue means there is no usable entry time, so no
                // replay is requested, but the close event at the end still fires.
                if (_currGpsTrackInFenceInfoModel.EnterTime != DateTime.MinValue)
                {
                    // 切换录像页面
                    _eventAggregator.GetEvent<SwitchToModuleEvent>().Publish("RecordModule");
                    // A LeaveTime earlier than EnterTime is raised to EnterTime on the row itself,
                    // so the replay range is never reversed; e.g. enter 10:05 and leave 10:00 give
                    // 10:05–10:05.
                    if (_currGpsTrackInFenceInfoModel.LeaveTime < _currGpsTrackInFenceInfoModel.EnterTime)
                    {
                        _currGpsTrackInFenceInfoModel.LeaveTime = _currGpsTrackInFenceInfoModel.EnterTime;
                    }
                    var param = new RemoteVideoReplayEventParam()
                    {
                        DevId = recDevId,
                        StartTime = _currGpsTrackInFenceInfoModel.EnterTime,
                        EndTime = _currGpsTrackInFenceInfoModel.LeaveTime
                    };
                    _eventAggregator.GetEvent<RemoteVideoReplayEvent>().Publish(param);
                }

                _eventAggregator.GetEvent<MapAreaSearchViewCloseEvent>().Publish(string.Empty);
            }
        }

        /// <summary>
        /// 显示车辆
        /// </summary>
        /// <param name="model"></param>
        private void OnShowVehicle(GpsTrackInFenceInfoModel model)
        {
            // The selection is stored before the null check, so a null model clears the row that
            // OnSearchRecord would use.
            _currGpsTrackInFenceInfoModel = model;
            if (model == null) return;

            if (!model.HasDetailAddr)
            {
                // Rows without a detailed address get an address lookup request keyed by a new
                // unique id, and the row object itself is sent as the parameter.
                long id = Crc32Helper.Instance.GenerateUniqueId();
                _eventAggregator.GetEvent<AddRequestAddrDetailEvent>().Publish(new AddrRequestModel() { Id = id, Param = model });
            }

            _eventAggregator.GetEvent<SearchVehicleEvent>().Publish(model.VehicleName);
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void OnClose()
        {
        }

        /// <summary>
        /// 默认命令：正在搜索时停止，否则开始搜索
        /// </summary>
        private void OnDefault()
        {
            ICommand command = IsBusy ? StopAreaSearchCommand : AreaSearchCommand;
            command?.Execute(null);
        }

        /// <summary>
        /// 停止搜索
        /// </summary>
        private void OnStopAreaSearch()
        {
            // Only IsBusy is cleared here; replies that still arrive are handled by the callbacks
            // in SearchVehicles as usual and keep adding rows.
            IsBusy = false;
        }

        /// <summary>
        /// 区域搜索
        /// </summary>
        private void OnAreaSearch()
        {
            // CanSearch returns true when the search must not start, and it has already shown the
            // reason.
            if (CanSearch()) return;

            // The counter, progress event, busy flag and result list are reset before any request
            // is sent, so this search's callbacks start from 2 and an empty list.
            _searchCount = 2;
            NotifySearchProgress(false);
            IsBusy = true;
            TrackInFenceDataSource.Clear();

            if (Marker1 != null)
            {
                // 1号围栏搜索
                SearchVehicleTrackInArea(Marker1.Latitude, Marker1.Longitude,
                    BeginTime, EndTime);
            }
            else
            {
                Interlocked.Decrement(ref _searchCount);
            }

            if (Marker2 != null)
            {
                // 2号围栏搜索
                SearchVehicleTrackInArea(Marker2.Latitude, Marker2.Longitude,
                    BeginTime1, EndTime1);
            }
            else
            {
                Interlocked.Decrement(ref _searchCount);
            }
        }

        private void SearchVehicleTrackInArea(string lat, string lng, DateTime beginTime, DateTime endTime)
        {
            // Latitude and Longitude each hold two comma-separated values, one per corner:
            // "30.1,30.5" gives start 30.1 and end 30.5. The values are parsed with the invariant
            // culture, and a value with fewer than two parts throws.
            double startLat = double.Parse(lat.Split(',')[0], CultureInfo.InvariantCulture);
            double startLng = double.Parse(lng.Split(',')[0], CultureInfo.InvariantCulture);
            double endLat = double.Parse(lat.Split(',')[1], CultureInfo.InvariantCulture);
            double endLng = double.Parse(lng.Split(',')[1], CultureInfo.InvariantCulture);

            // 如果需要纠偏需要先纠偏
            if (_appSettingService.GetAppSetting("MAP", "GPSFIX", "1") == "1")
            {
                // ref arguments must be assigned before the call, so the fixed values start as the
                // raw ones; ConverBackGps takes longitude before latitude.
                var fixedStartLat = startLat;
                var fixedStartLng = startLng;

                var fixedEndLat = endLat;
                var fixedEndLng = endLng;
                var mapType = AppHelper.Instance.GetMapType();
                PositionToAddressHelper.ConverBackGps(mapType, startLng, startLat, ref fixedStartLng, ref fixedStartLat);
                PositionToAddressHelper.ConverBackGps(mapType, endLng, endLat, ref fixedEndLng, ref fixedEndLat);
                startLat = fixedStartLat;
                startLng = fixedStartLng;
                endLat = fixedEndLat;
                endLng = fixedEndLng;
            }

            SearchVehicles(startLng, endLng, startLat, endLat, beginTime, endTime);
        }

        /// <summary>
        /// 查询区域内的车辆
        /// </summary>
        private void SearchVehicles(double startLng, double endLng, double startLat, double endLat, DateTime beginTime, DateTime endTime)
        {
            // The checked nodes' NodeIds become one comma-separated DevIds string, e.g. ids 101
            // and 102 give "101,102".
            List<string> devIds = VehiclesVm.SelectedNodes.Select(v => v.NodeId).ToList();
            TrackInFenceDataSource?.Clear();
            // Times are sent as "yyyy-MM-dd HH:mm:ss" text; Crc32 is computed from a fresh GUID,
            // so each request carries a different value.
            var req = new AreaSearchRequestModel()
            {
                Cmd = "areaSearch",
                DevIds = String.Join(",", devIds),
                StartTime = beginTime.ToString("yyyy-MM-dd HH:mm:ss"),
                EndTime = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                StartLon = startLng,
                EndLon = endLng,
                StartLat = startLat,
                EndLat = endLat,
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            // The first callback receives the reply JSON and the second is the failure path; both,
            // like a non-zero ErrorCode, take one off _searchCount.
            _jt808NetService.WebSocketRequest(req, jsonData =>
            {
                AreaSearchResponseModel response = JsonConvert.DeserializeObject<AreaSearchResponseModel>(jsonData);
                // A non-zero ErrorCode counts as a finished search; if it is the last one, the
                // busy state ends with a failure tip and no completion event is published.
                if (response.ErrorCode != 0)
                {
                    DispatcherHelper.Run(() =>
                    {
                        Interlocked.Decrement(ref _searchCount);
                        if (_searchCount == 0)
                        {
                            HideBusyLoading();
                            ShowTip(ResourceHelper.FindKey("SearchFailed"));
                        }
                    });
                    return;
                }

                // 保存记录到内存
                int index = 1;
                response.Datas?.ForEach(item => 
                {
                    GpsTrackInFenceInfoModel model = new GpsTrackInFenceInfoModel();

                    // Id, names and vehicle name come from the local device list, looked up by the
                    // reply's DevIdNo.
                    var device = DeviceManager.Instance.GetDevice(item.DevIdNo);
                    model.Index = index++;
                    model.DevId = device.nID;
                    model.DevName = device.DevNameID;
                    model.VehicleName = device.DevName;
                    var enterTime = item.EnterTime.ToDateTime();
                    model.EnterTime = enterTime;
                    // Positions are kept both as raw numbers and as text from LocationConvert,
                    // which gives an empty text for an invalid position.
                    model.EnterLocation = LocationConvert(item.EnterLng, item.EnterLat);
                    model.StartLatitude = item.EnterLat;
                    model.StartLongitude = item.EnterLng;
                    var leaveTime = item.LeaveTime.ToDateTime();
                    model.LeaveTime = leaveTime;
                    model.LeaveLocation = LocationConvert(item.LeaveLng, item.LeaveLat);
                    model.EndLatitude = item.LeaveLat;
                    model.EndLongitude = item.LeaveLng;
                    model.PlateColor = CommonHelper.GetPlateColor(item.PlateColor);
                    // The ObservableCollection is changed only through the dispatcher helper, one
                    // add per reply item.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        TrackInFenceDataSource.Add(model);
                    });
                });

                // The final tip depends on which reply finishes last: success then failure shows
                // SearchFailed, while failure then success shows SearchSuccess and publishes
                // completion.
                DispatcherHelper.Run(() =>
                {
                    // 是否已执行完成
                    Interlocked.Decrement(ref _searchCount);
                    if (_searchCount == 0)
                    {
                        NotifySearchProgress(true);
                        HideBusyLoading();
                        ShowTip(ResourceHelper.FindKey("SearchSuccess"));
                    }
                });
            }, () =>
            {
                DispatcherHelper.Run(() =>
                {
                    Interlocked.Decrement(ref _searchCount);
                    if (_searchCount == 0)
                    {
                        HideBusyLoading();
                        ShowTip(ResourceHelper.FindKey("SearchFailed"));
                    }
                });
            },30000);
        }
        #endregion

        private void NotifySearchProgress(bool completed)
        {
            // Publishes false when a search starts, and true only when the last outstanding reply
            // was a success.
            _eventAggregator.GetEvent<SearchCompletedEvent>().Publish(completed);
        }

        /// <summary>
        /// 隐藏加载动画
        /// </summary>
        private void HideBusyLoading()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
            {
                IsBusy = false;
            }));
        }

        /// <summary>
        /// 位置转换
        /// </summary>
        /// <param name="lng"></param>
        /// <param name="lat"></param>
        /// <returns></returns>
        private string LocationConvert(double lng, double lat)
        {
            // The text puts latitude first, six decimals each, formatted with the current culture;
            // e.g. lng 114.1 and lat 22.5 give "22.500000,114.100000".
            if (!CommonHelper.IsValidPosition(lng, lat))
            {
                return string.Empty;
            }
            return string.Format("{0:f6},{1:f6}", lat, lng);
        }

        /// <summary>
        /// 搜索前的校验
        /// </summary>
        private bool CanSearch()
        {
            // 检查时间间隔是否合法
            if (BeginTime >= EndTime)
            {
                ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                return true;
            }

            // The span counts fractional days: 08:00 to 20:00 is 0.5 days, so a limit of 1 allows
            // it, while 1 day 1 hour does not.
            if ((EndTime - BeginTime).TotalDays > _maxTrackSearchInterval)
            {
                string tip = string.Format(ResourceHelper.FindKey("SearchTimeIntervalOutOfRange"), _maxTrackSearchInterval);
                ShowTip(tip);
                return true;
            }

            // 检查是否选择了要查询的车辆
            if (VehiclesVm.SelectedNodes.Count == 0)
            {
                ShowTip(ResourceHelper.FindKey("NoDeviceSelected"));
                return true;
            }

            if (Marker1 == null && Marker2 == null)
            {
                ShowTip(ResourceHelper.FindKey("Jt808NoFenceSelectedTip"));
                return true;
            }

            // The same fence in both slots is refused even when the two time windows differ; only
            // the first failing check's tip is shown.
            if (Marker1 != null && Marker2 != null && Marker1.MarkerId == Marker2.MarkerId)
            {
                ShowTip(ResourceHelper.FindKey("Jt808SameFenceTip"));
                return true;
            }
            return false;
        }

        /// <summary>
        /// 发布提示
        /// </summary>
        private void ShowTip(string message)
        {
            // Tips are not displayed here but published on ShowTipEvent, so the listeners of that
            // event show them.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }
    }
}
