/*
 * Backs a dialog that asks a JT808 device to place a callback call. The view binds callType and
 * CallBackNumber, and Confirm packs them with the device id into a "callBack" request sent through
 * the JT808 web-socket service. The reply's message, or a localized failure text, is shown through
 * ShowTipEvent. Cancel only publishes a close event and never closes the window itself.
 */
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class TelCallbackViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Resolved from the service locator when the object is built, like the event aggregator,
        /// so both must be registered before this view model is created.
        /// </summary>
        IJt808NetService jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();
        private int _callType;
        public int callType
        {
            get { return _callType; }
            set { Set(() => callType, ref _callType, value); }
        }
        private string _CallBackNumber;
        public string CallBackNumber
        {
            get { return _CallBackNumber; }
            set { Set(() => CallBackNumber, ref _CallBackNumber, value); }
        }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        /// <summary>
        /// The Confirm closure captures devId, so each instance targets one device; callType and
        /// CallBackNumber are read when Confirm runs, not when the dialog opens.
        /// </summary>
        public TelCallbackViewModel(string devId)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            ConfirmCommand = new DelegateCommand(() =>
            {
                TelCallbackModel TelCallbackModel = new TelCallbackModel();
                TelCallbackModel.Cmd = "callBack";
                TelCallbackModel.callType = this.callType;
                TelCallbackModel.devIdnos = devId;
                TelCallbackModel.callBackNumber = this.CallBackNumber;
                // The first callback deserializes the JSON reply and shows its message; the second
                // takes no data and shows the localized failure text; the last argument is 30 *
                // 1000, that is 30000.
                jt808.WebSocketRequest<TelCallbackModel>(TelCallbackModel, (string data) =>
                {
                    TelCallbackModelResultModel TelCallbackModelResult = JsonConvert.DeserializeObject<TelCallbackModelResultModel>(data);
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = TelCallbackModelResult.message });
                }, () =>
                {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("Jt808_PopUp_TelCallBackFail") });
                }, 30 * 1000);
            });
            CancelCommand = new DelegateCommand(() =>
            {
                // The payload is an empty string; closing is left to whatever subscribes to this
                // event.
                _eventAggregator.GetEvent<CloseJt808TelCallbackWindowEvent>().Publish(string.Empty);
            });
        }
    }
}
