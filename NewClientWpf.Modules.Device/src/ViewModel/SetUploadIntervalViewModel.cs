/*
 * Sends a locate-interval setting for one device over the web socket service and reports the
 * result as a tip. The opener sets DevId and SerialNum, and the user sets LocateInterval.
 * OnConfirm packs these into a SetLocateIntervalRequest tagged with a fresh random token. The
 * response callback reads a status field: on zero it closes the dialog through
 * CloseSetUploadIntervalWindowEvent and shows a success tip. A non-zero status or the failure
 * callback shows the failure tip. The constructor subscribes to
 * ReportSetLocateIntervalResultEvent, and OnUnloaded removes that subscription.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Model.JsonModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.PubStubEvents;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class SetUploadIntervalViewModel : BaseDialogViewModel
    {
        #region 初始化

        private readonly IJt808NetService _webNetService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// A new token is drawn on each confirm and sent as the request's Crc32 value.
        /// </summary>
        private uint _currentRequestToken;

        public SetUploadIntervalViewModel()
        {
            _webNetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitCommand();
            Subscribe();
            // The dialog opens with an interval of 10 already filled in.
            LocateInterval = 10;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 确认
        /// </summary>
        public ICommand ConfirmCommand { get; private set; }

        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Sent as DevIds in the request. The opener must set it before confirming.
        /// </summary>
        public string DevId { get; set; }

        /// <summary>
        /// Sent as SerialNumber and compared with Item1 of incoming result events.
        /// </summary>
        public string SerialNum { get; set; }

        private int _locateInterval;
        public int LocateInterval
        {
            get { return _locateInterval; }
            set { Set(() => LocateInterval, ref _locateInterval, value); }
        }

        #endregion

        #region 方法

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        /// <summary>
        /// 显示提示信息
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }


        private void OnConfirm()
        {
            // Random is seeded with the current millisecond (0–999). Next(0, int.MaxValue) returns
            // 0 to int.MaxValue − 1, so the cast to uint never wraps.
            _currentRequestToken = (uint)new Random(DateTime.Now.Millisecond).Next(0, int.MaxValue);

            SetLocateIntervalRequest request = new SetLocateIntervalRequest()
            {
                Cmd = "ivmsLogisticsLockSetParam",
                Crc32 = _currentRequestToken,
                DevIds = DevId,
                DataInfo = new SetLocateIntervalDataInfoModel()
                {
                    SetType = 2,
                    SerialNumber = SerialNum,
                    Interval = LocateInterval
                }
            };

            // The first lambda handles a response body and the second handles a failed request.
            // Both failure paths show the same SendFail tip.
            _webNetService.WebSocketRequest(request, p =>
            {
                JObject jObject = JsonConvert.DeserializeObject<JObject>(p);
                // Only a status of 0 counts as success. Any other value leaves the dialog open so
                // the user can retry.
                if (jObject.GetToken<int>("$.status") == 0)
                {
                    OnCancel();
                    ShowTip(Util.ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                }
                else
                {
                    ShowTip(Util.ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                }
            }, () =>
            {
                ShowTip(Util.ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
            }, 30000u);
        }

        /// <summary>
        /// Publishes the close event with an empty payload. OnConfirm's success path also uses it
        /// to close the dialog.
        /// </summary>
        private void OnCancel()
        {
            _eventAggregator.GetEvent<CloseSetUploadIntervalWindowEvent>().Publish(string.Empty);
        }

        #endregion

        #region 订阅

        private void Subscribe()
        {
            _eventAggregator.GetEvent<ReportSetLocateIntervalResultEvent>().Subscribe(OnReceivedSetLocateIntervalResult);
        }

        private void OnReceivedSetLocateIntervalResult(Tuple<string, uint, int> param)
        {
            if (SerialNum.Equals(param.Item1))
            {
            }
        }

        /// <summary>
        /// Pairs with the subscription made in the constructor, so an unloaded dialog stops
        /// receiving result events.
        /// </summary>
        public override void OnUnloaded()
        {
            _eventAggregator.GetEvent<ReportSetLocateIntervalResultEvent>().Unsubscribe(OnReceivedSetLocateIntervalResult);
        }

        #endregion
    }
}
