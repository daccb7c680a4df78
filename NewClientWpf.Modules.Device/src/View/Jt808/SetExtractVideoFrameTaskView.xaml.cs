/*
 * Dialog for a video-frame extraction task that closes on CloseGetVideoFrameWindowEvent. Subscribe
 * runs from the constructor and Unsubscribe from the Closed handler, and both pass the same
 * OnCloseWindow delegate so the removal matches the subscription.
 */
using System;
using NewClientWpf.Controls;
using CommonServiceLocator;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View.Jt808
{
    public partial class SetExtractVideoFrameTaskView: BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        public SetExtractVideoFrameTaskView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
            Closed += SetExtractVideoFrameTaskView_Closed;
        }

        private void SetExtractVideoFrameTaskView_Closed(object sender, EventArgs e)
        {
            Unsubscribe();
        }

        private void Subscribe()
        {
            // UIThread dispatch lets the event be published from any thread while Close still runs
            // on the window's own thread.
            _eventAggregator.GetEvent<CloseGetVideoFrameWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);

        }

        private void OnCloseWindow(string obj)
        {
            // Only the exception message is logged here, not the stack trace.
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                CommonHelper.Info(ex.Message);
            }
        }
       
        private void Unsubscribe()
        {
            _eventAggregator.GetEvent<CloseGetVideoFrameWindowEvent>().Unsubscribe(OnCloseWindow);
        }
    }
}
