using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using System;

namespace NewClientWpf.Modules.Device.View.ParamConfig
{
    /// <summary>
    /// Terminal control of a T-BOX device (device types 13 and 14): lists the results of the
    /// vehicle control commands the device answers while the window is open.
    /// </summary>
    public partial class TerminalControlTbox : BaseDialog
    {
        private readonly string _devId;
        private readonly IEventAggregator _eventAggregator;
        private readonly SubscriptionToken _token;

        public TerminalControlTbox(string devId)
        {
            InitializeComponent();
            _devId = devId;
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _token = _eventAggregator.GetEvent<ReceivedTboxParamsEvent>().Subscribe(OnReceived, ThreadOption.UIThread);
            Closed += (s, e) => _eventAggregator.GetEvent<ReceivedTboxParamsEvent>().Unsubscribe(_token);
        }

        private void OnReceived(ReceivedTboxParamEventParam param)
        {
            if (param == null || param.DevId != _devId || param.CmdType != TBoxCmdType.CommonResponse || param.SrcCmdType != TBoxCmdType.VehiControl)
            {
                return;
            }
            // Result 0 is success, any other value a failure.
            results.Items.Insert(0, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {ResourceHelper.FindKey(param.Result == 0 ? "Success" : "Failed")}");
        }
    }
}
