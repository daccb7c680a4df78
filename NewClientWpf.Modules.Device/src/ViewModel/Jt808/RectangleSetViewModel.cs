/*
 * Lets the user pick one or more devices and send them a rectangular area, built from the form in
 * CurrentData. On first load it downloads the existing map markers through INetworkService,
 * keeping only rectangles. The rectangle list then follows AddMarkerToMyMap and DeleteFenceEvent.
 * Choosing a listed rectangle copies its two corner points into CurrentData. Setting publishes a
 * device-selection event whose callback sends either the older setArea request or the
 * jT2019SetArea request, chosen by IsNewJt2019, over the JT808 WebSocket service and reports the
 * result as a tip. Two checkboxes keep bits 9 to 11 of CurrentData.AreaProperties and the areaFlag
 * value in step.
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
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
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
    /// <summary>
    /// Exported for MEF, which builds the view model through the importing constructor;
    /// SetAreasAndLinesViewModel imports it as RectangleSetVm.
    /// </summary>
    [Export]
    public class RectangleSetViewModel : ObservableBase
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly INetworkService _networkService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Static field holding the delegate that is registered for the map-table download; it is
        /// assigned only while null, in DownloadExistRectangles, and reused for every later
        /// registration.
        /// </summary>
        private static NetApi.FUNDownMapTabCB _downMapCallback;
        /// <summary>
        /// Holds only markers of type GMTT_Rect, both those downloaded and those added later
        /// through AddMarkerToMyMap.
        /// </summary>
        public ObservableCollection<MarkerModel> RectangleDataSource { get; set; }
        public List<KeyValueModel> OperateTypeDataSource { get; set; }
        public RectangleSetModel CurrentData { get; set; }

        private IUserLogService _userLogService;
        /// <summary>
        /// Handle of the open map-table download; OpenMapTabDown fills it by ref, and 0 means no
        /// download is open.
        /// </summary>
        private int _mapHandle;
        /// <summary>
        /// Makes OnLoaded start the download only once for each instance, even if the view raises
        /// Loaded again.
        /// </summary>
        private bool _hasLoaded;
        private readonly AppGlobalData _appGlobalData;
        private bool _isBusy;
        /// <summary>
        /// 5 while CoreAreaChecked is on, 6 while SubHazardousChecked is on, otherwise 0; it is
        /// copied into Properties.Areaflag of both request forms.
        /// </summary>
        private int areaFlag;

        /// <summary>
        /// Cleared on the UI thread when the download reports over or stop.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set { this.Set(() => this.IsBusy, ref _isBusy, value); }
        }
        /// <summary>
        /// The order matters: CurrentData must exist before the checkbox setters touch
        /// AreaProperties, and the commands and the operate-type list are built before the event
        /// subscriptions can deliver markers.
        /// </summary>
        [ImportingConstructor]
        public RectangleSetViewModel(IJt808NetService jt808NetService,
            INetworkService networkService,
            IEventAggregator eventAggregator)
        {
            _jt808NetService = jt808NetService;
            _networkService = networkService;
            _eventAggregator = eventAggregator;
            RectangleDataSource = new ObservableCollection<MarkerModel>();
            CurrentData = new RectangleSetModel();
            _userLogService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IUserLogService>();
            _appGlobalData = CommonServiceLocator.ServiceLocator.Current.GetInstance<AppGlobalData>();
            InitCommand();
            InitDataSource();
            Subscribe();
        }
        public ICommand SetRectangleCommand { get; private set; }
        public ICommand SetBitCommand { get; private set; }
        public ICommand ResetBitCommand { get; private set; }
        public ICommand SelectRectangleCommand { get; private set; }
        public ICommand LoadedCommand { get; private set; }
        private void InitCommand()
        {
            SetRectangleCommand = new DelegateCommand(OnSetRectangle);
            SetBitCommand = new DelegateCommand<int?>(OnSetBit);
            ResetBitCommand = new DelegateCommand<int?>(OnResetBit);
            SelectRectangleCommand = new DelegateCommand<MarkerModel>(OnSelectRectangle);
            LoadedCommand = new DelegateCommand(OnLoaded);
            // True only when the CustomType app setting equals the enum name of StdXiJiang.
            IsXinjiangCustom = ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.StdXiJiang.ToString();
        }

        private bool _IsXinjiangCustom;
        public bool IsXinjiangCustom
        {
            get { return _IsXinjiangCustom; }
            set
            {
                this.Set(() => this.IsXinjiangCustom, ref _IsXinjiangCustom, value);
            }
        }

        private bool _coreAreaChecked;
        /// <summary>
        /// Checking this sets bits 9 and 11 and clears bit 10, and it unchecks SubHazardousChecked
        /// first. That call sees _coreAreaChecked already true, so it does not clear the bits.
        /// Unchecking this clears bits 9 to 11 only when the other box is also off.
        /// </summary>
        public bool CoreAreaChecked
        {
            get { return _coreAreaChecked; }
            set
            {
                this.Set(() => this.CoreAreaChecked, ref _coreAreaChecked, value);
                if (value)
                {
                    SubHazardousChecked = false;
                    CurrentData.AreaProperties = BitHelper.BitSet(9, CurrentData.AreaProperties);
                    CurrentData.AreaProperties = BitHelper.BitClear(10, CurrentData.AreaProperties);
                    CurrentData.AreaProperties = BitHelper.BitSet(11, CurrentData.AreaProperties);
                    areaFlag = 5;
                }
                else
                {
                    // Switching from one box to the other runs this branch inside the other
                    // setter, where the other flag is already true, so the bits just written
                    // survive.
                    if(!_subHazardousChecked)
                    {
                        InitBit9_11();
                        areaFlag = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Clears all three area bits that the two checkboxes manage; no other bit of
        /// AreaProperties is touched.
        /// </summary>
        private void InitBit9_11()
        {
            CurrentData.AreaProperties = BitHelper.BitClear(9, CurrentData.AreaProperties);
            CurrentData.AreaProperties = BitHelper.BitClear(10, CurrentData.AreaProperties);
            CurrentData.AreaProperties = BitHelper.BitClear(11, CurrentData.AreaProperties);
        }

        private bool _subHazardousChecked;

        /// <summary>
        /// Mirror of CoreAreaChecked: checking sets bits 10 and 11, clears bit 9 and makes areaFlag
        /// 6. It unchecks CoreAreaChecked, whose else branch then skips clearing because this flag
        /// is already true.
        /// </summary>
        public bool SubHazardousChecked
        {
            get { return _subHazardousChecked; }
            set
            {
                this.Set(() => this.SubHazardousChecked, ref _subHazardousChecked, value);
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
                    if (!_coreAreaChecked)
                    {
                        InitBit9_11();
                        areaFlag = 0;
                    }
                }
            }
        }

        private MarkerModel _selectedMarkerModel;

        public MarkerModel SelectedMarkerModel
        {
            get { return _selectedMarkerModel; }
            set
            {
                this.Set(() => this.SelectedMarkerModel, ref _selectedMarkerModel, value);
            }
        }
        private string _AreaName;

        /// <summary>
        /// Filled from the selected marker's name and sent as Name only in the 2019 request.
        /// </summary>
        public string AreaName
        {
            get { return _AreaName; }
            set {
                this.Set(() => this.AreaName, ref _AreaName, value);
            }
        }
        private int _MaxSpeedAtNight;

        /// <summary>
        /// Sent only in the 2019 request.
        /// </summary>
        public int MaxSpeedAtNight
        {
            get { return _MaxSpeedAtNight; }
            set {
                this.Set(() => this.MaxSpeedAtNight, ref _MaxSpeedAtNight, value);
            }
        }
        private bool _isNewJt2019;

        /// <summary>
        /// Set by the parent dialog from the device type; it chooses between DoSetJt2019 and DoSet.
        /// </summary>
        public bool IsNewJt2019
        {
            get { return _isNewJt2019; }
            set { this.Set(() => this.IsNewJt2019, ref _isNewJt2019, value); }
        }
        private DateTimeType _CurrDateTimeType = DateTimeType.DateTimeSegmented;

        public DateTimeType CurrDateTimeType
        {
            get { return _CurrDateTimeType; }
            set
            {
                this.Set(() => this.CurrDateTimeType, ref _CurrDateTimeType, value);
            }
        }
        private int _DataType = 0;

        /// <summary>
        /// 0 selects full date-time entry and full dates in the 2019 request; any other value
        /// selects time-only entry and a fixed date part.
        /// </summary>
        public int DataType
        {
            get { return _DataType; }
            set {
                this.Set(() => this.DataType, ref _DataType, value);
                if(value == 0)
                {
                    CurrDateTimeType = DateTimeType.DateTimeSegmented;
                }
                else
                {
                    CurrDateTimeType = DateTimeType.TimeSegmented;
                }
            }
        }

        /// <summary>
        /// Starts the download of existing markers on the first Loaded only; later calls return
        /// early.
        /// </summary>
        private void OnLoaded()
        {
            if (_hasLoaded)
            {
                return;
            }
            _hasLoaded = true;
            DownloadExistRectangles();
        }

        /// <summary>
        /// Both handlers run on the UI thread, and Prism keeps a strong reference to this
        /// subscriber because keepSubscriberReferenceAlive is true.
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<AddMarkerToMyMap>().Subscribe(
                OnAddedMarker, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<DeleteFenceEvent>().Subscribe(OnDeleteMarker,
                ThreadOption.UIThread, true);
        }

        /// <summary>
        /// Null models and markers of other shapes are ignored; a member-wise copy is stored, so
        /// later changes to the published model do not reach the list.
        /// </summary>
        private void OnAddedMarker(MarkerModel model)
        {
            if (model == null)
            {
                return;
            }
            if (model.MarkerType == (int)GpsMapMarkTypes.GMTT_Rect)
            {
                var tmpModel = new MarkerModel();
                tmpModel.MemberClone(model);
                RectangleDataSource.Add(tmpModel);
            }
        }
        /// <summary>
        /// Removes the first marker with that id; ids not in the list are ignored.
        /// </summary>
        private void OnDeleteMarker(uint markerId)
        {
            var deletedModel = RectangleDataSource.FirstOrDefault(model => model.MarkerId == markerId);
            if (deletedModel != null)
            {
                RectangleDataSource.Remove(deletedModel);
            }
        }
        /// <summary>
        /// 点击其中的某一坐标，当前框将会显示其坐标
        /// </summary>
        private void OnSelectRectangle(MarkerModel model)
        {
            // AreaName is assigned before the null check, so clearing the selection also clears
            // the name.
            AreaName = model?.MarkerName;
            if (model == null)
            {
                return;
            }
            //暂时默认为矩形的话，将会有2个点
            var lats = model.Latitude.Split(',');
            var lngs = model.Longitude.Split(',');
            if (lats.Length != lngs.Length)
            {
                return;
            }
            if (lats.Length == 2)
            {
                CurrentData.LeftTopLat = lats[0].ToDouble();
                CurrentData.LeftTopLng = lngs[0].ToDouble();
                CurrentData.RightBottomLat = lats[1].ToDouble();
                CurrentData.RightBottomLng = lngs[1].ToDouble();
            }
        }


        /// <summary>
        /// Clears a single AreaProperties bit chosen by the view; a null index does nothing, and
        /// areaFlag is not updated.
        /// </summary>
        private void OnResetBit(int? bitIdx)
        {
            if (bitIdx.HasValue)
            {
                CurrentData.AreaProperties = BitHelper.BitClear(bitIdx.Value, CurrentData.AreaProperties);
            }
        }

        private void OnSetBit(int? bitIdx)
        {
            if (bitIdx.HasValue)
            {
                CurrentData.AreaProperties = BitHelper.BitSet(bitIdx.Value, CurrentData.AreaProperties);
            }
        }

        /// <summary>
        /// The device-selection UI allows several devices and later calls SetRectangleToDevices
        /// with the chosen nodes.
        /// </summary>
        private void OnSetRectangle()
        {
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true,
                Callback = SetRectangleToDevices
            });
        }

        /// <summary>
        /// A null or empty selection sends nothing.
        /// </summary>
        private void SetRectangleToDevices(List<DeviceNode> devs)
        {
            if (devs == null || !devs.Any())
            {
                return;
            }
            // Builds a list with a trailing comma, for example "A,B," for nodes A and B; the
            // request builders strip it with Trim(',').
            var devIds = new StringBuilder();
            devs.ForEach(dev =>
            {
                devIds.Append(dev.NodeId + ",");
            });

            if(IsNewJt2019)
            {
                DoSetJt2019(devIds);
            }
            else
            {
                DoSet(devIds);
            }
        }

        /// <summary>
        /// Sends the older setArea request carrying one rectangle built from CurrentData and
        /// areaFlag.
        /// </summary>
        private void DoSet(StringBuilder devIds)
        {
            var req = new RectangleSetRequestModel
            {
                Cmd = "setArea",
                DevIds = devIds.ToString().Trim(','),
                OperateType = Convert.ToInt32(CurrentData.OperType),
                AreaType = Convert.ToInt32(CurrentData.AreaType)
            };
            // With no marker selected the area id defaults to 1; a selected marker's uint id is
            // cast to int.
            var markerId = (uint)1;
            if (SelectedMarkerModel != null)
            {
                markerId = SelectedMarkerModel.MarkerId;
            }
            var rectRequestModel = new RectangleAreaModel
            {
                Id = (int)markerId,
                LeftTopLat = CurrentData.LeftTopLat,
                LeftTopLng = CurrentData.LeftTopLng,
                RightBottomLat = CurrentData.RightBottomLat,
                RightBottomLng = CurrentData.RightBottomLng,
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
                    LatType = CurrentData.LatType,
                    LngType = CurrentData.LngType,
                    Areaflag = areaFlag
                }
            };
            req.RectangleAreas.Add(rectRequestModel);

            // The first callback handles a reply: a parsed result with ErrorCode 0 shows
            // SaveSuccess, while an unparsable reply or any other code shows SaveFailed. The
            // second callback also shows SaveFailed.
            _jt808NetService.WebSocketRequest<RectangleSetRequestModel>(req, jsonData =>
            {
                var result = JsonHelper.DeserializeJsonToObject<SetAreaLineResultModel>(jsonData);
                if (result != null && result.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                    return;
                }
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            });
        }
        /// <summary>
        /// Like DoSet, but it formats times by DataType and adds Name, MaxSpeedAtNight and the
        /// DoorLock, StartCollectionStatus and StartCommunication properties.
        /// </summary>
        private void DoSetJt2019(StringBuilder devIds)
        {
            string startDateTime = "";
            string endDateTime = "";
            if(DataType == 0)
            {
                //日期
                startDateTime = CurrentData.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
                endDateTime = CurrentData.EndTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                //时间段
                startDateTime = CurrentData.StartTime.ToString("2000-00-00 HH:mm:ss");
                endDateTime = CurrentData.EndTime.ToString("2000-00-00 HH:mm:ss");
            }
            
            var req = new Jt2019RectangleSetRequestModel
            {
                Cmd = "jT2019SetArea",
                DevIds = devIds.ToString().Trim(','),
                OperateType = Convert.ToInt32(CurrentData.OperType),
                AreaType = Convert.ToInt32(CurrentData.AreaType)
            };
            var markerId = (uint)1;
            if (SelectedMarkerModel != null)
            {
                markerId = SelectedMarkerModel.MarkerId;
            }
            var rectRequestModel = new Jt2019RectangleAreaModel
            {
                Id = (int)markerId,
                LeftTopLat = CurrentData.LeftTopLat,
                LeftTopLng = CurrentData.LeftTopLng,
                RightBottomLat = CurrentData.RightBottomLat,
                RightBottomLng = CurrentData.RightBottomLng,
                StartTime = startDateTime,
                EndTime = endDateTime,
                MaxSpeed = CurrentData.MaxSpeed,
                OverSpeedDuration = CurrentData.OverSpeedDuration,
                Name = AreaName,
                MaxSpeedAtNight = MaxSpeedAtNight,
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
                    StartCommunication = CurrentData.StartCommunication,
                    Areaflag = areaFlag
                }
            };
            req.RectangleAreas.Add(rectRequestModel);
            // Reply handling is the same as in DoSet: ErrorCode 0 shows SaveSuccess; anything
            // else, or the failure callback, shows SaveFailed.
            _jt808NetService.WebSocketRequest<Jt2019RectangleSetRequestModel>(req, jsonData =>
            {
                var result = JsonHelper.DeserializeJsonToObject<SetAreaLineResultModel>(jsonData);
                if (result != null && result.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                    return;
                }
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            });
        }

        /// <summary>
        /// Publishes a tip window view model carrying the given text.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message
            });
        }

        /// <summary>
        /// Each entry pairs a localized header with the enum name of an AreaOperType value.
        /// </summary>
        private void InitDataSource()
        {
            OperateTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("SetAreaLineUpdateAreaHeader"),
                    Value = (AreaOperType.Update).ToString()
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("SetAreaLineAppendAreaHeader"),
                    Value = (AreaOperType.Append).ToString()
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("SetAreaLineModifyAreaHeader"),
                    Value = (AreaOperType.Modify).ToString()
                }
            };
        }

        /// <summary>
        /// The steps run in order: clear the list, make sure the callback exists, open the download
        /// (this fills _mapHandle), start it, then register the callback on that handle. Markers
        /// then arrive through DownMapCallback.
        /// </summary>
        private void DownloadExistRectangles()
        {
            RectangleDataSource.Clear();
            if (_downMapCallback == null)
            {
                _downMapCallback = DownMapCallback;
            }
            _networkService.OpenMapTabDown(ref _mapHandle);
            _networkService.StartMapTabDown(_mapHandle);
            _networkService.RegMapTabDownCB(_mapHandle, this.GetHandle(), _downMapCallback);
        }
        /// <summary>
        /// Marshals each list or busy-state change onto the UI thread. Data items are read as
        /// GPSMapMarker_S, and only GMTT_Rect markers are converted and added. The over and stop
        /// notices both clear busy and release the handle.
        /// </summary>
        private void DownMapCallback(int ntype, IntPtr pdata, IntPtr pusr)
        {
            if ((int)NetApi.UPDOWNTYPE.UPDOWN_DATA == ntype)
            {
                var gpsMapMarkerS = pdata.IntPtrToStruct<GPSMapMarker_S>();
                if (gpsMapMarkerS.nMarkerType == (int)GpsMapMarkTypes.GMTT_Rect)
                {
                    var dtoModel = MarkerDto.ConvertDto(gpsMapMarkerS);
                    dtoModel.TabTypeDesc = CommonHelper.GetTabTypeName(dtoModel.TabType);
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        RectangleDataSource.Add(dtoModel);
                    });
                }
            }
            if ((int)NetApi.UPDOWNTYPE.UPDOWN_OVER == ntype)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    ReleaseMapTabHandle();
                });
            }
            if ((int)NetApi.UPDOWNTYPE.UPDOWN_STOP == ntype)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    ReleaseMapTabHandle();
                });
            }
        }
        /// <summary>
        /// The 0 check lets both over and stop call this without stopping or closing the same
        /// handle twice; resetting to 0 marks it closed.
        /// </summary>
        private void ReleaseMapTabHandle()
        {
            if (_mapHandle != 0)
            {
                _networkService.StopMapTabDown(_mapHandle);
                _networkService.CloseMapTabDown(_mapHandle);
                _mapHandle = 0;
            }
        }

    }
}
