/*
 * Dialog for setting the CAN interval that subscribes in its constructor to
 * CloseSetCanIntervalWindowEvent and closes when that event is published.
 */
using System;
using NewClientWpf.Controls;
using CommonServiceLocator;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View.Jt808
{
    public partial class SetCanIntervalView: BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        public SetCanIntervalView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
        }

        private void Subscribe()
        {
            // This event carries no payload, so a parameterless lambda is subscribed, and the
            // aggregator runs it on the UI thread.
            _eventAggregator.GetEvent<CloseSetCanIntervalWindowEvent>().Subscribe(() => { Close(); }, ThreadOption.UIThread);
        }
    }
}
