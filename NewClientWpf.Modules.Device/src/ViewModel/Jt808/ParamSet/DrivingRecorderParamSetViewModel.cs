/*
 * Dialog view model that reads one device's driving recorder parameters and writes them back
 * through the JT808 web-socket service. OnLoaded sends getVehicleDrivingRecorderInfo and, when the
 * reply has status 0, copies the returned fields into CurrentData on the UI dispatcher. The view
 * edits CurrentData, and ConfirmCommand runs OnConfirm, which sends those values in a
 * setVehicleDrivingRecorderParams request. Both requests show a busy state with a LoadingTip and
 * clear it in either the reply callback or the failure callback. Results are reported through
 * ShowTipEvent, and a successful save closes the dialog by publishing
 * CloseSetDrivingRecorderParamWindowEvent.
 */
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Windows.Input;
using CommonServiceLocator;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    /// <summary>
    /// 行驶记录仪参数设置ViewModel
    /// </summary>
    public class DrivingRecorderParamSetViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _webNetService;
        /// <summary>
        /// Device id fixed at construction; it is the only device that both the query and the save
        /// address.
        /// </summary>
        private readonly string _devId;
        private string _loadingTip;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DrivingRecorderParamSetViewModel(string devId)
        {
            this._devId = devId;
            // Services come from the global ServiceLocator, not from constructor parameters, so
            // they must be registered before this view model is created.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _webNetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            // CurrentData is created once and never replaced; OnLoaded fills its properties in
            // place, so anything bound to it keeps working.
            CurrentData = new DrivingRecorderModel();
            InitCommand();
        }

        #region 属性

        /// <summary>
        /// 确认命令
        /// </summary>
        public ICommand ConfirmCommand { get; private set; }
        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// 当前参数数据
        /// </summary>
        public DrivingRecorderModel CurrentData { get; }

        /// <summary>
        /// Text shown with the busy indicator; each request sets it to a different resource string
        /// before starting.
        /// </summary>
        public string LoadingTip
        {
            get { return _loadingTip; }
            set { SetProperty(ref _loadingTip, value, "LoadingTip"); }
        }

        #endregion

        #region 方法

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        /// <summary>
        /// 提示消息
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message
            });
        }

        /// <summary>
        /// Used by the request callbacks, which change IsBusy through
        /// DispatcherHelper.CheckBeginInvokeOnUI; OnConfirm and OnLoaded set it directly when they
        /// start.
        /// </summary>
        private void ShowBusyLoading(bool show)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => { IsBusy = show; });
        }

        private void OnConfirm()
        {
            // A Flag of zero stops the save with a tip and sends nothing; Flag is the only field
            // checked before saving.
            if (CurrentData.Flag == 0)
            {
                ShowTip(ResourceHelper.FindKey("NoParamSelected"));
                return;
            }

            LoadingTip = ResourceHelper.FindKey("Saving");
            IsBusy = true;
            // Every CurrentData field is sent unchanged except FirstInstallTime, which becomes
            // 24-hour "yyyy-MM-dd HH:mm:ss" text; Crc32 is the CRC32 string of a fresh Guid, so it
            // changes with each request.
            var request = new SetDrivingRecorderParamRequest
            {
                Cmd = "setVehicleDrivingRecorderParams",
                DevIds = _devId,
                Params = new SetDrivingRecorderParamJsonModel
                {
                    FirstInstallTime = CurrentData.FirstInstallTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    Flag = CurrentData.Flag,
                    PlateIdNo = CurrentData.PlateIdNo,
                    PlateIdNoType = CurrentData.PlateIdNoType,
                    PulseCoefficient = CurrentData.PulseCoefficient,
                    RecorderUniqueCodeBase64 = CurrentData.RecorderUniqueCodeBase64,
                    Vin = CurrentData.Vin,
                    SeqNo = CurrentData.SeqNo,
                    Salt = CurrentData.Salt
                },
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            // A reply with status 0 counts as success: the tip is shown first and then the dialog
            // closes. Any other status leaves the dialog open so the user can try again.
            _webNetService.WebSocketRequest(request, p =>
            {
                ShowBusyLoading(false);
                var result = JsonConvert.DeserializeObject<JObject>(p);
                var status = result.GetToken<int>("$.status");
                if (status == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                    OnCancel();
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () =>
            {
                // The second callback is the request's failure path; it clears the busy state and
                // shows the same tip as a bad status.
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30 * 1000);
        }

        private void OnCancel()
        {
            // The empty-string payload only signals the close; whatever subscribes to the event
            // does the closing.
            _eventAggregator.GetEvent<CloseSetDrivingRecorderParamWindowEvent>().Publish(string.Empty);
        }

        /// <summary>
        /// 导航到该页面时执行
        /// </summary>
        public override void OnLoaded()
        {
            // The query always sends the same DataSegment values (StdYear 21, StdModifyOrderNo 0),
            // whatever the device.
            LoadingTip = ResourceHelper.FindKey("IsLoading");
            IsBusy = true;
            var request = new GetDrivingRecorderInfoRequest
            {
                Cmd = "getVehicleDrivingRecorderInfo",
                DevIds = _devId,
                DataSegment = new DataSegmentDataModel
                {
                    StdYear = 21,
                    StdModifyOrderNo = 0
                },
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };

            _webNetService.WebSocketRequest(request, p =>
            {
                ShowBusyLoading(false);
                var result = JsonConvert.DeserializeObject<JObject>(p);
                var status = result.GetToken<int>("$.status");
                if (status == 0)
                {
                    // A status of 0 with no data object leaves CurrentData unchanged and shows no
                    // tip.
                    var paramData = result.GetToken<DrivingRecorderParamJsonModel>("$.data");
                    if (paramData != null)
                    {
                        // The copy is queued to the UI dispatcher. Flag is not among the copied
                        // fields.
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            CurrentData.FirstInstallTime = paramData.FirstInstallTime.ToDateTime();
                            CurrentData.PlateIdNo = paramData.PlateIdNo;
                            CurrentData.PlateIdNoType = paramData.PlateIdNoType;
                            CurrentData.Vin = paramData.Vin;
                            CurrentData.SeqNo = paramData.SeqNo;
                            CurrentData.PulseCoefficient = paramData.PulseCoefficient;
                            CurrentData.RecorderUniqueCodeBase64 = paramData.RecorderUniqueCodeBase64;
                            // Without a RecorderUniqueCode object, the six manufacturer and
                            // product fields keep their earlier values.
                            if (paramData.RecorderUniqueCode != null)
                            {
                                CurrentData.MfShortName = paramData.RecorderUniqueCode.MfShortName;
                                CurrentData.PmShortName = paramData.RecorderUniqueCode.PmShortName;
                                CurrentData.ProductSn = paramData.RecorderUniqueCode.ProductSn;
                                CurrentData.MfName = paramData.RecorderUniqueCode.MfName;
                                CurrentData.ProductModel = paramData.RecorderUniqueCode.ProductModel;
                                CurrentData.CreateDate = paramData.RecorderUniqueCode.CreateDate;
                            }
                        });
                    }
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                }
            }, () =>
            {
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }, 30 * 1000);
        }

        #endregion
    }
}
