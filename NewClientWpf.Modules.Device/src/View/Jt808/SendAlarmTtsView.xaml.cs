/*
 * Alarm text-to-speech dialog that closes when CloseSendAlarmTtsWindowEvent is published. It pairs
 * a subscription made in the constructor with an unsubscribe in its Closed handler.
 */
using System;
using System.Windows.Controls;
using NewClientWpf.Controls;
using CommonServiceLocator;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View.Jt808
{
    public partial class SendAlarmTtsView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        public SendAlarmTtsView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseSendAlarmTtsWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            Closed += SendAlarmTtsView_Closed;
        }

        private void SendAlarmTtsView_Closed(object sender, EventArgs e)
        {
            // The handler also detaches itself, so the window keeps no reference to it after its
            // single close.
            Closed -= SendAlarmTtsView_Closed;
            _eventAggregator.GetEvent<CloseSendAlarmTtsWindowEvent>().Unsubscribe(OnCloseWindow);
        }

        private void OnCloseWindow(string obj)
        {
            // Errors raised by Close are logged with their message and stack trace through
            // CommonHelper.Info instead of escaping the aggregator callback.
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                CommonHelper.Info("error message:" + ex.Message + ",stack trace:" + ex.StackTrace);
            }
        }
    }
}
