using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    /// <summary>
    /// Parameter dialog of a tank truck's T-BOX terminal. It lists the parameters the terminal
    /// reports for Dev (ReceivedTboxParamsEvent with the terminal's parameter message), one entry
    /// per reported value, while the dialog is open.
    /// </summary>
    public class TboxParamSettingViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private SubscriptionToken _paramsToken;

        public TboxParamSettingViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Title = ResourceHelper.FindKey("VehicleParamsSetting");
            Params = new ObservableCollection<KeyValueModel>();
            CloseCommand = new DelegateCommand(() => _eventAggregator.GetEvent<CloseVehicleTboxParamsSettingEvent>().Publish(string.Empty));
        }

        public VehicleNode Dev { get; set; }

        /// <summary>
        /// The reported parameters: the key under the message's parameters, and its value.
        /// </summary>
        public ObservableCollection<KeyValueModel> Params { get; }

        public ICommand CloseCommand { get; }

        public override void OnLoaded()
        {
            _paramsToken = _eventAggregator.GetEvent<ReceivedTboxParamsEvent>().Subscribe(OnReceivedParams, ThreadOption.UIThread);
        }

        public override void OnUnloaded()
        {
            _eventAggregator.GetEvent<ReceivedTboxParamsEvent>().Unsubscribe(_paramsToken);
        }

        private void OnReceivedParams(ReceivedTboxParamEventParam param)
        {
            if (param?.JsonParams == null || param.CmdType != TBoxCmdType.DevParams || param.DevId != Dev?.DevId)
            {
                return;
            }
            Params.Clear();
            foreach (var value in param.JsonParams.Descendants().OfType<JValue>())
            {
                Params.Add(new KeyValueModel { Name = value.Path, Value = value.ToString() });
            }
        }
    }
}
