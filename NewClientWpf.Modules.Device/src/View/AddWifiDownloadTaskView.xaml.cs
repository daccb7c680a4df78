/*
 * A dialog that closes when CloseAddNewWifiDownloadTaskWindowEvent is published. Subscribe hooks
 * both the Closed event and the aggregator handler, and the Closed handler undoes both, so however
 * the window is closed it is detached from the event afterwards.
 */
using CommonServiceLocator;
using Prism.Events;
using System;
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;

namespace NewClientWpf.Modules.Device.View
{
	/// <summary>
	/// Interaction logic for AddWifiDownloadTaskView.xaml
	/// </summary>
	public partial class AddWifiDownloadTaskView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        public AddWifiDownloadTaskView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
        }

        private void AddWifiDownloadTaskView_Closed(object sender, EventArgs e)
        {
            Unsubscribe();
        }

        private void Subscribe()
        {
            this.Closed += AddWifiDownloadTaskView_Closed;
            // Uses the default weak subscription with no token kept, so Unsubscribe identifies it
            // by passing the same OnCloseWindow method.
            _eventAggregator.GetEvent<CloseAddNewWifiDownloadTaskWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
        }

        private void OnCloseWindow(string p)
        {
            Close();
        }

        private void Unsubscribe()
        {
            this.Closed -= AddWifiDownloadTaskView_Closed;
            _eventAggregator.GetEvent<CloseAddNewWifiDownloadTaskWindowEvent>().Unsubscribe(OnCloseWindow);
        }
    }
}
