/*
 * Dialog that closes when CloseJK6AExtParamSetWindowEvent is published. The constructor subscribes
 * OnCloseWindow on the UI thread and the Closed handler removes that subscription, so the dialog
 * reacts only while it is open.
 */
using System;
using NewClientWpf.Controls;
using CommonServiceLocator;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.View.Jt808.ParamSet
{
    public partial class JK6AExtParamSetView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        public JK6AExtParamSetView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseJK6AExtParamSetWindowEvent>().Subscribe(OnCloseWindow,ThreadOption.UIThread);
            Closed += JK6AExtParamSetView_Closed;
        }

        /// <summary>
        /// The payload string is not used, and every open instance subscribed to this event closes.
        /// </summary>
        private void OnCloseWindow(string obj)
        {
            Close();
        }

        private void JK6AExtParamSetView_Closed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<CloseJK6AExtParamSetWindowEvent>().Unsubscribe(OnCloseWindow);
        }
    }
}
