/*
 * Drives a form that sends one circular area to chosen devices through the JT808 service. On load
 * it downloads the existing map markers through the native network service and keeps the
 * circle-type ones in CircleDataSource; it also follows markers added or deleted elsewhere through
 * the event aggregator. Picking a circle copies its name, center and radius into CurrentData,
 * while the bit commands and the two area checkboxes edit CurrentData.AreaProperties and areaFlag.
 * The set command asks for target devices through an event, then builds either the 2019 request or
 * the older one depending on IsNewJt2019, and reports the reply as a tip.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Windows.Input;
using NewClientWpf.Apis;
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
using NewClientWpf.DTO;
using NewClientWpf.Controls.UserControls.DateTimePicker;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Exported through MEF and built by the importing constructor, which creates the collections
    /// and commands before subscribing, so event handlers never see a null CircleDataSource.
    /// </summary>
    [Export]
    public class CircleSetViewModel : ObservableBase
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly INetworkService _networkService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Held in a field so the delegate handed to the native download stays referenced while
        /// unmanaged code may still call it; it is assigned only once, on the first download.
        /// </summary>
        private static NetApi.FUNDownMapTabCB _downMapCallback;
        /// <summary>
        /// Filled by OpenMapTabDownEx; zero means no download handle is open, which
        /// ReleaseMapTabHandle relies on.
        /// </summary>
        private int _mapHandle;
        /// <summary>
        /// Makes the Loaded command download markers once per instance, even if the view is loaded
        /// again.
        /// </summary>
        private bool _hasLoaded;
        public ObservableCollection<MarkerModel> CircleDataSource
        {
            get;
            set;
        }

        public List<KeyValueModel> OperateTypeDataSource { get; set; }

        public CircleSetModel CurrentData { get; set; }
        /// <summary>
        /// Sent as Areaflag in both request types: 5 while CoreAreaChecked is on, 6 while
        /// SubHazardousChecked is on, 0 when neither is checked.
        /// </summary>
        private int areaFlag = 0;
        private bool _isBusy;

        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(() => IsBusy, ref _isBusy, value); }
        }

        private string _AreaName;

        public string AreaName
        {
            get { return _AreaName; }
            set { Set(() => AreaName, ref _AreaName, value); }
        }

        private int _MaxSpeedAtNight;

        public int MaxSpeedAtNight
        {
            get { return _MaxSpeedAtNight; }
            set { Set(() => MaxSpeedAtNight, ref _MaxSpeedAtNight, value); }
        }

        private bool _isNewJt2019;

        public bool IsNewJt2019
        {
            get { return _isNewJt2019; }
            set { Set(() => IsNewJt2019, ref _isNewJt2019, value); }
        }

        private MarkerModel _selectedMarkerModel;

        public MarkerModel SelectedMarkerModel
        {
            get { return _selectedMarkerModel; }
            set { Set(() => SelectedMarkerModel, ref _selectedMarkerModel, value); }
        }

        private DateTimeType _CurrDateTimeType;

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
                // Switches the picker mode used for the start and end times: 0 gives a full date
                // and time, and any other value gives a time of day only, matching the formatting
                // choice in DoSetJt2019.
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

        private bool _IsXinjiangCustom;

        public bool IsXinjiangCustom
        {
            get { return _IsXinjiangCustom; }
            set { Set(() => IsXinjiangCustom, ref _IsXinjiangCustom, value); }
        }

        #region Area Flag
        private bool _coreAreaChecked;

        public bool CoreAreaChecked
        {
            get { return _coreAreaChecked; }
            set
            {
                // The backing field is set before the other checkbox is cleared, so the other
                // setter's else branch sees this one as checked and does not wipe bits 9 to 11 or
                // reset areaFlag.
                Set(() => CoreAreaChecked, ref _coreAreaChecked, value);
                if (value)
                {
                    SubHazardousChecked = false;
                    // Core area pattern: bits 9 and 11 set and bit 10 cleared, as BitHelper
                    // numbers them; the sub-hazardous setter uses the opposite pattern for bits 9
                    // and 10.
                    CurrentData.AreaProperties = BitHelper.BitSet(9, CurrentData.AreaProperties);
                    CurrentData.AreaProperties = BitHelper.BitClear(10, CurrentData.AreaProperties);
                    CurrentData.AreaProperties = BitHelper.BitSet(11, CurrentData.AreaProperties);
                    areaFlag = 5;
                }
                else
                {
                    // Unchecking resets the bits only when the other option is also off, so
                    // turning one off because the other was turned on keeps the other option's
                    // pattern.
                    if (!_subHazardousChecked)
                    {
                        InitBit9_11();
                        areaFlag = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the three area-kind bits, leaving every other bit of AreaProperties untouched.
        /// </summary>
        private void InitBit9_11()
        {
            CurrentData.AreaProperties = BitHelper.BitClear(9, CurrentData.AreaProperties);
            CurrentData.AreaProperties = BitHelper.BitClear(10, CurrentData.AreaProperties);
            CurrentData.AreaProperties = BitHelper.BitClear(11, CurrentData.AreaProperties);
        }

        private bool _subHazardousChecked;

        public bool SubHazardousChecked
        {
            get { return _subHazardousChecked; }
            set
            {
                Set(() => SubHazardousChecked, ref _subHazardousChecked, value);
                if (value)
                {
                    // Setting CoreAreaChecked to false runs its setter, which skips resetting
                    // because _subHazardousChecked is already true by this point.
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
        #endregion

        [ImportingConstructor]
        public CircleSetViewModel(IJt808NetService jt808NetService, INetworkService networkService, IEventAggregator eventAggregator)
        {
            _jt808NetService = jt808NetService;
            _networkService = networkService;
            _eventAggregator = eventAggregator;
            CircleDataSource = new ObservableCollection<MarkerModel>();
            CurrentData = new CircleSetModel();
            InitCommand();
            InitDataSource();
            Subscribe();
            // True only when the configured custom type matches the name of
            // CustomFunctionType.StdXiJiang exactly.
            IsXinjiangCustom = ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.StdXiJiang.ToString();
        }
        #region Command
        public ICommand SetCircleCommand
        {
            get;
            private set;
        }
        public ICommand SetBitCommand
        {
            get;
            private set;
        }
        public ICommand ResetBitCommand
        {
            get;
            private set;
        }
        public ICommand SelectCircleCommand
        {
            get;
            private set;
        }
        public ICommand LoadedCommand
        {
            get;
            private set;
        }

        private void InitCommand()
        {
            SetCircleCommand = new DelegateCommand(OnSetCircle);
            // Both bit commands take the bit index as a nullable int from the view; a null
            // parameter leaves AreaProperties unchanged.
            SetBitCommand = new DelegateCommand<int?>(OnSetBit);
            ResetBitCommand = new DelegateCommand<int?>(OnResetBit);
            SelectCircleCommand = new DelegateCommand<MarkerModel>(OnSelectCircle);
            LoadedCommand = new DelegateCommand(OnLoaded);
        }
        #endregion
        #region Subscribe
        private void Subscribe()
        {
            // Prism delivers these events on the UI thread, and the final true keeps a strong
            // reference, so the handlers stay subscribed for as long as the aggregator lives.
            _eventAggregator.GetEvent<AddMarkerToMyMap>().Subscribe(OnAddedMarker, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<DeleteFenceEvent>().Subscribe(OnDeleteMarker, ThreadOption.UIThread, true);
        }

        private void OnAddedMarker(MarkerModel model)
        {
            if (model == null)
            {
                return;
            }
            // Only circle markers are listed; markers of other types published on the same event
            // are ignored.
            if (model.MarkerType == ConstDef.GPS_MAPMARKER_TYPE_CIRCLE)
            {
                var newModel = new MarkerModel();
                // A new MarkerModel filled by MemberClone is added, not the published object
                // itself.
                newModel.MemberClone(model);
                CircleDataSource.Add(newModel);
            }
        }

        private void OnDeleteMarker(uint markerId)
        {
            // Matches on MarkerId and removes only the first match; an id that is not listed is
            // ignored.
            var model = CircleDataSource.FirstOrDefault(m => m.MarkerId == markerId);
            if (model != null)
            {
                CircleDataSource.Remove(model);
            }
        }
        #endregion
        #region Command Method
        private void OnLoaded()
        {
            if (_hasLoaded)
            {
                return;
            }
            _hasLoaded = true;
            // Runs only on the first Loaded call; later calls return early because of _hasLoaded.
            DownloadExistCircles();
        }

        private void OnSelectCircle(MarkerModel model)
        {
            AreaName = model.MarkerName;
            CurrentData.CenterLat = model.Latitude.ToDouble();
            CurrentData.CenterLng = model.Longitude.ToDouble();
            CurrentData.Radius = Convert.ToDouble(model.Radius);
        }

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

        private void OnSetCircle()
        {
            // Opens device selection with multi-check enabled; the request is sent only when the
            // selection callback returns devices.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true,
                Callback = (devs) => SetCircleToDevices(devs)
            });
        }

        private void SetCircleToDevices(List<DeviceNode> devs)
        {
            // A null or empty selection sends nothing and shows no tip.
            if (devs == null || !devs.Any())
            {
                return;
            }
            StringBuilder devIds = new StringBuilder();
            devs.ForEach(dev =>
            {
                // Each id gets a trailing comma, which is trimmed when the request is built. For
                // example, nodes 12 and 34 give "12,34," and are sent as "12,34".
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

        private void DoSetJt2019(StringBuilder devIds)
        {
            string startTime;
            string endTime;
            // DataType 0 sends full timestamps. Otherwise the date part is fixed text and only the
            // time of day varies, so 14:30:00 is sent as "2000-00-00 14:30:00".
            if (DataType == 0)
            {
                startTime = CurrentData.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
                endTime = CurrentData.EndTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                startTime = CurrentData.StartTime.ToString("2000-00-00 HH:mm:ss");
                endTime = CurrentData.EndTime.ToString("2000-00-00 HH:mm:ss");
            }
            // Differs from DoSet in its command name, its time handling, and the extra name, night
            // speed, door, collection and communication fields.
            Jt2019CircleSetRequestModel dataReq = new Jt2019CircleSetRequestModel()
            {
                Cmd = "jT2019SetArea",
                DevIds = devIds.ToString().Trim(','),
                OperateType = Convert.ToInt32(CurrentData.OperType),
                AreaType = Convert.ToInt32(CurrentData.AreaType),
                CircleAreas =
                {
                    new Jt2019CircleAreaModel()
                    {
                        // The area id comes from SelectedMarkerModel, not from CurrentData, so the
                        // selected marker decides which area id is written.
                        Id = (int)SelectedMarkerModel.MarkerId,
                        CenterLat = CurrentData.CenterLat,
                        CenterLng = CurrentData.CenterLng,
                        Radius = CurrentData.Radius,
                        StartTime = startTime,
                        EndTime = endTime,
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
                            Areaflag= areaFlag
                        }
                    }
                }
            };
            // The first callback parses the reply and treats it as a success only when it
            // deserializes and ErrorCode is 0; a null parse or any other code shows the failure
            // tip.
            _jt808NetService.WebSocketRequest(dataReq, (jsonData) =>
            {
                var dataResult = JsonHelper.DeserializeJsonToObject<SetAreaLineResultModel>(jsonData);
                if (dataResult != null && dataResult.ErrorCode == 0)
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
            }, 30000);
        }

        /// <summary>
        /// Older request form: it always sends full date-time strings and ignores DataType,
        /// AreaName and MaxSpeedAtNight.
        /// </summary>
        private void DoSet(StringBuilder devIds)
        {
            CircleSetRequestModel dataReq = new CircleSetRequestModel()
            {
                Cmd = "setArea",
                DevIds = devIds.ToString().Trim(','),
                OperateType = Convert.ToInt32(CurrentData.OperType),
                AreaType = Convert.ToInt32(CurrentData.AreaType),
                CircleAreas =
                {
                    new CircleAreaModel()
                    {
                        Id = (int)SelectedMarkerModel.MarkerId,
                        CenterLat = CurrentData.CenterLat,
                        CenterLng = CurrentData.CenterLng,
                        Radius = CurrentData.Radius,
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
                            Areaflag= areaFlag
                        }
                    }
                }
            };
            _jt808NetService.WebSocketRequest(dataReq, (jsonData) =>
            {
                var dataResult = JsonHelper.DeserializeJsonToObject<SetAreaLineResultModel>(jsonData);
                if (dataResult != null && dataResult.ErrorCode == 0)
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
            }, 30000);
        }

        /// <summary>
        /// Tips are published as events rather than shown here, so whichever subscriber handles
        /// ShowTipEvent decides how they appear.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>()
                .Publish(new TipWindowViewModel() { Message = message });
        }

        private void InitDataSource()
        {
            // Offers three operation choices whose Value is the AreaOperType name as text, in the
            // order Update, Append and Modify.
            OperateTypeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel()
                {
                    Name=ResourceHelper.FindKey("SetAreaLineUpdateAreaHeader"),
                    Value=AreaOperType.Update.ToString()
                },
                new KeyValueModel()
                {
                     Name=ResourceHelper.FindKey("SetAreaLineAppendAreaHeader"),
                    Value=AreaOperType.Append.ToString()
                },
                new KeyValueModel()
                {
                     Name=ResourceHelper.FindKey("SetAreaLineModifyAreaHeader"),
                    Value=AreaOperType.Modify.ToString()
                }
            };
        }

        private void DownloadExistCircles()
        {
            // Clears the list before downloading, so markers already held are not listed twice.
            CircleDataSource.Clear();
            if (null == _downMapCallback)
            {
                _downMapCallback = DownMapCallback;
            }
            // The handle is opened, filled through ref, and started before the callback is
            // registered; all three calls use the same _mapHandle.
            _networkService.OpenMapTabDownEx(ref _mapHandle);
            _networkService.StartMapTabDown(_mapHandle);
            _networkService.RegMapTabDownCB(_mapHandle, this.GetHandle(), _downMapCallback);
        }

        /// <summary>
        /// Called by the native download for each event type. Records are handled for ntype 0x07,
        /// and the OVER and STOP types end the download; other types are ignored.
        /// </summary>
        private void DownMapCallback(Int32 ntype, IntPtr pdata, IntPtr pusr)
        {
            if (0x07 == ntype)
            {
                // Any record is converted first, but only circle markers are kept, after their tab
                // type name is filled in for display.
                MarkerModel model = MarkerDto.ConvertExDto(pdata);
                if (model.MarkerType == ConstDef.GPS_MAPMARKER_TYPE_CIRCLE)
                {
                    model.TabTypeDesc = CommonHelper.GetTabTypeName(model.TabType);
                    // The collection change is posted through DispatcherHelper to the UI thread,
                    // so the bound list is changed only there.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        CircleDataSource.Add(model);
                    });
                }
            }
            if ((int)NetApi.UPDOWNTYPE.UPDOWN_OVER == ntype)
            {
                //结束
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // Completion and stop take the same path: busy off, then the native handle is
                    // released on the UI thread.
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
        /// The zero check makes a second call harmless, for example if both OVER and STOP arrive.
        /// Resetting to zero marks the handle as closed.
        /// </summary>
        private void ReleaseMapTabHandle()
        {
            if (_mapHandle != 0)
            {
                // Stops the transfer before closing the handle, which is the reverse of the
                // open-then-start order in DownloadExistCircles.
                _networkService.StopMapTabDown(_mapHandle);
                _networkService.CloseMapTabDown(_mapHandle);
                _mapHandle = 0;
            }
        }
        #endregion
    }
}
