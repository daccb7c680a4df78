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
using System.Collections.ObjectModel;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Circle tab of the area query dialog: asks a device for its circle fences and lists what
    /// DeviceFenceUpLoadEvent brings back (coordinates in millionths of a degree).
    /// </summary>
    [Export]
    public class CircleQueryViewModel : ObservableBase
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;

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
        public bool HasLoadData { get; set; }
        private int _SearchId;
        public ObservableCollection<CircleSetModel> LsCircleModel { get; set; }

        [ImportingConstructor]
        public CircleQueryViewModel(IJt808NetService jt808NetService, IEventAggregator eventAggregator)
        {
            _jt808NetService = jt808NetService;
            _eventAggregator = eventAggregator;
            LsCircleModel = new ObservableCollection<CircleSetModel>();
            InitCommand();
            Subscribe();
            HasLoadData = false;
        }
        public ICommand ResultSelectedCommand { get; private set; }
        public ICommand SearchCircleCommand { get; private set; }

        public string DevId { get; set; }

        private void InitCommand()
        {
            this.ResultSelectedCommand = new DelegateCommand<CircleSetModel>(this.ResultSelected);
            this.SearchCircleCommand = new DelegateCommand(SearchCircle);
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
        public void LoadData()
        {
            if (HasLoadData == false)
            {
                SearchId = 0;
                ResetProperty();
            }

            HasLoadData = true;
        }

        private void SearchCircle()
        {
            ResetProperty();

            QueryData(DevId);
        }
        private void ResultSelected(CircleSetModel model)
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

        }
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
            _eventAggregator.GetEvent<DeviceFenceUpLoadEvent>().Subscribe(data =>
            {
                try
                {
                    QueryDeviceFenceResultModel_Circle model = JsonHelper.DeserializeJsonToObject<QueryDeviceFenceResultModel_Circle>(data);
                    if (model != null && model.data != null && model.data.MarkerType == (byte)HardMarkerType.Circle)
                    {
                        LsCircleModel.Clear();
                        if (model.data.FenceCount == 0)
                        {
                            return;
                        }

                        if (model != null && model.data.fenceData != null && model.data.fenceData.Count > 0)
                        {

                            int mul = 1000000;
                            var pushDev = DeviceManager.Instance.GetDevice(model.DevIdno);
                            string devName = pushDev?.DevName;
                            foreach (var fence in model.data.fenceData)
                            {
                                LsCircleModel.Add(new CircleSetModel()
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
                                    CenterLat = fence.CenterLat.ToDouble() / mul,
                                    CenterLng = fence.CenterLng.ToDouble() / mul,
                                    Radius = fence.Radius.ToDouble(),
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
                        if (LsCircleModel.Count > 0)
                        {
                            ResultSelected(LsCircleModel[0]);
                        }

                    }
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug("Circle query json " + ex.Message);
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
        private void QueryData(string devId)
        {

            int isAllNumber = 0;
            if (SearchId > 0)
            {
                isAllNumber = 1;
            }
            Jt2019QueryDeviceFenceRequest request = new Jt2019QueryDeviceFenceRequest()
            {
                Cmd = "jT2019QueryDeviceFence",
            };
            request.DevIds = devId;
            request.MarkerType = (byte)HardMarkerType.Circle;
            request.FenceId = (uint)SearchId;
            request.FenceCount = isAllNumber;
            _jt808NetService.WebSocketRequest(request, jsonData =>
            {
                QueryDeviceFenceResultModel_Circle result = JsonHelper.DeserializeJsonToObject<QueryDeviceFenceResultModel_Circle>(jsonData);
                if (result == null || result.Status != 0)
                {
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                }
            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }, 30 * 1000);
        }
        #endregion 协议交互

    }
}
