/*
 * Driver-licence update dialog that closes when CloseUpdateDriverLicenseWindowEvent is published.
 * The constructor subscribes OnCloseWindow on the UI thread and the Closed handler unsubscribes
 * it, so publishes after closing leave this instance untouched.
 */
using System;
using NewClientWpf.Controls;
using CommonServiceLocator;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View.Jt808
{
    public partial class UpdateDriverLicenseView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        public UpdateDriverLicenseView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseUpdateDriverLicenseWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            Closed += UpdateDriverLicenseView_Closed;
        }
        private void OnCloseWindow(string obj)
        {
            // The string payload is ignored, and a failing Close is logged with its message and
            // stack trace rather than thrown out of the callback.
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                CommonHelper.Info("error message:" + ex.Message + ",stack trace:" + ex.StackTrace);
            }
        }
        private void UpdateDriverLicenseView_Closed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<CloseUpdateDriverLicenseWindowEvent>().Unsubscribe(OnCloseWindow);
        }
    }
}
