/*
 * Dialog model that sends the key values Efield (a uint) and NField (text) to one JT808 device
 * with the sendRsa WebSocket command. Confirm reports the result in a ShowTipEvent pop-up and
 * leaves the dialog open. Cancel publishes CloseJt808PlatformRSAWindowEvent and sends nothing.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using CommonServiceLocator;
using Prism.Events;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Util;
using NewClientWpf.Model.JsonModel;
using Prism.Commands;
namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class PlatformRSAViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;

        private uint _Efield;
        public uint Efield
        {
            get {
                return _Efield;
            }
            set {
                Set(() => Efield, ref _Efield, value);
            }
        }

        private string _NField;
        public string NField
        {
            get {
                return _NField;
            }
            set {
                Set(() => NField, ref _NField, value);
            }
        }

        public ICommand ConfirmCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Resolved in the field initializer, so the service is fetched before the constructor body
        /// runs.
        /// </summary>
        IJt808NetService jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();
        public PlatformRSAViewModel(string devId)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Efield and NField are read when the command runs, not when the dialog opens, so the
            // values currently bound are sent. devId is captured from the constructor argument.
            ConfirmCommand = new DelegateCommand(() =>
            {
                RSADownModel model = new RSADownModel();
                model.Cmd = "sendRsa";
                model.Efield = Efield;
                model.Nfield = NField;
                model.DevId = devId;
                jt808.WebSocketRequest(model, (data) =>
                {
                    ResModelResult result = JsonConvert.DeserializeObject<ResModelResult>(data);
                    string tip = ResourceHelper.FindKey("Failed");
                    // Only a status of exactly "0" counts as success. Any other status, including
                    // null, keeps the Failed tip.
                    if (result.status == "0")
                    {
                        tip = ResourceHelper.FindKey("Success");
                    }
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                    {
                        Message = tip
                    });
                }, () =>
                 {
                     // The argument-free callback uses an RSA-specific failure message rather than
                     // the generic Failed tip.
                     _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                     {
                         Message = ResourceHelper.FindKey("Jt808_PopUp_RsaPublicKeySendFail")
                     });
                 }, 30000);
            });

            CancelCommand = new DelegateCommand(() =>
            {
                // The empty string is only the event payload; publishing the event is what closes
                // the window.
                _eventAggregator.GetEvent<CloseJt808PlatformRSAWindowEvent>().Publish(string.Empty);
            });
        }
    }
}
