/*
 * Configures a polygon area on JT808 devices. On first load it opens a native map-table download
 * whose callback fills PolygonDataSource with polygon markers, and event-aggregator subscriptions
 * then add or remove entries as markers are created or fences deleted. Picking a polygon splits
 * its comma-separated coordinate strings into VertexPoints. The set command asks for target
 * devices through an event, and the callback sends one websocket request built from CurrentData
 * and VertexPoints, in the 2019 or older format depending on IsNewJt2019. Two checkboxes keep bits
 * 9–11 of CurrentData.AreaProperties and areaFlag consistent with each other.
 */
using NewClientWpf.Apis;
using NewClientWpf.Controls.UserControls.DateTimePicker;
using NewClientWpf.Data;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Windows.Input;
using static NewClientWpf.Apis.NetApi;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// 多边形设置
    /// </summary>
    [Export]
    public class PolygonSetViewModel : ObservableBase
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly INetworkService _networkService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Set by the first OnLoaded, so the download runs only once per instance; unloading does
        /// not reset it.
        /// </summary>
        private bool _hasLoaded;
        /// <summary>
        /// Static field that keeps the callback delegate referenced while native code may still
        /// invoke it. It is created only on the first download and then reused.
        /// </summary>
        private static FUNDownMapTabCB _downMapCallback;
        /// <summary>
        /// Handle filled by OpenMapTabDown; zero means no download is open, which
        /// ReleaseMapTabHandle relies on.
        /// </summary>
        private int _mapHandle;
        /// <summary>
        /// Polygon markers shown for selection, filled by the download callback and by the
        /// add/delete marker events.
        /// </summary>
        public ObservableCollection<MarkerModel> PolygonDataSource { get; set; } = new ObservableCollection<MarkerModel>();
        /// <summary>
        /// Vertices of the polygon last passed to SelectPolygonCommand; these are the points sent
        /// by DoSet and DoSetJt2019.
        /// </summary>
        public ObservableCollection<VertexPointModel> VertexPoints { get; set; } = new ObservableCollection<VertexPointModel>();
        public List<KeyValueModel> OperateTypeDataSource { get; set; }
        public PolygonSetModel CurrentData { get; set; } = new PolygonSetModel();

        [ImportingConstructor]
        public PolygonSetViewModel(IJt808NetService jt808NetService, INetworkService networkService, IEventAggregator eventAggregator)
        {
            _jt808NetService = jt808NetService;
            _networkService = networkService;
            _eventAggregator = eventAggregator;
            InitCommand();
            InitDataSource();
            Subscribe();
            IsXinjiangCustom = ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.StdXiJiang.ToString();
        }


        public ICommand LoadedCommand { get; private set; }

        public ICommand UnloadedCommand { get; private set; }

        public ICommand SelectPolygonCommand { get; private set; }

        public ICommand SetPolygonCommand { get; private set; }

        public ICommand SetBitCommand { get; private set; }

        public ICommand ResetBitCommand { get; private set; }

        /// <summary>
        /// Sent as Areaflag only in the older-protocol request: 5 while the core area is checked, 6
        /// for the sub-hazardous area, 0 when neither is checked.
        /// </summary>
        private int areaFlag = 0;

        private bool _IsXinjiangCustom;
        public bool IsXinjiangCustom
        {
            get => _IsXinjiangCustom;
            set => Set(() => IsXinjiangCustom, ref _IsXinjiangCustom, value);
        }

        private bool _coreAreaChecked = false;
        public bool CoreAreaChecked
        {
            get => _coreAreaChecked;
            set
            {
                // The backing field is updated before the bits, so that when SubHazardousChecked
                // is set to false below, its setter sees this flag already true and does not clear
                // the bits.
                Set(() => CoreAreaChecked, ref _coreAreaChecked, value);
                if (value)
                {
                    SubHazardousChecked = false;
                    // Core area pattern: bit 9 set, bit 10 cleared, bit 11 set.
                    CurrentData.AreaProperties = BitHelper.BitSet(9, CurrentData.AreaProperties);
                    CurrentData.AreaProperties = BitHelper.BitClear(10, CurrentData.AreaProperties);
                    CurrentData.AreaProperties = BitHelper.BitSet(11, CurrentData.AreaProperties);
                    areaFlag = 5;
                }
                else
                {
                    // Clears bits 9–11 only if the sub-hazardous box is not checked. When this
                    // setter runs from SubHazardousChecked being checked, that flag is already
                    // true, so the bits that setter writes next are kept.
                    if (!_subHazardousChecked)
                    {
                        InitBit9_11();
                        areaFlag = 0;
                    }
                }
            }
        }


        /// <summary>
        /// Returns bits 9–11 to all-clear, the state for neither special area.
        /// </summary>
        private void InitBit9_11()
        {
            CurrentData.AreaProperties = BitHelper.BitClear(9, CurrentData.AreaProperties);
            CurrentData.AreaProperties = BitHelper.BitClear(10, CurrentData.AreaProperties);
            CurrentData.AreaProperties = BitHelper.BitClear(11, CurrentData.AreaProperties);
        }

        private bool _subHazardousChecked = false;
        public bool SubHazardousChecked
        {
            get => _subHazardousChecked;
            set
            {
                // Mirror of CoreAreaChecked. Checking this box unchecks the core box, and then
                // applies its own pattern: bit 9 cleared, bits 10 and 11 set.
                Set(() => SubHazardousChecked, ref _subHazardousChecked, value);
                if (value)
                {
                    CoreAreaChecked = false;
                    CurrentData.AreaProperties = BitHelper.BitClear(9, CurrentData.AreaProperties);
                    CurrentData.AreaProperties = BitHelper.BitSet(10, CurrentData.AreaProperties);
                    CurrentData.AreaProperties = BitHelper.BitSet(11, CurrentData.AreaProperties);
                    areaFlag = 6;
                }
                else
                {
                    // Reached when this box is unchecked directly. If the core box is still
                    // checked, its bits stay as they are.
                    if (!_coreAreaChecked)
                    {
                        InitBit9_11();
                        areaFlag = 0;
                    }
                }
            }
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get => _isBusy;
            set => Set(() => IsBusy, ref _isBusy, value);
        }

        private MarkerModel _selectedMarkerModel;
        public MarkerModel SelectedMarkerModel
        {
            get => _selectedMarkerModel;
            set => Set(() => SelectedMarkerModel, ref _selectedMarkerModel, value);
        }

        #region 2019协议相关

        #region 区域名称
        private string _AreaName;
        /// <summary>
        /// 区域名称
        /// </summary>
        public string AreaName
        {
            get => _AreaName;
            set => Set(() => AreaName, ref _AreaName, value);
        }
        #endregion

        #region 夜间最高速度(km/h)
        private int _MaxSpeedAtNight;
        /// <summary>
        /// 夜间最高速度(km/ h)
        /// </summary>
        public int MaxSpeedAtNight
        {
            get => _MaxSpeedAtNight;
            set => Set(() => MaxSpeedAtNight, ref _MaxSpeedAtNight, value);
        }
        #endregion

        private bool _isNewJt2019;
        public bool IsNewJt2019
        {
            get => _isNewJt2019;
            set => Set(() => IsNewJt2019, ref _isNewJt2019, value);
        }

        #region 
        private DateTimeType _CurrDateTimeType;
        public DateTimeType CurrDateTimeType
        {
            get => _CurrDateTimeType;
            set => Set(() => CurrDateTimeType, ref _CurrDateTimeType, value);
        }

        private int _DataType;
        public int DataType
        {
            get => _DataType;
            set
            {
                // DataType 0 shows a full date-time picker, and any other value shows a time-only
                // picker. DoSetJt2019 formats the start and end times to match.
                Set(() => DataType, ref _DataType, value);

                if (value == 0)
                {
                    CurrDateTimeType = DateTimeType.DateTime;
                }
                else
                {
                    CurrDateTimeType = DateTimeType.Time;
                }
            }
        }
        #endregion

        #endregion



        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoaded);
            UnloadedCommand = new DelegateCommand(OnUnloaded);
            SelectPolygonCommand = new DelegateCommand<MarkerModel>(OnSelectPolygon);
            SetPolygonCommand = new DelegateCommand(OnSetPolygon);
            SetBitCommand = new DelegateCommand<int?>(OnSetBit);
            ResetBitCommand = new DelegateCommand<int?>(OnResetBit);
        }

        /// <summary>
        /// Does nothing, so loaded polygons and subscriptions persist across unload and reload.
        /// </summary>
        private void OnUnloaded()
        {
            
        }

        private void Subscribe()
        {
            // Handlers run on the UI thread, so they can change the bound collections directly.
            // The final true asks Prism to hold a strong reference to the subscriber.
            _eventAggregator.GetEvent<AddMarkerToMyMap>().Subscribe(OnAddedMarker, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<DeleteFenceEvent>().Subscribe(OnDeleteMarker, ThreadOption.UIThread, true);
        }

        private void OnAddedMarker(MarkerModel model)
        {
            if (model == null)
            {
                return;
            }

            // Only polygon markers are added, as a new MarkerModel filled through MemberClone
            // rather than the published instance.
            if (model.MarkerType == ConstDef.GPS_MAPMARKER_TYPE_POLYGON)
            {
                MarkerModel cloneModel = new MarkerModel();
                cloneModel.MemberClone(model);
                PolygonDataSource.Add(cloneModel);
            }
        }

        private void OnDeleteMarker(uint markerId)
        {
            // Removes only the first marker whose id matches. An unknown id is ignored.
            var model = PolygonDataSource.FirstOrDefault(m => m.MarkerId == markerId);
            if (model != null)
            {
                PolygonDataSource.Remove(model);
            }
        }

        /// <summary>
        /// A null index from the command parameter leaves the properties unchanged. The same
        /// applies in OnSetBit.
        /// </summary>
        private void OnResetBit(int? bitIdx)
        {
            if (bitIdx != null)
            {
                CurrentData.AreaProperties = BitHelper.BitClear(bitIdx.Value, CurrentData.AreaProperties);
            }
        }

        private void OnSetBit(int? bitIdx)
        {
            if (bitIdx != null)
            {
                CurrentData.AreaProperties = BitHelper.BitSet(bitIdx.Value, CurrentData.AreaProperties);
            }
        }

        private void OnSetPolygon()
        {
            // Sending is deferred. The device selector receives SetPolygonToDevices as its
            // callback and calls it with the chosen devices.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(
                new ShowSelectDeviceEventParam()
                {
                    IsSupportCheck = true,
                    Callback = SetPolygonToDevices
                });
        }

        private void OnSelectPolygon(MarkerModel model)
        {
            if (model == null)
            {
                return;
            }

            // Cleared first, so a mismatched or failed selection leaves no vertices from the
            // previous polygon.
            VertexPoints.Clear();
            string[] latArr = model.Latitude.Split(',');
            string[] lonArr = model.Longitude.Split(',');
            // Latitude and longitude lists must pair up one to one. For example, "30.1,30.2,30.3"
            // with only two longitudes returns with VertexPoints empty.
            if (latArr.Length != lonArr.Length)
            {
                //经纬度无法匹配
                return;
            }
            // Three pairs give three vertices, named with the localized vertex label followed by
            // 1, 2 and 3.
            for (int i = 0; i < latArr.Length; i++)
            {
                VertexPoints.Add(new VertexPointModel()
                {
                    VertexName = $"{ResourceHelper.FindKey("Jt808AreaVertex")}{i + 1}",
                    Latitude = latArr[i].ToDouble(),
                    Longitude = lonArr[i].ToDouble()
                });
            }
        }

        private void OnLoaded()
        {
            if (_hasLoaded)
            {
                return;
            }
            _hasLoaded = true;

            DownloadExistPolygons();
        }

        private void InitDataSource()
        {
            // Value holds the AreaOperType name as a string, and the three entries offer update,
            // append and modify.
            OperateTypeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name=ResourceHelper.FindKey("SetAreaLineUpdateAreaHeader"), Value=(AreaOperType.Update).ToString() },
                new KeyValueModel(){Name=ResourceHelper.FindKey("SetAreaLineAppendAreaHeader"), Value=(AreaOperType.Append).ToString() },
                new KeyValueModel(){Name=ResourceHelper.FindKey("SetAreaLineModifyAreaHeader"), Value=(AreaOperType.Modify).ToString() }
            };
        }

        private void SetPolygonToDevices(List<DeviceNode> devs)
        {
            // An empty or null selection sends nothing.
            if (devs == null || !devs.Any())
            {
                return;
            }
            // Builds a comma-terminated id list. Nodes 5 and 7 give "5,7,", which the request
            // builders trim to "5,7".
            StringBuilder devIds = new StringBuilder();
            devs.ForEach(dev =>
            {
                devIds.Append(dev.NodeId + ",");
            });

            if (IsNewJt2019)
            {
                DoSetJt2019(devIds);
            }
            else
            {
                DoSet(devIds);
            }
        }

        private void DoSet(StringBuilder devIds)
        {
            // Old-protocol request with one area. The area and operation types are converted from
            // CurrentData to integers.
            var request = new PolygonSetRequestModel()
            {
                Cmd = "setArea",
                DevIds = devIds.ToString().Trim(','),
                AreaType = Convert.ToInt32(CurrentData.AreaType),
                OperateType = Convert.ToInt32(CurrentData.OperType)
            };
            //区域ID
            uint areaId = 1;
            // Without a selected marker, the area id defaults to 1. SelectedMarkerModel is set
            // separately from the polygon whose vertices were loaded.
            if (SelectedMarkerModel != null)
            {
                areaId = SelectedMarkerModel.MarkerId;
            }
            // Properties = { ... } is a nested initializer, so it sets members on the Properties
            // object the new area already holds instead of replacing it.
            var area = new PolygonAreaModel()
            {
                Id = (int)areaId,
                StartTime = CurrentData.StartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                EndTime = CurrentData.EndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                MaxSpeed = CurrentData.MaxSpeed,
                OverSpeedDuration = CurrentData.OverSpeedDuration,
                Properties =
                {
                    UseTimeSpan = CurrentData.UseTimeSpan,
                    UseSpeedLimit = CurrentData.UseSpeedLimit,
                    WarnToDriverWhenEntering = CurrentData.WarnToDriverWhenEntering,
                    WarnToDriverWhenLeaving = CurrentData.WarnToDriverWhenLeaving,
                    NotifyToPlatformWhenEntering = CurrentData.NotifyToPlatformWhenEntering,
                    NotifyToPlatformWhenLeaving = CurrentData.NotifyToPlatformWhenLeaving,
                    LatType=CurrentData.LatType,
                    LngType=CurrentData.LngType,
                    Areaflag = areaFlag
                }
            };
            // Copies every vertex in order, and an empty VertexPoints sends an area with no
            // points.
            VertexPoints.ToList().ForEach(p =>
            {
                area.Points.Add(new PolygonPointModel() { Latitude = p.Latitude, Longitude = p.Longitude });
            });
            request.PolygonAreas.Add(area);

            // The success callback shows SaveSuccess only if the reply deserializes and ErrorCode
            // is 0. An unparsable reply, a non-zero code, or the error callback all show
            // SaveFailed. The last argument is 30 * 1000.
            _jt808NetService.WebSocketRequest(request, jsonData =>
            {
                var resultModel = JsonHelper.DeserializeJsonToObject<SetAreaLineResultModel>(jsonData);
                if (resultModel != null && resultModel.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30 * 1000);
        }

        /// <summary>
        /// jt2019 设置多边形区域
        /// </summary>
        /// <param name="devIds"></param>
        private void DoSetJt2019(StringBuilder devIds)
        {

            string startTime;
            string endTime;

            // With DataType 0, real dates are sent. Otherwise only the time of day matters.
            if (DataType == 0)
            {
                startTime = CurrentData.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
                endTime = CurrentData.EndTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                // In a custom DateTime format the digits and dashes are copied literally. A
                // 14:30:00 start becomes "2000-00-00 14:30:00".
                startTime = CurrentData.StartTime.ToString("2000-00-00 HH:mm:ss");
                endTime = CurrentData.EndTime.ToString("2000-00-00 HH:mm:ss");
            }
            var request = new Jt2019PolygonSetRequestModel()
            {
                Cmd = "jT2019SetArea",
                DevIds = devIds.ToString().Trim(','),
                AreaType = Convert.ToInt32(CurrentData.AreaType),
                OperateType = Convert.ToInt32(CurrentData.OperType)
            };

            //区域ID
            uint areaId = 1;
            // Same default of area id 1 as DoSet when no marker is selected.
            if (SelectedMarkerModel != null)
            {
                areaId = SelectedMarkerModel.MarkerId;
            }
            // Adds the area name, night speed limit and door-lock, collection and communication
            // flags. Areaflag is not set here, unlike in DoSet.
            var area = new Jt2019PolygonAreaModel()
            {
                Id = (int)areaId,
                StartTime = startTime,
                EndTime = endTime,
                MaxSpeed = CurrentData.MaxSpeed,
                OverSpeedDuration = CurrentData.OverSpeedDuration,
                Name = this.AreaName,
                MaxSpeedAtNight = this.MaxSpeedAtNight,
                Properties =
                {
                    UseTimeSpan = CurrentData.UseTimeSpan,
                    UseSpeedLimit = CurrentData.UseSpeedLimit,
                    WarnToDriverWhenEntering = CurrentData.WarnToDriverWhenEntering,
                    WarnToDriverWhenLeaving = CurrentData.WarnToDriverWhenLeaving,
                    NotifyToPlatformWhenEntering = CurrentData.NotifyToPlatformWhenEntering,
                    NotifyToPlatformWhenLeaving = CurrentData.NotifyToPlatformWhenLeaving,
                     LatType = CurrentData.LatType,
                    LngType = CurrentData.LngType,
                    DoorLock = CurrentData.DoorLock,
                    StartCollectionStatus = CurrentData.StartCollectionStatus,
                    StartCommunication = CurrentData.StartCommunication
                }
            };
            VertexPoints.ToList().ForEach(p =>
            {
                area.Points.Add(new PolygonPointModel() { Latitude = p.Latitude, Longitude = p.Longitude });
            });
            request.PolygonAreas.Add(area);

            // Reply handling is the same as in DoSet: success only on a parsed reply with
            // ErrorCode 0.
            _jt808NetService.WebSocketRequest(request, jsonData =>
            {
                var resultModel = JsonHelper.DeserializeJsonToObject<SetAreaLineResultModel>(jsonData);
                if (resultModel != null && resultModel.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30 * 1000);
        }

        /// <summary>
        /// Tips are shown by publishing ShowTipEvent rather than opening a window here.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message
            });
        }


        #region 下载围栏
        private void DownloadExistPolygons()
        {
            // Clears the list before a fresh download so the callback's additions do not duplicate
            // entries.
            PolygonDataSource.Clear();
            if (_downMapCallback == null)
            {
                _downMapCallback = DownMapCallback;
            }

            // Order matters: open fills _mapHandle, start begins the transfer on that handle, and
            // registration attaches the callback with this object's handle as user data.
            _networkService.OpenMapTabDown(ref _mapHandle);
            _networkService.StartMapTabDown(_mapHandle);
            _networkService.RegMapTabDownCB(_mapHandle, this.GetHandle(), _downMapCallback);
        }

        private void DownMapCallback(int ntype, IntPtr pdata, IntPtr pusr)
        {
            // The callback can run off the UI thread. Polygon markers are converted here and then
            // added through CheckBeginInvokeOnUI so the bound collection is changed on the UI
            // thread.
            if ((int)EnumMapKey._MARKER == ntype)//获取标记点
            {
                var gPSMapMarker = pdata.IntPtrToStruct<GPSMapMarker_S>();
                if (gPSMapMarker.nMarkerType == ConstDef.GPS_MAPMARKER_TYPE_POLYGON)
                {
                    var markerModel = MarkerDto.ConvertDto(gPSMapMarker);
                    markerModel.TabTypeDesc = CommonHelper.GetTabTypeName(markerModel.TabType);

                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        PolygonDataSource.Add(markerModel);
                    });
                }
            }

            if ((int)EnumMapKey._LINE == ntype)//获取线
            {
                //更新线路数据
                var markerModel = MarkerDto.ConvertDto(pdata.IntPtrToStruct<GPSMapLine_S>());
                // Lines go into the shared FenceHelper dictionary. The ContainsKey check keeps Add
                // from throwing when a line id is already present.
                if (!FenceHelper.Instance.FenceDict.ContainsKey(markerModel.MarkerId))
                {
                    FenceHelper.Instance.FenceDict.Add(markerModel.MarkerId, markerModel);
                }
                markerModel.TabTypeDesc = CommonHelper.GetTabTypeName(markerModel.TabType);
            }

            // Both a message and the end notice finish the download: IsBusy is cleared and the
            // handle is released on the UI thread.
            if ((int)EnumMapKey._MESSGE == ntype)//接收消息
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    ReleaseMapTabHandle();
                });
            }

            if ((int)EnumMapKey._OVER == ntype)//结束
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    ReleaseMapTabHandle();
                });
            }
        }

        /// <summary>
        /// 释放句柄
        /// </summary>
        private void ReleaseMapTabHandle()
        {
            // Stop comes before close. Resetting to zero makes a second call, such as when both a
            // message and the end notice arrive, do nothing.
            if (_mapHandle != 0)
            {
                _networkService.StopMapTabDown(_mapHandle);
                _networkService.CloseMapTabDown(_mapHandle);
                _mapHandle = 0;
            }
        }
        #endregion

    }
}
