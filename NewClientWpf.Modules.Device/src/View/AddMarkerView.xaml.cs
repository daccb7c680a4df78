/*
 * A dialog that closes itself when CloseAddMarkerEvent is published and then returns focus to the
 * main window. However it is closed, the Closed handler unsubscribes with the saved token,
 * publishes StopBlockMapCallbackEvent with true, and again focuses and activates the main window.
 */
using CommonServiceLocator;
using Prism.Events;
using System;
using System.Windows;
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;

namespace NewClientWpf.Modules.Device.View
{
	/// <summary>
	/// Interaction logic for AddMarkerView.xaml
	/// </summary>
	public partial class AddMarkerView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private SubscriptionToken _closeToken;

        public AddMarkerView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Closed += AddMarkerView_Closed;
            Subscribe();
        }

        private void AddMarkerView_Closed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<CloseAddMarkerEvent>().Unsubscribe(_closeToken);
            _eventAggregator.GetEvent<StopBlockMapCallbackEvent>().Publish(true);
            Application.Current.MainWindow?.Focus();
            Application.Current.MainWindow?.Activate();
        }

        private void Subscribe()
        {
            // Subscribed on the UI thread with keepSubscriberReferenceAlive set to true, so the
            // aggregator holds the handler strongly until the Closed handler unsubscribes it with
            // this token.
            _closeToken = _eventAggregator.GetEvent<CloseAddMarkerEvent>().Subscribe(p =>
            {
                Close();
                Application.Current.MainWindow?.Focus();
                Application.Current.MainWindow?.Activate();
            }, ThreadOption.UIThread, true);
        }
    }
}
