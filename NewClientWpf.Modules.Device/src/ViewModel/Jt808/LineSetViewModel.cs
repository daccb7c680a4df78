/*
 * Manages routes on JT808 devices: it downloads the routes already stored for the map into
 * LineDataSource through a native download channel, and it keeps that list in step with map add
 * and delete events. Selecting a route splits its comma-separated coordinates into editable
 * inflection points. SetLineCommand opens a device picker, whose callback SetLineToDevices builds
 * either a "jT2019SetRoute" or a "setRoute" request from CurrentData and the points, sends it over
 * the websocket service and reports the result in a popup. Area-property bits are changed through
 * the set/reset commands and through two mutually exclusive checkboxes, which also choose the
 * areaFlag stamped on every sent point.
 */
using NewClientWpf.Apis;
using NewClientWpf.Controls.UserControls.DateTimePicker;
using NewClientWpf.Data;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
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

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    [Export]
    public class LineSetViewModel : ObservableBase
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly INetworkService _networkService;
        private readonly IEventAggregator _eventAggregator;

        //通道回调
        private static NetApi.FUNDownMapTabCB _downMapCallback = null;
        //通道句柄
        private int _mapHandle = 0;
        private bool _hasLoaded = false;
        /// <summary>
        /// Holds 0, 5 or 6, as set by CoreAreaChecked and SubHazardousChecked, and is copied into
        /// the RoadProperties.AreaFlag of every point sent by SetLineToDevices.
        /// </summary>
        private int areaFlag = 0;

        #region Properties
        /// <summary>
        /// Filled by the download callback and by map add events, and emptied again on each load;
        /// only track markers and line records are added.
        /// </summary>
        public ObservableCollection<MarkerModel> LineDataSource { get; set; }

        /// <summary>
        /// Rebuilt by OnSelectLine from the selected route and read back point by point when a
        /// request is built.
        /// </summary>
        public ObservableCollection<InflectionPointModel> InflectionPoints { get; set; }
        public LineSetModel CurrentData { get; set; }
        #endregion

        [ImportingConstructor]
        public LineSetViewModel(IJt808NetService jt808NetService, INetworkService networkService, IEventAggregator eventAggregator)
        {
            _jt808NetService = jt808NetService;
            _networkService = networkService;
            _eventAggregator = eventAggregator;

            // The collections and CurrentData must exist before Subscribe, because the event
            // handlers and bit setters write into them.
            CurrentData = new LineSetModel();
            LineDataSource = new ObservableCollection<MarkerModel>();
            InflectionPoints = new ObservableCollection<InflectionPointModel>();
            InitCommand();
            Subscribe();
            // The simplified UI is enabled only when the configured custom type equals the
            // StdXiJiang enum name.
            IsXinjiangCustom = ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.StdXiJiang.ToString();
        }

        #region Variables
        public ICommand LoadedCommand { get; private set; }

        public ICommand UnloadedCommand { get; private set; }

        public ICommand SelectLineCommand { get; private set; }

        public ICommand SetLineCommand { get; private set; }

        public ICommand SetBitCommand { get; private set; }

        public ICommand ResetBitCommand { get; private set; }
        #endregion
        #region 新疆精简版

        bool _IsXinjiangCustom;
        public bool IsXinjiangCustom
        {
            get { return _IsXinjiangCustom; }
            set { Set(() => IsXinjiangCustom, ref _IsXinjiangCustom, value); }
        }

        bool _coreAreaChecked;

        public bool CoreAreaChecked
        {
            get { return _coreAreaChecked; }
            set
            {
                // The new value is stored before the other checkbox is cleared, so
                // SubHazardousChecked's false branch sees this one as checked and leaves bits 9–11
                // and areaFlag alone; the bits below are then written and areaFlag ends as 5.
                Set(() => CoreAreaChecked, ref _coreAreaChecked, value);
                
                if (value)
                {
                    SubHazardousChecked = false;
                    CurrentData.AreaProperties= BitHelper.BitSet(9, CurrentData.AreaProperties);
                    CurrentData.AreaProperties = BitHelper.BitClear(10, CurrentData.AreaProperties);
                    CurrentData.AreaProperties = BitHelper.BitSet(11, CurrentData.AreaProperties);
                    areaFlag = 5;
                }
                else
                {
                    // Unchecking clears bits 9–11 and sets areaFlag to 0 only when the other
                    // checkbox is also off, so turning one off after the other turns on keeps the
                    // other's bits.
                    if (!_subHazardousChecked)
                    {
                        InitBit9_11();
                        areaFlag = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Clears all three bits shared by the two area checkboxes, giving the state used when
        /// neither is selected.
        /// </summary>
        private void InitBit9_11()
        {
            CurrentData.AreaProperties = BitHelper.BitClear(9, CurrentData.AreaProperties);
            CurrentData.AreaProperties = BitHelper.BitClear(10, CurrentData.AreaProperties);
            CurrentData.AreaProperties = BitHelper.BitClear(11, CurrentData.AreaProperties);
        }

        bool _subHazardousChecked;

        public bool SubHazardousChecked
        {
            get { return _subHazardousChecked; }
            set
            {
                Set(() => SubHazardousChecked, ref _subHazardousChecked, value);
                
                if(value)
                {
                    // This mirrors CoreAreaChecked: bit 9 is cleared and bits 10 and 11 are set,
                    // and areaFlag ends as 6.
                    CoreAreaChecked = false;
                    CurrentData.AreaProperties = BitHelper.BitClear(9, CurrentData.AreaProperties);
                    CurrentData.AreaProperties = BitHelper.BitSet(10, CurrentData.AreaProperties);
                    CurrentData.AreaProperties = BitHelper.BitSet(11, CurrentData.AreaProperties);
                    areaFlag = 6;
                }
                else
                {
                    if (!_coreAreaChecked)
                    {
                        InitBit9_11();
                        areaFlag = 0;
                    }
                }
            }
        }

        bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(() => IsBusy, ref _isBusy, value); }
        }
        #endregion

        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoaded);
            UnloadedCommand = new DelegateCommand(OnUnloaded);
            SelectLineCommand = new DelegateCommand<MarkerModel>(OnSelectLine);
            SetLineCommand = new DelegateCommand(OnSetLine);
            // The bit commands take a nullable index, so a missing command parameter changes
            // nothing.
            SetBitCommand = new DelegateCommand<int?>(OnSetBit);
            ResetBitCommand = new DelegateCommand<int?>(OnResetBit);
        }

        private void OnUnloaded()
        {
        }

        private void Subscribe()
        {
            // Handlers run on the UI thread because they change bound collections, and the final
            // true keeps a strong reference to this view model in the event.
            _eventAggregator.GetEvent<AddMarkerToMyMap>().Subscribe(OnAddedMarker, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<DeleteFenceEvent>().Subscribe(OnDeleteMarker, ThreadOption.UIThread, true);
        }

        private void OnAddedMarker(MarkerModel model)
        {
            if (model == null)
                return;

            // Only track-type markers belong in this list; the marker is cloned so that later
            // changes to the published object do not alter the list entry.
            if (model.MarkerType == (int)GpsMapMarkTypes.GMTT_Track)
            {
                var newModel = new MarkerModel();
                newModel.MemberClone(model);
                LineDataSource.Add(newModel);
            }
        }

        private void OnDeleteMarker(uint markerId)
        {
            // Removes only the first entry with the matching ID; an unknown ID is ignored.
            var model = LineDataSource.FirstOrDefault(m => m.MarkerId == markerId);
            if (model != null)
            {
                LineDataSource.Remove(model);
            }
        }

        private bool _IsNewJt2019;
        public bool IsNewJt2019
        {
            get { return _IsNewJt2019; }
            set { Set(() => IsNewJt2019, ref _IsNewJt2019, value); }
        }


        DateTimeType _CurrDateTimeType;
        public DateTimeType CurrDateTimeType
        {
            get { return _CurrDateTimeType; }
            set { Set(() => CurrDateTimeType, ref _CurrDateTimeType, value); }
        }
        private int _DataType;
        public int DataType
        {
            get { return _DataType; }
            set
            {
                Set(() => DataType, ref _DataType, value);
                // DataType 0 edits full date and time; any other value edits time only, and
                // SetLineToDevices formats the times to match.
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

        private void OnResetBit(int? bitIdx)
        {
            if (bitIdx.HasValue)
                CurrentData.AreaProperties = BitHelper.BitClear(bitIdx.Value, CurrentData.AreaProperties);
        }

        private void OnSetBit(int? bitIdx)
        {
            if (bitIdx.HasValue)
                CurrentData.AreaProperties = BitHelper.BitSet(bitIdx.Value, CurrentData.AreaProperties);
        }

        private void OnSetLine()
        {
            var parameter = new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true,
                Callback = SetLineToDevices,
            };
            _eventAggregator.GetEvent<PubStubEvents.ShowSelectDeviceEvent>().Publish(parameter);
        }

        private void OnSelectLine(MarkerModel model)
        {
            // The points are cleared before any check, so a null model or mismatched coordinate
            // lists leave the point list empty.
            InflectionPoints.Clear();
            if (model == null)
                return;

            var lats = model.Latitude.Split(',');
            var lngs = model.Longitude.Split(',');

            // Latitudes and longitudes are paired by position, so lists of different lengths are
            // rejected as a whole.
            if (lats.Length != lngs.Length)
                return;

            for (int i = 0; i < lats.Length; i++)
            {
                // Vertices are numbered from 1, and the same number is used for Id and RoadId; for
                // example, three coordinate pairs give vertices 1, 2 and 3.
                var vertexName = string.Format("{0}{1}", ResourceHelper.FindKey("Jt808AreaVertex"), i + 1);
                var point = new InflectionPointModel
                {
                    VertexName = vertexName,
                    Latitude = lats[i].ToDouble(),
                    Longitude = lngs[i].ToDouble(),
                    RoadId = i + 1,
                    Id = i + 1,
                };
                // The hemisphere flags come from the sign: a latitude of -23.5 gives LatType true,
                // and they are sent later as 1 or 0.
                point.LatType = point.Latitude < 0;
                point.LngType = point.Longitude < 0;

                InflectionPoints.Add(point);
            }
            // The area name is taken only after the points are built, so a rejected route leaves
            // the previous name in place.
            AreaName = model?.MarkerName;
        }

        private void OnLoaded()
        {
            DownloadExistLines();
        }

        private void SetLineToDevices(List<DeviceNode> devs)
        {
            // An empty or null selection from the picker sends nothing.
            if (devs == null || !devs.Any())
                return;

            var devIds = new StringBuilder();
            // Every ID is followed by a comma and the trailing commas are trimmed later, so nodes
            // "a" and "b" give "a,b".
            devs.ForEach(dev => { devIds.Append(dev.NodeId + ","); });
            // Only the first selected device's type decides the request kind, and that request is
            // sent for all the selected IDs.
            var device = DeviceManager.Instance.GetDevice(devs.First().NodeId);
            // Route ID 1 is used when no marker is selected; otherwise the marker's unsigned ID is
            // cast to int.
            uint routeId = 1;
            if (SelectedMarkerModel != null)
            {
                routeId = SelectedMarkerModel.MarkerId;
            }
            var request = new LineSetRequestModel();
            if (device.DevType == (int)DevTypes.AtsCar)
            {
                string startTime = "";
                string endTime = "";
                if (DataType == 0)
                {
                    startTime = CurrentData.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
                    endTime = CurrentData.EndTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {

                    // Outside the full date-time mode only the time is meaningful: everything
                    // before the space in this format is literal text, so 14:05:09 becomes
                    // "2000-00-00 14:05:09".
                    startTime = CurrentData.StartTime.ToString("2000-00-00 HH:mm:ss");
                    endTime = CurrentData.EndTime.ToString("2000-00-00 HH:mm:ss");
                }
                // AtsCar devices get the 2019 request, which carries the area name and the
                // mode-dependent times; other devices always get full date-times and no name.
                request = new Jt2019LineSetRequestModel
                {
                    Cmd = "jT2019SetRoute",
                    DevIds = devIds.ToString().Trim(new char[] { ',' }),
                    RouteId = (int)routeId,
                    StartTime = startTime,
                    EndTime = endTime,
                    Name = AreaName,
                };
            }
            else
            {
                request = new LineSetRequestModel()
                {
                    Cmd = "setRoute",
                    DevIds = devIds.ToString().Trim(new char[] { ',' }),
                    RouteId = (int)routeId,
                    StartTime = CurrentData.StartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    EndTime = CurrentData.EndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                };
            }


            // The properties are set after the request kind is chosen so that both kinds carry the
            // same flags from CurrentData.
            request.Properties = new LinePropertiesModel
            {
                UseTimeSpan = CurrentData.UseTimeSpan,
                UseSpeedLimit = CurrentData.UseSpeedLimit,
                WarnToDriverWhenEntering = CurrentData.WarnToDriverWhenEntering,
                WarnToDriverWhenLeaving = CurrentData.WarnToDriverWhenLeaving,
                NotifyToPlatformWhenEntering = CurrentData.NotifyToPlatformWhenEntering,
                NotifyToPlatformWhenLeaving = CurrentData.NotifyToPlatformWhenLeaving,
            };

            // Every point is copied in list order, with its booleans turned into 1 or 0, and all
            // of them share the single current areaFlag.
            InflectionPoints.ToList().ForEach(p =>
            {
                var inflection = new InflectionPoint
                {
                    Latitude = p.Latitude,
                    Longitude = p.Longitude,
                    Id = p.Id,
                    RoadId = p.RoadId,
                    RoadWidth = p.RoadWidth,
                    MaxSpeed = p.MaxSpeed,
                    MaxDrivingTime = p.MaxDrivingTime,
                    MinDrivingTime = p.MinDrivingTime,
                    OverSpeedDuration = p.OverSpeedDuration,
                    MaxSpeedAtNight = p.MaxSpeedAtNight,
                    RoadProperties = new RoadPropertiesModel
                    {
                        UseDrivingTime = p.UseDrivingTime ? 1 : 0,
                        UseSpeedLimit = p.UseSpeedLimit ? 1 : 0,
                        LatType = p.LatType ? 1 : 0,
                        LngType = p.LngType ? 1 : 0,
                        AreaFlag = areaFlag
                    }
                };
                request.InflectionPoints.Add(inflection);
            });

            _jt808NetService.WebSocketRequest(request, jsonData =>
            {
                var result = JsonHelper.DeserializeJsonToObject<SetAreaLineResultModel>(jsonData);
                // A missing or undeserializable reply counts as a failure, the same as a nonzero
                // error code; the second callback also shows the failure message.
                if (result != null && result.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                    return;
                }

                ShowTip(ResourceHelper.FindKey("SaveFailed"));

            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30000u);
        }

        private void ShowTip(string message)
        {
            var tipWindow = new TipWindowViewModel
            {
                Message = message,
            };

            _eventAggregator.GetEvent<ShowTipEvent>().Publish(tipWindow);
        }

        private void DownloadExistLines()
        {
            // Clearing the list and the selected points first keeps the view from mixing old
            // entries with the new download.
            LineDataSource.Clear();
            OnSelectLine(null);
            //回调
            if (_downMapCallback == null)
            {
                // The delegate is created on the first load and then kept in a static field, so
                // the same instance is registered on every later load.
                _downMapCallback = new NetApi.FUNDownMapTabCB(DownMapCallback);
            }
            // A channel still open from an earlier load is closed before a new one is opened.
            ReleaseMapTabHandle();
            //打开通道
            _networkService.OpenMapTabDown(ref _mapHandle);
            //发送参数,同时开始下载
            _networkService.StartMapTabDown(_mapHandle);
            //注册回调
            _networkService.RegMapTabDownCB(_mapHandle, this.GetHandle(), _downMapCallback);
        }

        //Marker发送接收回调
        private void DownMapCallback(int ntype, IntPtr pdata, IntPtr pusr)
        {
            if ((int)NetApi.EnumMapKey._MARKER == ntype)
            {
                // Marker records are kept only when they are tracks, while line records below are
                // always added.
                var marker = pdata.IntPtrToStruct<GPSMapMarker_S>();

                if (marker.nMarkerType == (int)GpsMapMarkTypes.GMTT_Track)
                {
                    var model = MarkerDto.ConvertDto(marker);
                    model.TabTypeDesc = CommonHelper.GetTabTypeName(model.TabType);
                    // The callback receives data outside the UI context, so changes to the bound
                    // collection are posted to the UI dispatcher.
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { LineDataSource.Add(model); });
                }
            }
            else if ((int)NetApi.EnumMapKey._LINE == ntype)
            {
                var marker = pdata.IntPtrToStruct<GPSMapLine_S>();
                var model = MarkerDto.ConvertDto(marker);
                model.TabTypeDesc = CommonHelper.GetTabTypeName(model.TabType);
                DispatcherHelper.CheckBeginInvokeOnUI(() => { LineDataSource.Add(model); });
            }

            // Both the end and the message state close the channel.
            if ((int)NetApi.EnumMapKey._OVER == ntype)
            {
                // The busy flag is reset and the handle is released on the UI dispatcher, in the
                // same order as the list updates posted before it.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    ReleaseMapTabHandle();
                });
            }
            else if ((int)NetApi.EnumMapKey._MESSGE == ntype)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    ReleaseMapTabHandle();
                });
            }
        }

        /// <summary>
        /// 释放终端围栏数据handle
        /// </summary>
        private void ReleaseMapTabHandle()
        {
            // A zero handle means no channel is open; the download is stopped before the channel
            // is closed, and the handle is reset so a second call does nothing.
            if (_mapHandle != 0)
            {
                _networkService.StopMapTabDown(_mapHandle);
                _networkService.CloseMapTabDown(_mapHandle);
                _mapHandle = 0;
            }
        }

        private MarkerModel _selectedMarkerModel;
        public MarkerModel SelectedMarkerModel
        {
            get { return _selectedMarkerModel; }
            set { Set(() => SelectedMarkerModel, ref _selectedMarkerModel, value); }
        }

        string _AreaName;
        /// <summary>
        /// 区域名称
        /// </summary>
        public string AreaName
        {
            get { return _AreaName; }
            set { Set(() => AreaName, ref _AreaName, value); }
        }
    }
}
