/*
 * Password dialog that closes itself when CloseInputPasswordEvent is published, and removes that
 * subscription and its own Closed handler once it has closed.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Threading;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// Interaction logic for InputPasswordView.xaml
    /// </summary>
    public partial class InputPasswordView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        public InputPasswordView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
        }

        #region 密码输入

        private void Subscribe()
        {
            this.Closed += InputPasswordView_Closed;
            // Delivered on the UI thread because the window has to be closed on the thread that
            // owns it.
            _eventAggregator.GetEvent<CloseInputPasswordEvent>().Subscribe(OnCloseInputPwd, ThreadOption.UIThread);
        }

        private void OnCloseInputPwd(string p)
        {
            // Any exception from Close is logged instead of being passed back to the publisher.
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message + "," + ex.StackTrace);
            }
        }

        private void InputPasswordView_Closed(object sender, EventArgs e)
        {
            // Detaching both handlers stops a later publish from trying to close this window
            // again.
            this.Closed -= InputPasswordView_Closed;
            _eventAggregator.GetEvent<CloseInputPasswordEvent>().Unsubscribe(OnCloseInputPwd);
        }
        #endregion
    }
}
