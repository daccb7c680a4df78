using System;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.RecordMonitor.Event;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.RecordMonitor.View
{
    /// <summary>
    /// The cut dialog of the record list (DataContext: RecordCutSettingsViewModel); its view model
    /// closes it with CloseRecCutSettingsEvent.
    /// </summary>
    public partial class RecordCutSettingsWindow : BaseDialog
    {
        private readonly SubscriptionToken _closeToken;

        public RecordCutSettingsWindow()
        {
            InitializeComponent();
            var eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _closeToken = eventAggregator.GetEvent<CloseRecCutSettingsEvent>().Subscribe(p => DispatcherHelper.CheckBeginInvokeOnUI(Close), true);
            Closed += (s, e) => eventAggregator.GetEvent<CloseRecCutSettingsEvent>().Unsubscribe(_closeToken);
        }
    }
}
