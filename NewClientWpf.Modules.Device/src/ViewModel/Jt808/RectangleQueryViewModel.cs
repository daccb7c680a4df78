/*
 * View model, exported for MEF, that queries the rectangle fences stored on a JT808 device and
 * shows the returned list along with the properties of the selected fence. SearchRectangleCommand
 * resets the eleven property toggles and sends jT2019QueryDeviceFence for DevId. That request's
 * reply is checked only for failure; the fence list itself arrives through DeviceFenceUpLoadEvent.
 * The subscriber runs on the UI thread, rebuilds LsRecModel from each rectangle-type push and
 * selects the first entry. ResultSelectedCommand copies a chosen entry's flags into the toggles,
 * and LoadData resets SearchId and the toggles only on its first call.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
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
using System.ComponentModel.Composition;
using System.Windows.Input;
using System.Windows.Threading;
using SysTimer = System.Timers.Timer;
using System.Collections.ObjectModel;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    [Export]
    public class RectangleQueryViewModel : ObservableBase
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly INetworkService _networkService;
        private readonly IEventAggregator _eventAggregator;

        private bool _isBusy = false;

        private MarkerModel _selectedMarkerModel;
        /// <summary>
        /// Backing fields for the eleven boolean toggles; ResetProperty clears all of them and
        /// ResultSelected loads them from a RectangleSetModel.
        /// </summary>
        private bool _UseTimeSpan;
        private bool _UseSpeedLimit;
        private bool _WarnToDriverWhenEntering;
        private bool _WarnToDriverWhenLeaving;
        private bool _NotifyToPlatformWhenEntering;
        private bool _NotifyToPlatformWhenLeaving;
        private bool _LatType;
        private bool _LngType;
        private bool _DoorLock;
        private bool _StartCommunication;
        private bool _StartCollectionStatus;
        /// <summary>
        /// Set to true by LoadData after its first run; while it stays true, later LoadData calls
        /// keep SearchId and the toggles as they are.
        /// </summary>
        public bool HasLoadData { get; set; }
        /// <summary>
        /// Fence id used by QueryData; values of zero or below keep the default query mode, and
        /// positive values switch FenceCount to 1.
        /// </summary>
        private int _SearchId;
        public ObservableCollection<MarkerModel> RectangleDataSource { get; set; }
        /// <summary>
        /// Rebuilt by the DeviceFenceUpLoadEvent handler and cleared on every rectangle-type push,
        /// including one that reports zero fences.
        /// </summary>
        public ObservableCollection<RectangleSetModel> LsRecModel { get; set; }
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                this.Set(() => this.IsBusy, ref _isBusy, value);
            }
        }

        /// <summary>
        /// MEF supplies the three services. Subscribe runs here, and nothing in this class ever
        /// removes that subscription.
        /// </summary>
        [ImportingConstructor]
        public RectangleQueryViewModel(IJt808NetService jt808NetService, INetworkService networkService, IEventAggregator eventAggregator)
        {
            _jt808NetService = jt808NetService;
            _networkService = networkService;
            _eventAggregator = eventAggregator;
            RectangleDataSource = new ObservableCollection<MarkerModel>();
            LsRecModel = new ObservableCollection<RectangleSetModel>();
            InitCommand();
            Subscribe();
            HasLoadData = false;
        }
        public ICommand ResultSelectedCommand { get; private set; }
        public ICommand SearchRectangleCommand { get; private set; }

        /// <summary>
        /// 用来查询设备的
        /// </summary>
        public string DevId { get; set; }

        private void InitCommand()
        {
            this.ResultSelectedCommand = new DelegateCommand<RectangleSetModel>(this.ResultSelected);
            this.SearchRectangleCommand = new DelegateCommand(SearchRectangle);
        }

        public MarkerModel SelectedMarkerModel
        {
            get { return this._selectedMarkerModel; }
            set { this.Set(() => this.SelectedMarkerModel, ref this._selectedMarkerModel, value); }
        }
        public bool UseTimeSpan
        {
            get { return this._UseTimeSpan; }
            set { this.Set(() => this.UseTimeSpan, ref this._UseTimeSpan, value); }
        }
        public bool UseSpeedLimit
        {
            get { return this._UseSpeedLimit; }
            set { this.Set(() => this.UseSpeedLimit, ref this._UseSpeedLimit, value); }
        }
        public bool WarnToDriverWhenEntering
        {
            get { return this._WarnToDriverWhenEntering; }
            set { this.Set(() => this.WarnToDriverWhenEntering, ref this._WarnToDriverWhenEntering, value); }
        }
        public bool WarnToDriverWhenLeaving
        {
            get { return this._WarnToDriverWhenLeaving; }
            set { this.Set(() => this.WarnToDriverWhenLeaving, ref this._WarnToDriverWhenLeaving, value); }
        }
        public bool NotifyToPlatformWhenEntering
        {
            get { return this._NotifyToPlatformWhenEntering; }
            set { this.Set(() => this.NotifyToPlatformWhenEntering, ref this._NotifyToPlatformWhenEntering, value); }
        }
        public bool NotifyToPlatformWhenLeaving
        {
            get { return this._NotifyToPlatformWhenLeaving; }
            set { this.Set(() => this.NotifyToPlatformWhenLeaving, ref this._NotifyToPlatformWhenLeaving, value); }
        }
        public bool LatType
        {
            get { return this._LatType; }
            set { this.Set(() => this.LatType, ref this._LatType, value); }
        }
        public bool LngType
        {
            get { return this._LngType; }
            set { this.Set(() => this.LngType, ref this._LngType, value); }
        }
        public bool DoorLock
        {
            get { return this._DoorLock; }
            set { this.Set(() => this.DoorLock, ref this._DoorLock, value); }
        }
        public bool StartCommunication
        {
            get { return this._StartCommunication; }
            set { this.Set(() => this.StartCommunication, ref this._StartCommunication, value); }
        }
        public bool StartCollectionStatus
        {
            get { return this._StartCollectionStatus; }
            set { this.Set(() => this.StartCollectionStatus, ref this._StartCollectionStatus, value); }
        }
        public int SearchId
        {
            get { return this._SearchId; }
            set { this.Set(() => this.SearchId, ref this._SearchId, value); }
        }
        #region 方法
        /// <summary>
        /// On the first call only, SearchId goes back to 0 and the toggles are cleared; reopening
        /// the view keeps the user's last search until HasLoadData is set back to false.
        /// </summary>
        public void LoadData()
        {
            if (HasLoadData == false)
            {
                SearchId = 0;
                ResetProperty();
            }

            HasLoadData = true;
        }

        private void SearchRectangle()
        {
            // Toggles are cleared before the query is sent, so the previous fence's values don't
            // stay on screen while the push is pending.
            ResetProperty();

            QueryData(DevId);
        }
        /// <summary>
        /// 列表项选中
        /// </summary>
        /// <param name="model"></param>
        private void ResultSelected(RectangleSetModel model)
        {
            // A null selection, for example when the list is cleared, leaves the toggles
            // unchanged.
            if (model == null)
            {
                return;
            }
            // Copies all eleven flags; SelectedMarkerModel and the list itself are left untouched.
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

        }
        /// <summary>
        /// 设置radio 初始状态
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
        }
        #endregion 方法
        #region 事件

        private void Subscribe()
        {
            // Prism runs the handler on the UI thread (ThreadOption.UIThread), so LsRecModel can
            // be changed directly; the final true keeps a strong reference to the handler.
            _eventAggregator.GetEvent<DeviceFenceUpLoadEvent>().Subscribe(data =>
            {
                try
                {
                    QueryDeviceFenceResultModel_Rec model = JsonHelper.DeserializeJsonToObject<QueryDeviceFenceResultModel_Rec>(data);
                    // Pushes of other marker types, or without data, are ignored and leave the
                    // list as it is. Pushes are accepted for any device id, since DevIdno is not
                    // compared with DevId.
                    if (model != null && model.data != null && model.data.MarkerType == (byte)HardMarkerType.Rec)
                    {
                        // The list is cleared before the count check, so a push reporting zero
                        // fences empties the list and leaves the toggles untouched.
                        LsRecModel.Clear();
                        if (model.data.FenceCount == 0)
                        {
                            return;
                        }

                        if (model != null && model.data.fenceData != null && model.data.fenceData.Count > 0)
                        {

                            // Coordinates arrive scaled by 1,000,000; for example, a raw 22543210
                            // becomes 22.54321.
                            int mul = 1000000;
                            // The device name is looked up once per push; an unknown device gives
                            // a null DevName for every row.
                            var pushDev = DeviceManager.Instance.GetDevice(model.DevIdno);
                            string devName = pushDev?.DevName;
                            foreach (var fence in model.data.fenceData)
                            {
                                // Each property flag is true only when its raw value is exactly 1.
                                // In the time text, every "2000" becomes "0000", and null or empty
                                // times become empty strings.
                                LsRecModel.Add(new RectangleSetModel()
                                {
                                    AreaId = fence.Id,
                                    DevId = model.DevIdno,
                                    Name = fence.Name,
                                    EndTimeStr =(string.IsNullOrEmpty(fence.endTime) ? "" : fence.endTime.Replace("2000", "0000")),
                                    StartTimeStr =(string.IsNullOrEmpty(fence.StartTime) ? "" : fence.StartTime.Replace("2000", "0000")),
                                    MaxSpeed = fence.maxSpeed,
                                    OverSpeedDuration = fence.overSpeedDuration,
                                    MaxSpeedAtNight = fence.maxSpeedAtNight,
                                    DevName = devName,
                                    LeftTopLat = fence.LeftTopLat.ToDouble()*1.0 / mul,
                                    LeftTopLng = fence.LeftTopLng.ToDouble()*1.0 / mul,
                                    RightBottomLat = fence.Rightbottomlat.ToDouble()*1.0 / mul,
                                    RightBottomLng = fence.RightBottomLng.ToDouble()*1.0 / mul,
                                    bUseTimeSpan = fence.propertiesData.UseTimeSpan == 1,
                                    bUseSpeedLimit = fence.propertiesData.UseSpeedLimit == 1,
                                    bLatType = fence.propertiesData.LatType == 1,
                                    bLngType = fence.propertiesData.LntType == 1,
                                    bNotifyToPlatformWhenEntering = fence.propertiesData.NotifyToPlatformWhenEntering == 1,
                                    bNotifyToPlatformWhenLeaving = fence.propertiesData.NotifyToPlatformWhenLeaving == 1,
                                    bWarnToDriverWhenEntering = fence.propertiesData.WarnToDriverWhenEntering == 1,
                                    bWarnToDriverWhenLeaving = fence.propertiesData.WarnToDriverWhenLeaving == 1,
                                    bDoorLock = fence.propertiesData.DoorLock == 1,
                                    bStartCollectionStatus = fence.propertiesData.StartCollectionStatus == 1,
                                    bStartCommunication = fence.propertiesData.StartCommunication == 1

                                });
                            }
                        }
                        // The first rectangle is selected automatically, so the toggles show its
                        // flags without a click.
                        if (LsRecModel.Count > 0)
                        {
                            ResultSelected(LsRecModel[0]);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Any exception while reading the push is only logged at debug level, and the
                    // list may be left partly filled.
                    CommonHelper.LogDebug("Rectangle query json " + ex.Message);
                }
            }, ThreadOption.UIThread, true);
        }
        #endregion 事件
        #region private method
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new Infrastructure.TipWindowViewModel()
            {
                Message = message
            });
        }
        #endregion private method
        #region 协议交互
        /// <summary>
        /// 查询单个形状
        /// </summary>
        /// <param name="devId"></param>
        private void QueryData(string devId)
        {

            // Worked cases: SearchId 5 sends FenceId 5 with FenceCount 1, while SearchId 0 sends
            // FenceId 0 with FenceCount 0.
            int isAllNumber = 0;//默认查询指定编号包括指定编号
            if (SearchId > 0)//查询指定
            {
                isAllNumber = 1;//1查询小于等于指定编号
            }
            Jt2019QueryDeviceFenceRequest request = new Jt2019QueryDeviceFenceRequest()
            {
                Cmd = "jT2019QueryDeviceFence",
            };
            request.DevIds = devId;
            request.MarkerType = (byte)HardMarkerType.Rec;
            request.FenceId = (uint)SearchId;
            request.FenceCount = isAllNumber;
            // The reply is read only to detect failure, meaning a null result or a non-zero
            // Status; on success the fences come from the DeviceFenceUpLoadEvent handler instead.
            _jt808NetService.WebSocketRequest(request, jsonData =>
            {
                QueryDeviceFenceResultModel_Rec result = JsonHelper.DeserializeJsonToObject<QueryDeviceFenceResultModel_Rec>(jsonData);
                if (result == null || result.Status != 0)
                {
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                }
            }, () =>
            {
                // The failure callback shows the same tip as a bad reply, and no busy state is
                // involved in this query.
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }, 30 * 1000);
        }
        #endregion 协议交互

    }
}
