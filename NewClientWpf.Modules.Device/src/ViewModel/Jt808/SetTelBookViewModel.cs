/*
 * Builds a dialog that writes up to two phone book entries to a single device. The constructor
 * creates both commands. ConfirmCommand packs the entered contacts and the chosen operation type
 * into a setPhoneBook request and sends it through the JT808 web socket service. CancelCommand
 * asks for the window to close through an event. For any reply, the server's own message text is
 * shown as the tip.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model.JsonModel;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using CommonServiceLocator;
using System.Windows.Input;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Infrastructure.Interfaces;
namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class SetTelBookViewModel:BaseDialogViewModel
    {
        #region 成员变量

        private readonly IEventAggregator _eventAggregator;
        #endregion

        /// <summary>
        /// Starts at 1 and is sent unchanged as operType.
        /// </summary>
        private int _OperType = 1;

        public int OperType
        {
            get
            {
                return _OperType;
            }
            set
            {
                Set(() => OperType, ref _OperType, value);
            }
        }
        /// <summary>
        /// Each privilege field holds a zero-based choice that is sent plus one, so a value of 0
        /// goes out as privilege 1.
        /// </summary>
        private int _Privilege_1;

        public int Privilege_1
        {
            get
            {
                return _Privilege_1;
            }
            set
            {
                Set(() => Privilege_1, ref _Privilege_1, value);
            }
        }
        private string _Contact_1;

        public string Contact_1
        {
            get
            {
                return _Contact_1;
            }
            set
            {
                Set(() => Contact_1, ref _Contact_1, value);
            }
        }

        private string _PhoneNumber_1;

        public string PhoneNumber_1
        {
            get
            {
                return _PhoneNumber_1;
            }
            set
            {
                Set(() => PhoneNumber_1, ref _PhoneNumber_1, value);
            }
        }

        private int _Privilege_2;
        public int Privilege_2
        {
            get
            {
                return _Privilege_2;
            }
            set
            {
                Set(() => Privilege_2, ref _Privilege_2, value);
            }
        }
        private string _Contact_2;


        public string Contact_2
        {
            get
            {
                return _Contact_2;
            }
            set
            {
                Set(() => Contact_2, ref _Contact_2, value);
            }
        }

        private string _PhoneNumber_2;

        public string PhoneNumber_2
        {
            get
            {
                return _PhoneNumber_2;
            }
            set
            {
                Set(() => PhoneNumber_2, ref _PhoneNumber_2, value);
            }
        }
        /// <summary>
        /// A field initializer runs before the constructor body, so the service is already resolved
        /// when ConfirmCommand fires.
        /// </summary>
        IJt808NetService jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();

        #region Command成员

        public ICommand ConfirmCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        #endregion

        public SetTelBookViewModel(string devId)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // The lambda captures devId, so every confirm sends to the device given at
            // construction.
            ConfirmCommand = new DelegateCommand(() => {
                SetTelBookModel requestModel = new SetTelBookModel()
                {
                    Cmd = "setPhoneBook",
                    operType = OperType,
                    devIdnos = devId,
                };

                CallItem item = new CallItem();
                item.privilege = Privilege_1 + 1;
                item.contact = Contact_1;
                item.phoneNumber = PhoneNumber_1;
                // An entry with a null or empty phone number is left out whatever its contact and
                // privilege. With both numbers empty the request still goes out with no items.
                if (!string.IsNullOrEmpty(item.phoneNumber))
                {
                    requestModel.items.Add(item);
                }

                CallItem item2 = new CallItem();
                item2.privilege = Privilege_2 + 1;
                item2.contact = Contact_2;
                item2.phoneNumber = PhoneNumber_2;
                if (!string.IsNullOrEmpty(item2.phoneNumber))
                {
                    requestModel.items.Add(item2);
                }

                // The reply's message is shown as it comes, for success and failure alike, and the
                // window is not closed. Only the failure callback uses the localized fail text,
                // and no busy state is set for this request.
                jt808.WebSocketRequest(requestModel, (string data) => {
                    TelCallbackModelResultModel conStatus = JsonConvert.DeserializeObject<TelCallbackModelResultModel>(data);
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = conStatus.message });
                },()=>{
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("Jt808_PopUp_TelbookSetFail") });
                }, 30000);
            });


            // Cancel only publishes the close event; nothing entered is sent.
            CancelCommand = new DelegateCommand(() => {
                _eventAggregator.GetEvent<CloseJt808SetTelBookWindowEvent>().Publish(string.Empty);
            });
        }
    }
}
