using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    /// <summary>
    /// Parameter dialog of a tank truck's T-BOX terminal. Opening it asks the terminal for its
    /// parameters (QueryDevParams); it lists those the terminal reports for Dev
    /// (ReceivedTboxParamsEvent with the terminal's parameter message), one entry per reported
    /// value, while the dialog is open. Saving sends the message back with the edited values
    /// (SetDevParams); the terminal's answer shows as a tip.
    /// </summary>
    public class TboxParamSettingViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly INetworkService _networkService;
        private SubscriptionToken _paramsToken;
        private JObject _reported;
        private int _downHandle;

        public TboxParamSettingViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
            Title = ResourceHelper.FindKey("VehicleParamsSetting");
            Params = new ObservableCollection<KeyValueModel>();
            CloseCommand = new DelegateCommand(() => _eventAggregator.GetEvent<CloseVehicleTboxParamsSettingEvent>().Publish(string.Empty));
            SaveCommand = new DelegateCommand(OnSave);
        }

        public VehicleNode Dev { get; set; }

        /// <summary>
        /// The reported parameters: the key under the message's parameters, and its value.
        /// </summary>
        public ObservableCollection<KeyValueModel> Params { get; }

        public ICommand CloseCommand { get; }

        public ICommand SaveCommand { get; }

        public override void OnLoaded()
        {
            _paramsToken = _eventAggregator.GetEvent<ReceivedTboxParamsEvent>().Subscribe(OnReceivedParams, ThreadOption.UIThread);
            Send(new JObject { ["CmdType"] = TBoxCmdType.QueryDevParams, ["DevIDNO"] = Dev?.DevId }, TBoxCmdType.QueryDevParams, TBoxCmdType.DevParams);
        }

        public override void OnUnloaded()
        {
            _eventAggregator.GetEvent<ReceivedTboxParamsEvent>().Unsubscribe(_paramsToken);
            CloseDown();
        }

        /// <summary>
        /// The reported message with each changed value written back (typed as the terminal
        /// reported it), as a set request.
        /// </summary>
        private void OnSave()
        {
            if (_reported == null)
            {
                return;
            }
            var request = (JObject)_reported.DeepClone();
            foreach (var param in Params.Where(p => request.SelectToken(p.Name)?.ToString() != p.Value))
            {
                var value = (JValue)request.SelectToken(param.Name);
                value.Value = value.Type == JTokenType.String || value.Value == null ? param.Value : Convert.ChangeType(param.Value, value.Value.GetType(), CultureInfo.InvariantCulture);
            }
            request["CmdType"] = TBoxCmdType.SetDevParams;
            Send(request, TBoxCmdType.SetDevParams, TBoxCmdType.CommonResponse);
        }

        /// <summary>
        /// Sends one T-BOX request to the terminal; its answer comes back through the T-BOX
        /// subscription (TBoxInfoHelper) as ReceivedTboxParamsEvent.
        /// </summary>
        private void Send(JObject request, int reqType, int respType)
        {
            CloseDown();
            request["UniqueNO"] = Guid.NewGuid().ToString("N");
            var json = request.ToString(Formatting.None);
            if (_networkService.NETCLIENT_JsonOpenDown(ref _downHandle, (int)NetMediaType.NET_HS_MEDIA_TYPE_CMD, reqType, respType) != 0)
            {
                _downHandle = 0;
                return;
            }
            _networkService.NETCLIENT_JsonSetDownReq(_downHandle, json, json.Length);
            if (_networkService.NETCLIENT_JsonStartDown(_downHandle) != 0)
            {
                CloseDown();
            }
        }

        private void CloseDown()
        {
            if (_downHandle != 0)
            {
                _networkService.NETCLIENT_JsonStopDown(_downHandle);
                _networkService.NETCLIENT_JsonCloseDown(_downHandle);
                _downHandle = 0;
            }
        }

        private void OnReceivedParams(ReceivedTboxParamEventParam param)
        {
            if (param?.DevId == Dev?.DevId && param?.CmdType == TBoxCmdType.CommonResponse && param.SrcCmdType == TBoxCmdType.SetDevParams)
            {
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey(param.Result == 0 ? "SaveSuccess" : "SaveFailed") });
            }
            if (param?.JsonParams == null || param.CmdType != TBoxCmdType.DevParams || param.DevId != Dev?.DevId)
            {
                return;
            }
            _reported = param.JsonParams;
            Params.Clear();
            foreach (var value in param.JsonParams.Descendants().OfType<JValue>())
            {
                Params.Add(new KeyValueModel { Name = value.Path, Value = value.ToString() });
            }
        }
    }
}
