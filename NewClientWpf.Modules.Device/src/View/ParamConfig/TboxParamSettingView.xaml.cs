/*
 * Shows a dialog that closes itself when a CloseVehicleTboxParamsSettingEvent is published,
 * subscribing on construction and unsubscribing when the view unloads.
 */
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using System.Windows;
using CommonServiceLocator;

namespace NewClientWpf.Modules.Device.View.ParamConfig
{
    /// <summary>
    /// TboxParamSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class TboxParamSettingView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        public TboxParamSettingView()
        {
            InitializeComponent();
            // The aggregator must be resolved before Subscribe runs, since Subscribe uses it.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
            this.Unloaded += TboxParamSettingView_Unloaded;
        }

        private void TboxParamSettingView_Unloaded(object sender, RoutedEventArgs e)
        {
            _eventAggregator.GetEvent<CloseVehicleTboxParamsSettingEvent>().Unsubscribe(OnClose);
        }

        private void Subscribe()
        {
            // UIThread delivery lets Close run on the dispatcher thread even when the event is
            // published elsewhere.
            _eventAggregator.GetEvent<CloseVehicleTboxParamsSettingEvent>().Subscribe(OnClose, ThreadOption.UIThread);
        }

       

        /// <summary>
        /// The string payload is ignored, so any publication closes this dialog.
        /// </summary>
        private void OnClose(string obj)
        {
            Close();
        }
    }
}
